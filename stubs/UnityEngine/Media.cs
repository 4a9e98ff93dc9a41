// Stand-in for the Unity engine's sound, particles and WWW: no sound is made. AudioSource.Play prints the clip
// it would play and is "playing" for the clip's length; ParticleSystem.Play prints too. WWW reads local file:
// URLs only (texture, audioClip, error), as the scripts use it for the app's own files.
using System;
using System.IO;

namespace UnityEngine
{
	public enum AudioType { UNKNOWN = 0, MPEG = 13, OGGVORBIS = 14, WAV = 20 }
	public enum AudioDataLoadState { Unloaded, Loading, Loaded, Failed }

	public class AudioClip : Object
	{
		/// <summary>Seconds; sounds are not decoded here, so each lasts one second.</summary>
		public float length = 1f;
		public AudioDataLoadState loadState = AudioDataLoadState.Loaded;
		public bool isReadyToPlay => loadState == AudioDataLoadState.Loaded;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, playOnAwake;
		public float volume = 1;
		float endsAt = -1;

		public bool isPlaying => endsAt >= 0 && (loop || Time.time < endsAt);
		public void Play()
		{
			endsAt = Time.time + (clip ? clip.length : 0);
			Engine.Print("sound", name + (clip ? " plays " + clip.name : " plays nothing (no clip)"));
		}
		public void Stop() => endsAt = -1;
	}

	public class ParticleSystem : Component
	{
		public struct MinMaxCurve
		{
			public float constantMax;
		}
		public struct EmissionModule
		{
			public MinMaxCurve rate { get; set; }
		}
		public EmissionModule emission => new EmissionModule();
		public bool isPlaying { get; private set; }
		public void Play()
		{
			isPlaying = true;
			Engine.Print("particles", name);
		}
		public void Stop() => isPlaying = false;
	}

	/// <summary>Loads a local file URL (file:, any number of slashes, %20 for spaces) at once.</summary>
	public class WWW : IDisposable
	{
		readonly byte[] data;
		readonly string path;
		Texture2D tex;

		public WWW(string url)
		{
			this.url = url;
			if (url.StartsWith("file:", StringComparison.OrdinalIgnoreCase))
			{
				path = Uri.UnescapeDataString(url.Substring(5));
				while (path.StartsWith("//")) path = path.Substring(1);
				if (File.Exists(path)) data = File.ReadAllBytes(path);
				else error = "Couldn't open file " + path;
			}
			else error = "Cannot connect to destination host";
		}

		public string url { get; }
		public string error { get; }
		public bool isDone => true;
		public byte[] bytes => data;

		public Texture2D texture
		{
			get
			{
				if (tex == null)
				{
					tex = new Texture2D(2, 2) { name = Path.GetFileNameWithoutExtension(path ?? url) };
					// Unity gives a small "?" texture when the data is no image; a blank one stands for it.
					if (data == null || !tex.LoadImage(data)) tex = new Texture2D(8, 8) { name = tex.name };
				}
				return tex;
			}
		}

		public AudioClip audioClip => GetAudioClip(false);
		public AudioClip GetAudioClip(bool threeD) => GetAudioClip(threeD, false);
		public AudioClip GetAudioClip(bool threeD, bool stream) => GetAudioClip(threeD, stream, AudioType.UNKNOWN);
		public AudioClip GetAudioClip(bool threeD, bool stream, AudioType type) => new AudioClip
		{
			name = Path.GetFileNameWithoutExtension(path ?? url),
			loadState = data != null ? AudioDataLoadState.Loaded : AudioDataLoadState.Failed,
		};

		public void Dispose() { }
	}
}
