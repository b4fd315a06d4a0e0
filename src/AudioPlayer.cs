/*
 * Loads an AudioClip by name from the Resources "Sounds/" folder and plays it once at a world
 * position.
 */
using UnityEngine;

public static class AudioPlayer
{
	public static void PlayAudio(string name)
	{
		PlayAudio(name, Vector3.zero, 1.0f);
	}
	
	public static void PlayAudio(string name, Vector3 position, float volume)
	{
		string dir = "Sounds/";
		AudioClip clip = Resources.Load<AudioClip>(dir + name);
		AudioSource.PlayClipAtPoint(clip, position, volume);
	}
}
