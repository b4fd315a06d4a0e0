/*
 * Keeps one music player alive across scene loads and starts its AudioSource a delay after Start.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour
{
	private static MusicManager _instance;
	
	private float delayTimer;
	
	public float delay = 0.1f;
	
	public static MusicManager instance
	{
		get {
			return _instance;
		}
	}
	
	// Use this for initialization
	void Start () {
		delayTimer = delay;
	}
	
	// Update is called once per frame
	void Update () {
		// A delay of zero never plays, since the timer only runs while it is non-zero.
		if (delayTimer != 0.0f) {
			delayTimer -= Time.deltaTime;
			if (delayTimer <= 0.0f) {
				audio.Play();
				delayTimer = 0.0f;
			}
		}
	}
	
	void Awake() {
		if (_instance == null) {
			_instance = this ;
			DontDestroyOnLoad(gameObject);
		} else if (_instance != this) {
			// Any later copy destroys itself, so the first instance keeps playing.
			DestroyObject(gameObject);
		} 
	}
	
	public void DestroyObj() {
		DestroyObject(gameObject);
		// Clearing the reference lets the next MusicManager to wake become the instance.
		_instance = null;
	}
}
