// Stand-in for the engine's HTTP transport shared by WWW and UnityWebRequest (engine not available here).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;

namespace UnityEngine
{
	internal class HttpResult
	{
		public byte[] data = new byte[0];
		public string error;
		public bool networkError;
		public long responseCode;
		public Dictionary<string, string> headers;
	}

	internal static class Http
	{
		private static readonly HttpClient client = new HttpClient(new HttpClientHandler { UseCookies = false });

		// GAME_SERVER_URL stands in for every host ending in ".example"; any other host is offline.
		public static HttpResult Send(string method, string url, byte[] body, Dictionary<string, string> requestHeaders)
		{
			HttpResult result = new HttpResult();
			Uri uri;
			if (url == null || !Uri.TryCreate(url, UriKind.Absolute, out uri))
				return Fail(result, "Cannot resolve destination host");
			if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
			{
				if (!File.Exists(uri.LocalPath))
					return Fail(result, "Cannot open file " + uri.LocalPath);
				result.data = File.ReadAllBytes(uri.LocalPath);
				result.headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
				return result;
			}
			string server = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
			if (string.IsNullOrEmpty(server) || !uri.Scheme.StartsWith("http") || !uri.Host.EndsWith(".example", StringComparison.OrdinalIgnoreCase))
				return Fail(result, "Cannot resolve destination host");
			int hostStart = url.IndexOf("://") + 3;
			int pathStart = url.IndexOfAny(new char[] { '/', '?', '#' }, hostStart);
			string target = server.TrimEnd('/') + (pathStart < 0 ? "/" : url.Substring(pathStart));

			HttpRequestMessage request = new HttpRequestMessage(new HttpMethod(method), target);
			string contentType = null;
			if (requestHeaders != null)
			{
				foreach (KeyValuePair<string, string> header in requestHeaders)
				{
					if (string.Equals(header.Key, "Content-Type", StringComparison.OrdinalIgnoreCase))
						contentType = header.Value;
					else
						request.Headers.TryAddWithoutValidation(header.Key, header.Value);
				}
			}
			if (body != null)
			{
				request.Content = new ByteArrayContent(body);
				if (contentType != null)
					request.Content.Headers.TryAddWithoutValidation("Content-Type", contentType);
			}
			try
			{
				// The call blocks until the whole response body has been read, whereas Unity sends
				// the request in the background and lets a coroutine wait on it over several
				// frames.
				using (HttpResponseMessage response = client.Send(request))
				{
					MemoryStream stream = new MemoryStream();
					response.Content.ReadAsStream().CopyTo(stream);
					result.data = stream.ToArray();
					result.responseCode = (int)response.StatusCode;
					result.headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
					AddHeaders(result.headers, response.Headers);
					AddHeaders(result.headers, response.Content.Headers);
					if (!response.IsSuccessStatusCode)
						result.error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (HttpRequestException)
			{
				return Fail(result, "Cannot connect to destination host");
			}
			catch (OperationCanceledException)
			{
				return Fail(result, "Request timeout");
			}
			return result;
		}

		private static HttpResult Fail(HttpResult result, string error)
		{
			result.error = error;
			result.networkError = true;
			return result;
		}

		private static void AddHeaders(Dictionary<string, string> headers, HttpHeaders source)
		{
			foreach (KeyValuePair<string, IEnumerable<string>> header in source)
				headers[header.Key] = string.Join(", ", header.Value);
		}
	}
}
