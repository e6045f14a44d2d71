// Stand-in for UnityEngine.WWW and WWWForm (engine not available here).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace UnityEngine
{
	public class WWWForm
	{
		private const string Boundary = "UnityFormBoundary0123456789abcdefghijklmnopqrstuv";
		private List<string> names = new List<string>();
		private List<byte[]> values = new List<byte[]>();
		private List<string> fileNames = new List<string>();
		private List<string> mimeTypes = new List<string>();
		private bool multipart;

		public void AddField(string fieldName, string value)
		{
			names.Add(fieldName);
			values.Add(Encoding.UTF8.GetBytes(value == null ? "" : value));
			fileNames.Add(null);
			mimeTypes.Add("text/plain; charset=\"utf-8\"");
		}

		public void AddField(string fieldName, int i)
		{
			AddField(fieldName, i.ToString());
		}

		public void AddBinaryData(string fieldName, byte[] contents, string fileName = null, string mimeType = null)
		{
			names.Add(fieldName);
			values.Add(contents);
			fileNames.Add(fileName == null ? fieldName + ".dat" : fileName);
			mimeTypes.Add(mimeType == null ? "application/octet-stream" : mimeType);
			multipart = true;
		}

		public Dictionary<string, string> headers
		{
			get
			{
				Dictionary<string, string> result = new Dictionary<string, string>();
				result["Content-Type"] = multipart ? "multipart/form-data; boundary=\"" + Boundary + "\"" : "application/x-www-form-urlencoded";
				return result;
			}
		}

		public byte[] data
		{
			get
			{
				MemoryStream stream = new MemoryStream();
				for (int i = 0; i < names.Count; i++)
				{
					if (multipart)
					{
						string part = "--" + Boundary + "\r\nContent-Type: " + mimeTypes[i] + "\r\nContent-Disposition: form-data; name=\"" + names[i] + "\"";
						if (fileNames[i] != null)
							part += "; filename=\"" + fileNames[i] + "\"";
						Write(stream, part + "\r\n\r\n");
						stream.Write(values[i], 0, values[i].Length);
						Write(stream, "\r\n");
					}
					else
					{
						if (i > 0)
							Write(stream, "&");
						Write(stream, WebUtility.UrlEncode(names[i]) + "=" + WebUtility.UrlEncode(Encoding.UTF8.GetString(values[i])));
					}
				}
				if (multipart)
					Write(stream, "--" + Boundary + "--\r\n");
				return stream.ToArray();
			}
		}

		private static void Write(MemoryStream stream, string text)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(text);
			stream.Write(bytes, 0, bytes.Length);
		}
	}

	public class WWW : CustomYieldInstruction, IDisposable
	{
		private HttpResult result;
		private AssetBundle bundle;

		public WWW(string url)
		{
			this.url = url;
			result = Http.Send("GET", url, null, null);
		}

		public WWW(string url, WWWForm form)
		{
			this.url = url;
			result = Http.Send("POST", url, form.data, form.headers);
		}

		private WWW(string url, AssetBundle bundle)
		{
			this.url = url;
			this.bundle = bundle;
			result = new HttpResult();
		}

		public string url { get; private set; }

		/// <summary>
		/// keepWaiting is fixed at false in this stub, so a coroutine that yields this object
		/// resumes on the next step. Unity's WWW keeps waiting until its download is done.
		/// </summary>
		public override bool keepWaiting
		{
			get { return false; }
		}

		public string error
		{
			get { return result.error; }
		}

		public string text
		{
			get { return Encoding.UTF8.GetString(result.data); }
		}

		/// <summary>
		/// This stub's body is empty, so the texture is left unchanged. Unity's version loads the
		/// downloaded image into the texture.
		/// </summary>
		public void LoadImageIntoTexture(Texture2D texture)
		{
		}

		public AssetBundle assetBundle
		{
			get
			{
				if (bundle == null && result.error == null)
					bundle = Networking.DownloadHandlerAssetBundle.Blank(url);
				return bundle;
			}
		}

		public void Dispose()
		{
		}

		public static string UnEscapeURL(string s)
		{
			return WebUtility.UrlDecode(s);
		}

		public static WWW LoadFromCacheOrDownload(string url, int version)
		{
			return new WWW(url, Networking.DownloadHandlerAssetBundle.Blank(url));
		}
	}
}
