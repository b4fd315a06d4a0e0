/*
 * Shifts each listed element against its axis by offset times its index, so element 0 stays put.
 * Example: an offset of 0.5 moves element 3 by 1.5.
 */
using UnityEngine;
using System.Collections.Generic;

public class DockPoser : MonoBehaviour 
{
	public List<GameObject> elements = new List<GameObject>();
	
	void Start () 
	{
	}
	
	public void DockPose(float offset, bool isHor)
	{
		for( int i = 0, j = elements.Count; i < j; i++ ) {
			Transform tr = elements[i].transform;
			Vector3 p = tr.position;
			if( isHor )
				p.x -= offset * i;
			else
				p.y -= offset * i; 
			tr.position = p;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
