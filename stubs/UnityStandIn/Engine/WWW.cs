// Stand-in for Unity's UnityEngine.WWW: reads file:// URLs and really requests http(s):// ones, in the background.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWW
	{
		static readonly HttpClient http = new HttpClient();
		readonly string url;
		volatile bool done;
		byte[] data;
		string err;
		AssetBundle bundle;

		public WWW(string url) : this(url, null) { }

		// With a form, a POST of its fields (url-encoded); else a GET.
		public WWW(string url, WWWForm form)
		{
			this.url = url;
			if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
			{
				try { data = File.ReadAllBytes(new Uri(url).LocalPath); }
				catch (Exception e) { err = e.Message; }
				done = true;
			}
			else Task.Run(() => Fetch(form));
		}

		async Task Fetch(WWWForm form)
		{
			try
			{
				using (HttpResponseMessage r = form == null ? await http.GetAsync(url) : await http.PostAsync(url, new FormUrlEncodedContent(form.fields)))
				{
					data = await r.Content.ReadAsByteArrayAsync();
					if (!r.IsSuccessStatusCode) err = (int)r.StatusCode + " " + r.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				err = e.Message;
			}
			done = true;
		}

		public bool isDone { get { return done; } }
		public string error { get { return err; } }
		public byte[] bytes { get { return data ?? new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }

		// A texture of the PNG's size (Unity's 8x8 placeholder when the bytes are no image).
		public Texture2D texture { get { return Texture2D.FromPng(data) ?? new Texture2D(8, 8); } }

		// The bytes read as a prefab placeholder; null when they are not one.
		public AssetBundle assetBundle
		{
			get
			{
				if (bundle == null && done && data != null)
				{
					try
					{
						GameObject main = Resources.Prefab(text);
						main.name = Path.GetFileNameWithoutExtension(new Uri(url).AbsolutePath);
						bundle = new AssetBundle(main);
					}
					catch (Exception e)
					{
						Debug.LogError("The asset bundle '" + url + "' can't be loaded: " + e.Message);
					}
				}
				return bundle;
			}
		}

		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

		public void Dispose() { data = null; }
	}
}
