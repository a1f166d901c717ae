using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sound effects and BGM by key. The sources sit on one "Sound" object kept over scene loads:
/// one source for the BGM, one shared source for channel -1, and one per numbered SE channel.
/// </summary>
public static class Sound {
	private static Dictionary<string, AudioClip> seClips = new Dictionary<string, AudioClip>();
	private static Dictionary<string, AudioClip> bgmClips = new Dictionary<string, AudioClip>();

	private static GameObject obj;
	private static AudioSource bgmSource;
	private static AudioSource seSource;
	private static Dictionary<int, AudioSource> seChannels = new Dictionary<int, AudioSource>();

	public static void LoadSe (string key, string resName) {
		seClips[key] = Resources.Load("Sounds/" + resName) as AudioClip;
	}

	public static void LoadBgm (string key, string resName) {
		bgmClips[key] = Resources.Load("Sounds/" + resName) as AudioClip;
	}

	/// <summary>
	/// Plays once on the numbered channel, replacing what that channel played; -1 plays on the
	/// shared source without cutting anything off. An unknown key does nothing.
	/// </summary>
	public static void PlaySe (string key, int channel = -1) {
		AudioClip clip;
		if (!seClips.TryGetValue(key, out clip) || clip == null) {
			return;
		}
		Init();
		if (channel < 0) {
			seSource.PlayOneShot(clip);
			return;
		}
		AudioSource source;
		if (!seChannels.TryGetValue(channel, out source)) {
			source = obj.AddComponent<AudioSource>();
			seChannels[channel] = source;
		}
		source.clip = clip;
		source.Play();
	}

	public static void PlayBgm (string key, bool loop = true) {
		AudioClip clip;
		if (!bgmClips.TryGetValue(key, out clip) || clip == null) {
			return;
		}
		Init();
		bgmSource.clip = clip;
		bgmSource.loop = loop;
		bgmSource.Play();
	}

	public static void StopBgm () {
		if (obj != null) {
			bgmSource.Stop();
		}
	}

	// Makes the "Sound" object on first use, and again once it has been destroyed.
	private static void Init () {
		if (obj != null) {
			return;
		}
		obj = new GameObject("Sound");
		Object.DontDestroyOnLoad(obj);
		bgmSource = obj.AddComponent<AudioSource>();
		seSource = obj.AddComponent<AudioSource>();
		seChannels.Clear();
	}
}
