// Stand-in of the Unity engine, not the engine: sound (there is no audio device: an AudioSource
// prints what it plays), resources (missing art and sound are blank), the web request and events.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class AudioClip : Object
	{
	}

	public static class Resources
	{
		public static T Load<T>(string path) where T : Object, new()
		{
			return new T { name = path };
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			Debug.Log("AudioSource plays " + clip.name + (loop ? " (loop)" : ""));
		}

		public void PlayOneShot(AudioClip shot)
		{
			Debug.Log("AudioSource plays " + shot.name);
		}

		public void Pause()
		{
			isPlaying = false;
			Debug.Log("AudioSource pauses " + (clip == null ? "" : clip.name));
		}

		public void Stop()
		{
			isPlaying = false;
			Debug.Log("AudioSource stops " + (clip == null ? "" : clip.name));
		}
	}

	// A real HTTP GET; the machine's http_proxy setting applies.
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task<string> request;

		public WWW(string url)
		{
			request = Fetch(url);
		}

		static async Task<string> Fetch(string url)
		{
			try {
				return await client.GetStringAsync(url);
			} catch (Exception) {
				return "";
			}
		}

		public bool isDone { get { return request.IsCompleted; } }
		public string text { get { return request.IsCompleted ? request.Result : ""; } }
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call)
		{
			listeners.Add(call);
		}

		public void Invoke()
		{
			foreach (UnityAction call in listeners.ToArray())
				call();
		}
	}
}

namespace UnityEngine.UI
{
	// PlayerController names this namespace; nothing in it is called.
	internal static class Namespace
	{
	}
}
