// Stand-in for Master Audio: a sound is a printed line, silent while the mixer volume is 0.
using UnityEngine;

public static class MasterAudio
{
	public static void PlaySound(string name)
	{
		if(PersistentAudioSettings.MixerVolume != 0) Debug.Log("sound: " + name);
	}
}

// Stand-in for Master Audio's saved volumes, kept in PlayerPrefs; null until first set.
public static class PersistentAudioSettings
{
	public static float? MixerVolume { get => Get("MixerVolume"); set => PlayerPrefs.SetFloat("MixerVolume", value.Value); }
	public static float? MusicVolume { get => Get("MusicVolume"); set => PlayerPrefs.SetFloat("MusicVolume", value.Value); }

	static float? Get(string key) => PlayerPrefs.HasKey(key) ? PlayerPrefs.GetFloat(key) : null;
}
