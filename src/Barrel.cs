/*
 * An obstacle that adds itself to a shared static list while it exists. After Roll it moves
 * forward by speed units per second each physics step until Break stops it; inside FixedUpdate,
 * Time.deltaTime reads the fixed step.
 */
using UnityEngine;
using System.Collections.Generic;

public class Barrel : MonoBehaviour
{
	private static List<Barrel> _instances = new List<Barrel>();
	public static List<Barrel> instances
	{
		get { return _instances; }
	}
	
	public float speed = 3.0f;
	
	private bool _rolling;
	public bool rolling
	{
		get { return _rolling; }
	}
	
	void Awake()
	{
		_instances.Add(this);
	}
	
	void OnDestroy()
	{
		_instances.Remove(this);
	}
	
	void Roll()
	{
		_rolling = true;
	}
	
	public void Break()
	{
		_rolling = false;
	}
	
	void FixedUpdate()
	{
		if( _rolling )
			transform.position += transform.forward * speed * Time.deltaTime;
	}
}
