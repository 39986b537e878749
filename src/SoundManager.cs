/*
 * Singleton that clones a sound object at a position and parents the clone under the given
 * transform, returning it.
 */
using UnityEngine;

public class SoundManager
{
	private static SoundManager ms_instance = new SoundManager();

	public static SoundManager getInstance()
	{
		return ms_instance;
	}

	public GameObject createSound(GameObject sound, Vector3 position, Transform parent)
	{
		GameObject soundObject = (GameObject)Object.Instantiate(sound, position, Quaternion.identity);
		soundObject.transform.parent = parent;
		return soundObject;
	}
}
