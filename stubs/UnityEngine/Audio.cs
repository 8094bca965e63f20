// Stand-in for the Unity engine (not Unity's code): audio is state only. A source plays its clip for the
// clip's length (printed as "[sound] clip on object"), listeners and filters keep their values.
using System;
using System.Collections.Generic;
using StandIn;

namespace UnityEngine {

public class AudioClip : Object {
	public float length = 1f;
	// A blank placeholder clip with a name and a length in seconds.
	public AudioClip(string name, float length = 1f) { this.name = name; this.length = length; }
	public AudioClip() { }
}

public enum AudioSpeakerMode { Raw, Mono, Stereo, Quad, Surround, Mode5point1, Mode7point1, Prologic }
public static class AudioSettings { public static AudioSpeakerMode speakerMode { get; set; } = AudioSpeakerMode.Stereo; }

public class AudioSource : Behaviour, IEngineComponent {
	public AudioClip clip;
	float vol = 1f;
	public float volume { get => vol; set => vol = Mathf.Clamp01(value); }
	public float pitch = 1f, spatialBlend, dopplerLevel = 1f, maxDistance = 500f;
	public int priority = 128;
	public bool mute, loop, playOnAwake = true, bypassEffects, bypassListenerEffects, bypassReverbZones, ignoreListenerPause;
	[NonSerialized] bool playing, paused, wasOn;
	[NonSerialized] float t;
	[NonSerialized] readonly List<float> oneShots = new List<float>();
	public bool isPlaying => playing && !paused;
	public float time { get => t; set => t = Mathf.Max(0, value); }
	void Start(AudioClip c) { World.Log("sound", c.name + " on " + gameObject.name); }
	public void Play() {
		if (!clip) return;
		if (!go.activeInHierarchy || !enabled) { Debug.LogWarning("Can not play a disabled audio source"); return; }
		playing = true; paused = false; t = 0;
		Start(clip);
	}
	public void PlayOneShot(AudioClip c) { PlayOneShot(c, 1f); }
	/// <summary>
	/// volumeScale is ignored in this stub, unlike Unity, where it scales the volume of the
	/// one-shot sound.
	/// </summary>
	public void PlayOneShot(AudioClip c, float volumeScale) {
		if (!c || !go.activeInHierarchy || !enabled) return;
		oneShots.Add(c.length);
		Start(c);
	}
	public void Stop() { playing = false; paused = false; t = 0; oneShots.Clear(); }
	public void Pause() { if (playing) paused = true; }
	public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { PlayClipAtPoint(clip, position, 1f); }
	public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) {
		if (!clip) return;
		var g = new GameObject("One shot audio");
		g.transform.position = position;
		var s = g.AddComponent<AudioSource>();
		s.clip = clip; s.volume = volume; s.playOnAwake = false;
		s.Play();
		Destroy(g, clip.length);
	}
	void IEngineComponent.ActiveChanged(bool on) {
		if (on && !wasOn && playOnAwake && clip) { wasOn = true; Play(); }
		if (!on && wasOn) { playing = false; paused = false; oneShots.Clear(); }
		wasOn = on;
	}
	void IEngineComponent.Tick() {
		if (AudioListener.pause && !ignoreListenerPause) return;
		float dt = Time.unscaledDeltaTime * Mathf.Abs(pitch);
		for (int i = oneShots.Count - 1; i >= 0; i--) if ((oneShots[i] -= dt) <= 0) oneShots.RemoveAt(i);
		if (!playing || paused) return;
		t += dt;
		if (clip && t >= clip.length) {
			if (loop) t = clip.length > 0 ? t % clip.length : 0;
			else { playing = false; t = 0; }
		}
	}
}

public class AudioListener : Behaviour {
	static float vol = 1f;
	public static float volume { get => vol; set => vol = Mathf.Clamp01(value); }
	public static bool pause { get; set; }
}

public class AudioLowPassFilter : Behaviour { public float cutoffFrequency = 5000f; }
public class AudioDistortionFilter : Behaviour { }
public class AudioEchoFilter : Behaviour { }
public class AudioReverbZone : Behaviour { }
}
