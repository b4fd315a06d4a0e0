using UnityEngine;

public static class LayerMaskUtil
{
	public static int GetLayerMask(int layer)
	{
		int returnLayer = 1 << layer;
		return returnLayer;
	}
	
	public static int GetLayerMask(string layerName)
	{
		int layer = LayerMask.NameToLayer(layerName);
		int returnLayer = 1 << layer;
		return returnLayer;
	}
}
