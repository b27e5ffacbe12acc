/*
 * Sound effects: Game.SetSound fills the table of Game.SE clips on first use, and the system
 * sounds of Sound.SE are fixed here. Play sends a clip through one shared AudioSource.
 */
using UnityEngine;

public static class Sound
{
	public enum SE
	{
		  CANCEL
		, DECIDE
		, PAUSE
		, TIPS
		, CLICK
		, MAX
	}

	static AudioClip[]	clips = new AudioClip [(int)Game.SE.MAX];
	static float[]		volumes = new float [(int)Game.SE.MAX];
	static float[]		pitches = new float [(int)Game.SE.MAX];
	static AudioClip[]	systemClips = new AudioClip [(int)SE.MAX];
	static AudioSource	source;

	static Sound ()
	{
		Game.SetSound ();
		for (int i = 0; i < (int)SE.MAX; i++)
		{
			systemClips [i] = Resources.Load<AudioClip> ("Sound/System/" + ((SE)i).ToString ());
		}
	}

	public static void Set (Game.SE se, string path, float volume, float pitch)
	{
		clips [(int)se] = Resources.Load<AudioClip> ("Sound/SE/" + path);
		volumes [(int)se] = volume;
		pitches [(int)se] = pitch;
	}

	static AudioSource Source ()
	{
		if (source == null)
		{
			source = new GameObject ("Sound").AddComponent<AudioSource> ();
		}
		return source;
	}

	public static void Play (Game.SE se, float pitch = 1.0f, float volume = 1.0f)
	{
		if (clips [(int)se] == null) return;
		AudioSource s = Source ();
		s.pitch = pitches [(int)se] * pitch;
		s.PlayOneShot (clips [(int)se], volumes [(int)se] * volume);
	}

	public static void Play (SE se)
	{
		AudioSource s = Source ();
		s.pitch = 1.0f;
		s.PlayOneShot (systemClips [(int)se], 1.0f);
	}

	public static void Stop ()
	{
		Source ().Stop ();
	}
}
