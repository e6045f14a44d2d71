// Stand-in for UnityEngine.Networking (engine not available here).
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine.Networking
{
	public class UnityWebRequestAsyncOperation : AsyncOperation
	{
		public UnityWebRequest webRequest { get; internal set; }

		/// <summary>
		/// This is true as soon as the operation exists, because the request has already finished;
		/// in Unity it stays false and progress climbs until the transfer completes.
		/// </summary>
		public override bool isDone
		{
			get { return true; }
		}

		public override float progress
		{
			get { return 1f; }
		}
	}

	public class UnityWebRequest : IDisposable
	{
		private Dictionary<string, string> requestHeaders = new Dictionary<string, string>();
		private byte[] body;
		private HttpResult result;

		public UnityWebRequest(string url, string method)
		{
			this.url = url;
			this.method = method;
		}

		public string url { get; set; }
		public string method { get; set; }
		public DownloadHandler downloadHandler { get; set; }

		public static UnityWebRequest Get(string uri)
		{
			UnityWebRequest request = new UnityWebRequest(uri, "GET");
			request.downloadHandler = new DownloadHandlerBuffer();
			return request;
		}

		public static UnityWebRequest Post(string uri, WWWForm formData)
		{
			UnityWebRequest request = new UnityWebRequest(uri, "POST");
			request.downloadHandler = new DownloadHandlerBuffer();
			request.body = formData.data;
			foreach (KeyValuePair<string, string> header in formData.headers)
				request.SetRequestHeader(header.Key, header.Value);
			return request;
		}

		/// <summary>
		/// The version and crc arguments are ignored here, while Unity uses them for bundle caching
		/// and a checksum check.
		/// </summary>
		public static UnityWebRequest GetAssetBundle(string uri, uint version, uint crc)
		{
			UnityWebRequest request = new UnityWebRequest(uri, "GET");
			request.downloadHandler = new DownloadHandlerAssetBundle();
			return request;
		}

		public void SetRequestHeader(string name, string value)
		{
			requestHeaders[name] = value;
		}

		// The request is performed at once, so the operation is already done when yielded.
		public UnityWebRequestAsyncOperation Send()
		{
			result = Http.Send(method, url, body, requestHeaders);
			if (downloadHandler != null)
				downloadHandler.Receive(this, result);
			UnityWebRequestAsyncOperation operation = new UnityWebRequestAsyncOperation();
			operation.webRequest = this;
			return operation;
		}

		public bool isDone
		{
			get { return result != null; }
		}

		public string error
		{
			get { return result == null ? null : result.error; }
		}

		public bool isNetworkError
		{
			get { return result != null && result.networkError; }
		}

		public long responseCode
		{
			get { return result == null ? -1 : result.responseCode; }
		}

		public Dictionary<string, string> GetResponseHeaders()
		{
			return result == null ? null : result.headers;
		}

		public void Dispose()
		{
		}
	}

	public abstract class DownloadHandler : IDisposable
	{
		private byte[] received;

		public bool isDone
		{
			get { return received != null; }
		}

		public byte[] data
		{
			get { return received; }
		}

		public string text
		{
			get { return received == null ? null : Encoding.UTF8.GetString(received); }
		}

		internal virtual void Receive(UnityWebRequest request, HttpResult result)
		{
			received = result.data;
		}

		public void Dispose()
		{
		}
	}

	public sealed class DownloadHandlerBuffer : DownloadHandler
	{
	}

	public sealed class DownloadHandlerTexture : DownloadHandler
	{
		private Texture2D texture;

		internal override void Receive(UnityWebRequest request, HttpResult result)
		{
			base.Receive(request, result);
			// A blank 2x2 texture stands in for the image and the received bytes are never
			// decoded, unlike Unity, which loads the downloaded image into the texture.
			if (result.error == null)
				texture = new Texture2D(2, 2);
		}

		public static Texture2D GetContent(UnityWebRequest www)
		{
			return (www.downloadHandler as DownloadHandlerTexture).texture;
		}
	}

	public sealed class DownloadHandlerAssetBundle : DownloadHandler
	{
		private AssetBundle bundle;

		public AssetBundle assetBundle
		{
			get { return bundle; }
		}

		internal override void Receive(UnityWebRequest request, HttpResult result)
		{
			base.Receive(request, result);
			if (result.error == null)
				bundle = Blank(request.url);
		}

		// A blank bundle named after the URL's last path segment.
		internal static AssetBundle Blank(string url)
		{
			string path = url.Split('?', '#')[0].TrimEnd('/');
			AssetBundle blank = new AssetBundle();
			blank.name = path.Substring(path.LastIndexOf('/') + 1);
			return blank;
		}
	}

	public static class UnityWebRequestTexture
	{
		public static UnityWebRequest GetTexture(string uri)
		{
			UnityWebRequest request = new UnityWebRequest(uri, "GET");
			request.downloadHandler = new DownloadHandlerTexture();
			return request;
		}
	}
}
