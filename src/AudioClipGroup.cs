/*
 * Plays a randomly chosen clip from its array through an AudioSource, using this object's own
 * source when none is assigned.
 */
using UnityEngine;

public class AudioClipGroup : MonoBehaviour {

	public AudioSource source;

	public AudioClip[] clips;

	// Use this for initialization
	public void Start () {
	    if(source == null)
	    {
	        source = GetComponent<AudioSource>();
	    }
	}
	
	public void PlayRandom()
	{
	    // The integer overload of Random.Range excludes its maximum, so the index runs from 0 to
	    // Length - 1.
	    source.PlayOneShot(clips[Random.Range(0, clips.Length)]);
	}
}
