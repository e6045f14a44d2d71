// Stand-in for the Facebook SDK for Unity (Facebook.Unity, Facebook.MiniJSON and the example-scene helpers); no Facebook here.
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace Facebook.Unity
{
	public delegate void FacebookDelegate<T>(T result) where T : IResult;
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isUnityShown);

	public enum HttpMethod
	{
		GET,
		POST,
		DELETE,
	}

	public interface IResult
	{
		string Error { get; }
		string RawResult { get; }
		bool Cancelled { get; }
	}

	public interface ILoginResult : IResult
	{
	}

	public interface IGraphResult : IResult
	{
	}

	public interface IAppLinkResult : IResult
	{
		string Url { get; }
		string TargetUrl { get; }
	}

	public interface IAccessTokenRefreshResult : IResult
	{
	}

	public class AccessToken
	{
		// Null while nobody is logged in, which is always here.
		public static AccessToken CurrentAccessToken { get; private set; }

		public string TokenString { get; private set; }
		public string UserId { get; private set; }
	}

	// One result class for every answer the stand-in gives.
	class Result : ILoginResult, IGraphResult, IAppLinkResult, IAccessTokenRefreshResult
	{
		public string Error { get; set; }
		public string RawResult { get; set; }
		public bool Cancelled { get; set; }
		public string Url { get; set; }
		public string TargetUrl { get; set; }
	}

	public static class FB
	{
		// The deep link the app was opened with; set by the host or a test. None by default.
		public static string AppLinkUrl;
		// How many times LogOut was called.
		public static int LogOutCount;

		public static bool IsInitialized { get; private set; }
		/// <summary>
		/// Always false in this stub, while the SDK reports true when a current access token is
		/// held.
		/// </summary>
		public static bool IsLoggedIn { get { return false; } }
		public static string AppId { get; set; } = string.Empty;

		/// <summary>
		/// Marks the stub initialized and calls onInitComplete at once, whereas the SDK calls it
		/// only when initialization has finished; onHideUnity and authResponse are ignored.
		/// </summary>
		public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity, string authResponse)
		{
			IsInitialized = true;
			if (onInitComplete != null)
				onInitComplete();
		}

		public static void ActivateApp()
		{
		}

		/// <summary>
		/// Answers every login as cancelled without showing any dialog, so no access token is ever
		/// set.
		/// </summary>
		public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
		{
			if (callback != null)
				callback(new Result { Cancelled = true, RawResult = "{\"cancelled\":true}" });
		}

		public static void LogOut()
		{
			LogOutCount++;
		}

		/// <summary>
		/// Sends no Graph request; the callback always gets a not-logged-in error.
		/// </summary>
		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback)
		{
			if (callback != null)
				callback(new Result { Error = "Not logged in", RawResult = "{\"error\":\"Not logged in\"}" });
		}

		public static void GetAppLink(FacebookDelegate<IAppLinkResult> callback)
		{
			if (callback != null)
				callback(AppLinkResult());
		}

		public static void LogAppEvent(string logEvent, float? valueToSum, Dictionary<string, object> parameters)
		{
		}

		static Result AppLinkResult()
		{
			string raw = AppLinkUrl == null ? "{}" : "{\"url\":" + JsonSerializer.Serialize(AppLinkUrl) + "}";
			return new Result { Url = AppLinkUrl, TargetUrl = AppLinkUrl, RawResult = raw };
		}

		public static class Mobile
		{
			public static void RefreshCurrentAccessToken(FacebookDelegate<IAccessTokenRefreshResult> callback)
			{
				if (callback != null)
					callback(new Result { Error = "Not logged in", RawResult = "{\"error\":\"Not logged in\"}" });
			}

			public static void FetchDeferredAppLinkData(FacebookDelegate<IAppLinkResult> callback)
			{
				if (callback != null)
					callback(AppLinkResult());
			}
		}
	}
}

namespace Facebook.Unity.Example
{
	public class ConsoleBase : MonoBehaviour
	{
		protected string Status { get; set; }

		// No GUI is drawn here, so no button is ever pressed.
		protected bool Button(string label)
		{
			return false;
		}
	}

	public abstract class MenuBase : ConsoleBase
	{
		protected abstract void GetGui();

		protected void HandleResult(IResult result)
		{
			Status = result == null ? "Empty Response" : result.RawResult;
			LogView.AddLog(Status);
		}
	}

	public static class LogView
	{
		public static readonly List<string> Lines = new List<string>();

		public static void AddLog(string log)
		{
			Lines.Add(log);
		}
	}

	public static class Constants
	{
		/// <summary>
		/// False on every platform, while the SDK's example constant is true on mobile builds.
		/// </summary>
		public static bool IsMobile { get { return false; } }
	}
}

namespace Facebook.MiniJSON
{
	public static class Json
	{
		// Objects become Dictionary<string, object>, arrays List<object>, numbers long or double; null if the text is not JSON.
		public static object Deserialize(string json)
		{
			if (json == null)
				return null;
			try
			{
				using (JsonDocument doc = JsonDocument.Parse(json))
					return Convert(doc.RootElement);
			}
			catch (JsonException)
			{
				return null;
			}
		}

		static object Convert(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					Dictionary<string, object> dict = new Dictionary<string, object>();
					foreach (JsonProperty p in e.EnumerateObject())
						dict[p.Name] = Convert(p.Value);
					return dict;
				case JsonValueKind.Array:
					List<object> list = new List<object>();
					foreach (JsonElement item in e.EnumerateArray())
						list.Add(Convert(item));
					return list;
				case JsonValueKind.String:
					return e.GetString();
				case JsonValueKind.Number:
					long l;
					if (e.TryGetInt64(out l))
						return l;
					return e.GetDouble();
				case JsonValueKind.True:
					return true;
				case JsonValueKind.False:
					return false;
				default:
					return null;
			}
		}
	}
}
