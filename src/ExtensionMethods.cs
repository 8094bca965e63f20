/*
 * Plays a clip once at the source's position, at its volume plus addVolume.
 */
using UnityEngine;

public static class ExtensionMethods
{
	public static void PlayOneShit (this AudioSource source, AudioClip clip, float volume = 1f, float addVolume = 0) {

        AudioSource.PlayClipAtPoint(clip, source.transform.position, source.volume + addVolume);
	}
}
