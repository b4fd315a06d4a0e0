/*
 * A platform that registers in a shared list. Once the Marble's groundObject is this platform, it
 * moves along its forward direction at speed per second each physics step until it is distance
 * from where it woke; with 1.5 and 4 that takes about 2.7 seconds. Refresh puts it back there,
 * idle, so the next landing starts it again.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScrollPlatform : MonoBehaviour
{
	private static List<ScrollPlatform> _instances = new List<ScrollPlatform>();
	public static List<ScrollPlatform> instances
	{
		get { return _instances; }
	}
	
	public float speed = 1.5f;
	public float distance = 4.0f;
	
	private Vector3 initPos;
	
	private bool _isTravel;
	public bool isTravel
	{
		get { return _isTravel; }
	}
	
	void Awake()
	{
		_instances.Add(this);
		initPos = transform.position;
	}
	
	void OnDestroy()
	{
		_instances.Remove(this);
	}
	
	void FixedUpdate()
	{
		Marble marble = Marble.instance;
		if( !_isTravel && marble != null && marble.groundObject == gameObject )
			_isTravel = true;
		
		if( _isTravel && (transform.position - initPos).magnitude < distance )
			transform.position += transform.forward * speed * Time.deltaTime;
	}
	
	public void Refresh()
	{
		_isTravel = false;
		transform.position = initPos;
	}
}
