// Stand-in for the rest of the Unity engine (namespace UnityEngine) that the game's scripts call:
// time, saved settings, sound, textures, colliders, particles, URLs. Not Unity's code. What a
// player would hear or see is printed, one line each.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public override string ToString() => "(" + x + ", " + y + ", " + z + ")";
	}

	public static class Time
	{
		public static float time => (float)Host.now;
		public static float deltaTime;
		public static float timeScale = 1f;
	}

	/// <summary>
	/// Kept in a file, so unlocks last from run to run; PLAYERPREFS_PATH names the file.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		static string FilePath => Path.GetFullPath(Environment.GetEnvironmentVariable("PLAYERPREFS_PATH")
			?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PlayerPrefs.txt"));

		static Dictionary<string, string> Values => values ??= File.Exists(FilePath)
			? File.ReadAllLines(FilePath).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1])
			: new Dictionary<string, string>();

		internal static void Reload() => values = null;

		public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out string v) ? v : defaultValue;
		public static int GetInt(string key, int defaultValue = 0) => int.TryParse(GetString(key, null), out int v) ? v : defaultValue;
		public static void SetInt(string key, int value) => SetString(key, value.ToString());

		public static void SetString(string key, string value)
		{
			Values[key] = value;
			Save();
		}

		public static void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
			File.WriteAllLines(FilePath, Values.Select(p => p.Key + "\t" + p.Value));
		}
	}

	public class Collider : Behaviour { }
	public class BoxCollider : Collider { }

	public class AudioClip : Object { }

	public class Texture : Object
	{
		public int width, height;
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public class AudioSource : Behaviour
	{
		AudioClip mClip;
		public bool mute;
		public bool isPlaying { get; private set; }

		// As in Unity, a new clip stops the source.
		public AudioClip clip
		{
			get => mClip;
			set
			{
				mClip = value;
				isPlaying = false;
			}
		}

		public void Play()
		{
			isPlaying = mClip;
			Hear(mClip);
		}

		public void Stop() => isPlaying = false;
		public void PlayOneShot(AudioClip clip) => Hear(clip);

		void Hear(AudioClip c)
		{
			if (c)
				Console.WriteLine("sound " + c.name + (mute || AudioListener.volume == 0f ? " (muted)" : ""));
		}
	}

	public class ParticleEmitter : Component
	{
		bool mEmit;

		public bool emit
		{
			get => mEmit;
			set
			{
				if (value && !mEmit)
					Console.WriteLine("particles " + gameObject.name);
				mEmit = value;
			}
		}
	}

	public static class Application
	{
		public static void OpenURL(string url) => Console.WriteLine("open URL " + url);
	}

	public class WWW
	{
		// Form encoding: a space becomes "+".
		public static string EscapeURL(string s) => System.Net.WebUtility.UrlEncode(s);
	}
}
