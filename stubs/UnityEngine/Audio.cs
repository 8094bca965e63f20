// Stand-in for the Unity engine (not Unity's code): audio is state only. A source plays its clip for the
// clip's length (printed as "[sound] clip on object"), listeners and filters keep their values.
using System;
using System.Collections.Generic;
using StandIn;

namespace UnityEngine {

public class AudioClip : Object {
	public float length = 1f;
	public int frequency = 44100, channels = 2;
	public int samples => (int)(length * frequency);
	// A blank placeholder clip with a name and a length in seconds.
	public AudioClip(string name, float length = 1f) { this.name = name; this.length = length; }
	public AudioClip() { }
}

public enum AudioSpeakerMode { Raw, Mono, Stereo, Quad, Surround, Mode5point1, Mode7point1, Prologic }
public static class AudioSettings { public static AudioSpeakerMode speakerMode { get; set; } = AudioSpeakerMode.Stereo; public static int outputSampleRate => 44100; }
public enum AudioRolloffMode { Logarithmic, Linear, Custom }
public enum AudioVelocityUpdateMode { Auto, Fixed, Dynamic }
public enum AudioReverbPreset { Off, Generic, PaddedCell, Room, Bathroom, Livingroom, Stoneroom, Auditorium, Concerthall, Cave, Arena, Hangar, CarpetedHallway, Hallway, StoneCorridor, Alley, Forest, City, Mountains, Quarry, Plain, ParkingLot, SewerPipe, Underwater, Drugged, Dizzy, Psychotic, User }

public class AudioSource : Behaviour, IEngineComponent {
	public AudioClip clip;
	float vol = 1f;
	public float volume { get => vol; set => vol = Mathf.Clamp01(value); }
	public float pitch = 1f, spatialBlend, panStereo, panLevel = 1, pan, spread, dopplerLevel = 1f, minDistance = 1f, maxDistance = 500f, reverbZoneMix = 1f;
	public int priority = 128;
	public bool mute, loop, playOnAwake = true, bypassEffects, bypassListenerEffects, bypassReverbZones, ignoreListenerPause, ignoreListenerVolume;
	public AudioRolloffMode rolloffMode;
	public AudioVelocityUpdateMode velocityUpdateMode;
	[NonSerialized] bool playing, paused, wasOn;
	[NonSerialized] float t, delay;
	[NonSerialized] readonly List<float> oneShots = new List<float>();
	public bool isPlaying => playing && !paused;
	public float time { get => t; set => t = Mathf.Max(0, value); }
	public int timeSamples { get => (int)(t * (clip ? clip.frequency : 44100)); set => t = value / (float)(clip ? clip.frequency : 44100); }
	void Start(AudioClip c) { World.Log("sound", c.name + " on " + gameObject.name); }
	public void Play() {
		if (!clip) return;
		if (!go.activeInHierarchy || !enabled) { Debug.LogWarning("Can not play a disabled audio source"); return; }
		playing = true; paused = false; t = 0; delay = 0;
		Start(clip);
	}
	public void Play(ulong delaySamples) { Play(); delay = delaySamples / 44100f; }
	public void PlayDelayed(float seconds) { Play(); delay = seconds; }
	public void PlayScheduled(double time) { Play(); }
	public void PlayOneShot(AudioClip c) { PlayOneShot(c, 1f); }
	public void PlayOneShot(AudioClip c, float volumeScale) {
		if (!c || !go.activeInHierarchy || !enabled) return;
		oneShots.Add(c.length);
		Start(c);
	}
	public void Stop() { playing = false; paused = false; t = 0; oneShots.Clear(); }
	public void Pause() { if (playing) paused = true; }
	public void UnPause() { paused = false; }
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
		if (delay > 0) { delay -= dt; return; }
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
	public bool velocityUpdateMode;
}

public class AudioLowPassFilter : Behaviour { public float cutoffFrequency = 5000f, lowpassResonanceQ = 1f, lowpassResonaceQ = 1f; }
public class AudioHighPassFilter : Behaviour { public float cutoffFrequency = 5000f, highpassResonanceQ = 1f; }
public class AudioDistortionFilter : Behaviour { public float distortionLevel = 0.5f; }
public class AudioEchoFilter : Behaviour { public float delay = 500f, decayRatio = 0.5f, wetMix = 1f, dryMix = 1f; }
public class AudioChorusFilter : Behaviour { public float dryMix = 0.5f, wetMix1 = 0.5f, wetMix2 = 0.5f, wetMix3 = 0.5f, delay = 40f, rate = 0.8f, depth = 0.03f; }
public class AudioReverbFilter : Behaviour { public AudioReverbPreset reverbPreset = AudioReverbPreset.User; public float dryLevel, room, decayTime = 1f; }
public class AudioReverbZone : Behaviour { public float minDistance = 10f, maxDistance = 15f; public AudioReverbPreset reverbPreset = AudioReverbPreset.Generic; public int room = -1000; }
}
