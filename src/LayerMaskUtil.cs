/*
 * Turns a layer index or layer name into a one-bit mask for physics queries.
 */
using UnityEngine;

public static class LayerMaskUtil
{
	public static int GetLayerMask(int layer)
	{
		return 1 << layer;
	}
	
	public static int GetLayerMask(string layerName)
	{
		int layer = LayerMask.NameToLayer(layerName);
		return 1 << layer;
	}
}
