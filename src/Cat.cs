/*
 * Registers itself with the Marble singleton at Start and reads that marble's rigidbody velocity.
 */
using UnityEngine;

public class Cat : MonoBehaviour
{
	void Start()
	{
		Marble.instance.cat = this;
	}
	
	public Vector3 getMarbleVel()
	{
		return Marble.instance.rBody.velocity;
	}
}
