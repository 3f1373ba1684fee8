/*
 * Static Play and Stop drive this object's AudioSource through the shared self reference, which
 * Start sets, so neither call works before Start runs.
 */
using UnityEngine;

public class GraphSoundsController : MonoBehaviour
{
	private AudioSource aSource;
	public static GraphSoundsController self;

	void Start()
	{
		aSource = GetComponent<AudioSource>();
		self = this;
	}

	public static void Play()
	{
		// Each Play starts playback at a random position within the first ten seconds.
		self.aSource.time = UnityEngine.Random.Range(0f, 10f);
		self.aSource.Play();
	}

	public static void Stop()
	{
		self.aSource.Stop();
	}
}
