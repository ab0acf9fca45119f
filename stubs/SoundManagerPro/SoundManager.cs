// Stand-in for SoundManagerPro: a sound device stand-in that keeps what plays (music, effects, volumes, paused)
// and logs it to standard error. A clip is known by its name; registered clips (Resources) carry their length.
using System;
using System.Collections.Generic;
using UnityEngine;

// A piece of music as SoundManagerPro plays it: its clip, whether it loops, what runs when it ends.
public class SoundConnection {
	public AudioClip clip;
	public bool loop;
	public Action onEnd;
	public float time;
}

public class SoundManager : MonoBehaviour {
	public static SoundConnection current;
	public static List<(string clip, float volume, float pitch)> effectsPlayed = new List<(string, float, float)>();
	public static float musicVolume = 1f, sfxVolume = 1f, crossDuration, capTime = 0.2f;
	public static bool paused;
	static Dictionary<string, float> capped = new Dictionary<string, float>();
	static SoundManager instance;

	static void Log(string s) { Console.Error.WriteLine("Sound: " + s); }

	internal static void Reset() {
		current = null;
		effectsPlayed.Clear();
		capped.Clear();
		musicVolume = sfxVolume = 1f;
		crossDuration = 0;
		paused = false;
		instance = null;
	}

	public static void PlaySFX(string clipName, bool looping = false, float delay = 0, float volume = 1f, float pitch = 1f) {
		effectsPlayed.Add((clipName, volume, pitch));
		Log("sfx " + clipName + (looping ? " looping" : "") + (delay > 0 ? " delay=" + delay : "") + " volume=" + (volume * sfxVolume).ToString("0.##") + " pitch=" + pitch.ToString("0.##"));
	}

	public static void PlaySFX(AudioClip clip) {
		PlaySFX(clip.name);
	}

	// Plays the effect unless one with the same cap ID started less than capTime ago.
	public static void PlayCappedSFX(string clipName, string cappedID) {
		if (capped.TryGetValue(cappedID, out float t) && Time.unscaledTime - t < capTime) return;
		capped[cappedID] = Time.unscaledTime;
		PlaySFX(clipName);
	}

	public static AudioClip Load(string clipName) {
		return Resources.Load<AudioClip>(clipName);
	}

	// One clip of the group, at random: the clips registered under SFX/<group>/.
	public static AudioClip LoadFromGroup(string group) {
		UnityEngine.Object[] clips = Resources.LoadAll("SFX/" + group, typeof(AudioClip));
		return (AudioClip)clips[UnityEngine.Random.Range(0, clips.Length)];
	}

	public static void Play(AudioClip clip, bool loop, Action onEnd) {
		PlayConnection(new SoundConnection { clip = clip, loop = loop, onEnd = onEnd });
	}

	public static void PlayConnection(SoundConnection sc) {
		if (instance == null) {
			GameObject go = new GameObject("SoundManager");
			DontDestroyOnLoad(go);
			instance = go.AddComponent<SoundManager>();
		}
		sc.time = 0;
		current = sc;
		Log("music " + (sc.clip != null ? sc.clip.name : "none") + (sc.loop ? " looping" : "") + " crossfade=" + crossDuration + "s");
	}

	public static SoundConnection GetCurrentSoundConnection() { return current; }

	public static void SetCrossDuration(float seconds) { crossDuration = seconds; }

	public static void SetVolumeMusic(float volume) {
		musicVolume = volume;
		Log("music volume " + volume.ToString("0.##"));
	}

	public static void SetVolumeSFX(float volume) {
		sfxVolume = volume;
		Log("sfx volume " + volume.ToString("0.##"));
	}

	public static void Pause() {
		paused = true;
		Log("paused");
	}

	public static void UnPause() {
		paused = false;
		Log("unpaused");
	}

	// a song that does not loop ends after its clip's length, then runs its end action
	void Update() {
		SoundConnection sc = current;
		if (sc == null || sc.loop || paused) return;
		sc.time += Time.unscaledDeltaTime;
		if (sc.time >= (sc.clip != null ? sc.clip.length : 0)) {
			current = null;
			Log("music " + (sc.clip != null ? sc.clip.name : "none") + " ended");
			if (sc.onEnd != null) sc.onEnd();
		}
	}
}
