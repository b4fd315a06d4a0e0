/*
 * Spawns a copy of triggerObject and shows a sign; when an object named Marble enters, it
 * activates the copy, sends it Roll and hides the sign, firing once until Reset. Awake and
 * OnDestroy keep a static list of live instances.
 */
using UnityEngine;
using System.Collections.Generic;

public class RollTtrigger : MonoBehaviour
{
	private static List<RollTtrigger> _instances = new List<RollTtrigger>();
	
	public GameObject triggerObject;
	
	private GameObject mainTriggerObj;
	
	private Vector3 initPos;
	
	private bool _done;
	
	public bool done
	{
		get {
			return _done;
		}
	}
	
	private bool _allowReset = true;
	public bool allowReset
	{
		get {
			return _allowReset;
		}
		set {
			_allowReset = value;
		}
	}
	
	public static List<RollTtrigger> instances
	{
		get {
			return _instances;
		}
	}
	
	public void Reset()
	{
		// When reset is disallowed, done keeps its value and no new copy is made.
		if (!_allowReset) {
			return;
		}

		_done = false;	
		Transform tr = triggerObject.transform;
		// triggerObject's name serves as both the prefab name and the new object's name.
		mainTriggerObj = ObjectCreator.Create(triggerObject.name, tr.position, tr.rotation, triggerObject.name);
		sign.SetActive(true);
	}
	
	void Awake()
	{
		_instances.Add(this);
	}
	
	void OnDestroy()
	{
		_instances.Remove(this);
	}
	
	private GameObject sign;
	
	void Start()
	{
		// The sign must be found before Reset, which shows it.
		sign = transform.FindChild("Sign").gameObject;
		Reset();
	}
	
	void OnTriggerEnter(Collider other)
	{
		if (!_done && other.gameObject.name == "Marble")
		{
			// The copy is activated here before being told to roll.
			mainTriggerObj.SetActive(true);
			mainTriggerObj.SendMessage("Roll", SendMessageOptions.DontRequireReceiver);
			_done = true;
			sign.SetActive(false);
		}
	}
}
