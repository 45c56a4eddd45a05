// Stand-in for the Unity engine's assets, sound, colliders and downloads (Resources, Texture,
// TextAsset, AudioClip, AudioSource, AudioListener, BoxCollider, WWW, WWWForm, AssetBundle, Caching).
// Files stand for assets: .txt text, .png textures, .wav clips. Asset bundles are folders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class Texture : Object { }

	public class TextAsset : Object
	{
		public string text { get; internal set; }

		internal TextAsset() { }
		// A text a host registers with Host.RegisterResource.
		public TextAsset(string text) { this.text = text; }
	}

	public class AudioClip : Object
	{
		public float length { get; internal set; }

		// The length comes from the WAV header: data bytes over bytes per second.
		internal static AudioClip FromWav(string name, byte[] wav)
		{
			int channels = 1, rate = 1, bits = 8, data = 0;
			for (int i = 12; i + 8 <= wav.Length; )
			{
				string id = Encoding.ASCII.GetString(wav, i, 4);
				int size = BitConverter.ToInt32(wav, i + 4);
				if (id == "fmt ")
				{
					channels = BitConverter.ToInt16(wav, i + 10);
					rate = BitConverter.ToInt32(wav, i + 12);
					bits = BitConverter.ToInt16(wav, i + 22);
				}
				else if (id == "data") data = size;
				i += 8 + size + (size & 1);
			}
			AudioClip clip = new AudioClip();
			clip.name = name;
			clip.length = (float)data / (rate * channels * bits / 8);
			return clip;
		}
	}

	// A clip "plays" for its length in frame time.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		float time;
		bool playing;
		bool paused;

		public bool isPlaying { get { return playing && !paused; } }

		public void Play()
		{
			if (!paused) time = 0f;
			playing = clip != null;
			paused = false;
		}
		public void Pause() { paused = playing; }
		public void Stop()
		{
			playing = false;
			paused = false;
			time = 0f;
		}

		internal void Tick(float deltaTime)
		{
			if (!isPlaying || !enabled) return;
			if (clip == null)
			{
				Stop();
				return;
			}
			time += deltaTime;
			if (time < clip.length) return;
			if (loop) time = clip.length > 0f ? time % clip.length : 0f;
			else Stop();
		}
	}

	public class AudioListener : Behaviour { }

	public class Collider : Component
	{
		internal bool enabledFlag = true;
		public bool enabled { get { return enabledFlag; } set { enabledFlag = value; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
	}

	public static class Resources
	{
		// A prefab the host registered under the path, else a file under Resources/ beside the program.
		public static Object Load(string path)
		{
			Object registered;
			if (Engine.resources.TryGetValue(path, out registered)) return registered;
			return Assets.LoadFile(Path.Combine(AppContext.BaseDirectory, "Resources", path));
		}
	}

	internal static class Assets
	{
		internal static Object LoadFile(string pathWithoutExtension)
		{
			string name = Path.GetFileName(pathWithoutExtension);
			if (File.Exists(pathWithoutExtension + ".txt"))
			{
				TextAsset asset = new TextAsset();
				asset.name = name;
				asset.text = File.ReadAllText(pathWithoutExtension + ".txt");
				return asset;
			}
			if (File.Exists(pathWithoutExtension + ".png")) return new Texture { name = name };
			if (File.Exists(pathWithoutExtension + ".wav")) return AudioClip.FromWav(name, File.ReadAllBytes(pathWithoutExtension + ".wav"));
			return null;
		}
	}

	public class AssetBundle : Object
	{
		internal string folder;

		public Object Load(string name) { return Assets.LoadFile(Path.Combine(folder, name)); }
		public void Unload(bool unloadAllLoadedObjects) { }
	}

	public static class Caching
	{
		public static bool enabled { get { return true; } }
		public static bool ready { get { return true; } }
	}

	public class WWWForm
	{
		internal readonly Dictionary<string, string> fields = new Dictionary<string, string>();
		public void AddField(string fieldName, string value) { fields[fieldName] = value; }
		public void AddField(string fieldName, int value) { fields[fieldName] = value.ToString(); }
	}

	// file:// and http:// downloads run in the background; a coroutine that yields one waits for it.
	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient();
		readonly Task<byte[]> task;
		string bundleError;

		public AssetBundle assetBundle { get; private set; }

		public WWW(string url) : this(url, (WWWForm)null) { }
		public WWW(string url, WWWForm form)
		{
			try
			{
				if (url.StartsWith("file://")) task = Task.Run(() => File.ReadAllBytes(LocalPath(url)));
				else if (form == null) task = client.GetByteArrayAsync(url);
				else task = PostAsync(url, form);
			}
			catch (Exception e)
			{
				task = Task.FromException<byte[]>(e);
			}
		}
		WWW(AssetBundle bundle, string error)
		{
			assetBundle = bundle;
			bundleError = error;
			task = Task.FromResult(new byte[0]);
		}

		static async Task<byte[]> PostAsync(string url, WWWForm form)
		{
			HttpResponseMessage response = await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
			response.EnsureSuccessStatusCode();
			return await response.Content.ReadAsByteArrayAsync();
		}

		static string LocalPath(string url) { return Uri.UnescapeDataString(url.Substring("file://".Length)); }

		// No cache and no CRC check: the bundle is the folder the file:// URL names.
		public static WWW LoadFromCacheOrDownload(string url, int version) { return LoadFromCacheOrDownload(url, version, 0u); }
		public static WWW LoadFromCacheOrDownload(string url, int version, uint crc)
		{
			string folder = url.StartsWith("file://") ? LocalPath(url) : null;
			if (folder == null || !Directory.Exists(folder)) return new WWW(null, "Cannot load asset bundle: " + url);
			AssetBundle bundle = new AssetBundle();
			bundle.folder = folder;
			bundle.name = Path.GetFileName(folder.TrimEnd('/'));
			return new WWW(bundle, null);
		}

		public bool isDone { get { return task.IsCompleted; } }
		public string error
		{
			get
			{
				if (bundleError != null) return bundleError;
				if (!task.IsCompleted || !task.IsFaulted) return null;
				return task.Exception.GetBaseException().Message;
			}
		}
		public byte[] bytes { get { return task.IsCompleted && !task.IsFaulted ? task.Result : new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }

		// A frame lasts until a download started in an earlier frame has finished (at most 10 s).
		internal bool WaitFrame()
		{
			try { task.Wait(TimeSpan.FromSeconds(10)); }
			catch (AggregateException) { }
			return task.IsCompleted;
		}

		public void Dispose() { }
	}
}
