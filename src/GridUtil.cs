/*
 * Casts down up to 1.5 units on the Ground layer to find the object below, then casts again from
 * one unit above that object along its own up axis to get its surface point.
 */
using UnityEngine;

public static class GridUtil
{
	public static bool GetGroundObject(Vector3 origin, out GameObject groundObj, out Vector3 pos)
	{
		pos = origin;
		groundObj = null;
		
		RaycastHit hit;
		int layerMask = LayerMaskUtil.GetLayerMask("Ground");
		
		bool rc = Physics.Raycast(origin, -Vector3.up, out hit, 1.5f, layerMask);
		if (!rc) {
			return false;
		}
		groundObj = hit.collider.gameObject;
		
		Transform groundTr = groundObj.transform;
		rc = Physics.Raycast(groundTr.position + groundTr.up, -groundTr.up, out hit, 1.5f, layerMask);
		// On this miss groundObj is already set, although false is returned.
		if (!rc) {
			return false;
		}
		pos = hit.point;
		return true;
	}
}
