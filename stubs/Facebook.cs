// Stand-in for the Facebook Unity SDK: FB sign-in, feed posts and app requests recorded and answered with JSON results (or cancelled), and MiniJSON parsing via System.Text.Json.
using System.Collections.Generic;
using System.Text.Json;

namespace Facebook
{
	public delegate void InitDelegate();

	public delegate void HideUnityDelegate(bool isUnityShown);

	public delegate void FacebookDelegate(FBResult result);

	public class FBResult
	{
		public string Text { get; }
		public string Error { get; }

		public FBResult(string text, string error = null)
		{
			Text = text;
			Error = error;
		}
	}

	public class FeedPost
	{
		public string Id { get; }
		public string Link { get; }
		public string LinkName { get; }
		public string LinkCaption { get; }
		public string LinkDescription { get; }
		public string Picture { get; }

		public FeedPost(string id, string link, string linkName, string linkCaption, string linkDescription, string picture)
		{
			Id = id;
			Link = link;
			LinkName = linkName;
			LinkCaption = linkCaption;
			LinkDescription = linkDescription;
			Picture = picture;
		}
	}

	public static class FB
	{
		private static long nextId = 1;

		public static bool IsInitialized { get; private set; }
		public static bool IsLoggedIn { get; private set; }
		public static string UserId { get; private set; }
		public static List<FeedPost> Feeds { get; } = new List<FeedPost>();
		public static List<string> Requests { get; } = new List<string>();

		// For tests: the user cancels the feed and request dialogs, which then answer with an empty text.
		public static bool CancelDialogs { get; set; }

		// For tests: signed out, not initialised, nothing recorded.
		public static void Reset()
		{
			IsInitialized = false;
			IsLoggedIn = false;
			UserId = null;
			nextId = 1;
			CancelDialogs = false;
			Feeds.Clear();
			Requests.Clear();
		}

		/// <summary>
		/// Completes at once and never calls onHideUnity, where the real SDK initialises
		/// asynchronously.
		/// </summary>
		public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
		{
			IsInitialized = true;
			UnityEngine.Debug.Log("Facebook initialised");
			if (onInitComplete != null)
			{
				onInitComplete();
			}
		}

		/// <summary>
		/// Logs in at once, with no dialog and no real account: the user id is "1000" followed by
		/// the next counter value, so the first login after Reset gives 10001, and a second login
		/// gets a new id.
		/// </summary>
		public static void Login(string scope, FacebookDelegate callback)
		{
			if (!IsInitialized)
			{
				Fail("Facebook login failed: FB.Init has not been called", callback);
				return;
			}
			IsLoggedIn = true;
			UserId = "1000" + NewId();
			UnityEngine.Debug.Log("Facebook logged in as " + UserId + " (" + scope + ")");
			var text = new Dictionary<string, object>
			{
				{ "is_logged_in", true },
				{ "user_id", UserId }
			};
			Answer(text, callback);
		}

		/// <summary>
		/// Nothing is published and no dialog shows: the post is only stored in Feeds, and toId,
		/// mediaSource, actionName, actionLink, reference and properties are ignored.
		/// </summary>
		public static void Feed(string toId = "", string link = "", string linkName = "", string linkCaption = "", string linkDescription = "", string picture = "", string mediaSource = "", string actionName = "", string actionLink = "", string reference = "", Dictionary<string, string[]> properties = null, FacebookDelegate callback = null)
		{
			if (!IsLoggedIn)
			{
				Fail("Facebook feed failed: not logged in", callback);
				return;
			}
			if (Cancelled("feed", callback))
			{
				return;
			}
			string id = UserId + "_" + NewId();
			Feeds.Add(new FeedPost(id, link, linkName, linkCaption, linkDescription, picture));
			UnityEngine.Debug.Log("Facebook feed posted " + id + ": " + linkCaption);
			Answer(new Dictionary<string, object> { { "id", id } }, callback);
		}

		public static void AppRequest(string message, string[] to = null, List<object> filters = null, string[] excludeIds = null, int? maxRecipients = null, string data = "", string title = "", FacebookDelegate callback = null)
		{
			if (!IsLoggedIn)
			{
				Fail("Facebook app request failed: not logged in", callback);
				return;
			}
			if (Cancelled("app request", callback))
			{
				return;
			}
			string id = NewId();
			Requests.Add(message);
			UnityEngine.Debug.Log("Facebook app request " + id + " sent: " + message);
			var text = new Dictionary<string, object>
			{
				{ "request", id },
				{ "to", to ?? new string[0] }
			};
			Answer(text, callback);
		}

		private static string NewId()
		{
			string id = nextId.ToString();
			nextId++;
			return id;
		}

		private static void Answer(Dictionary<string, object> text, FacebookDelegate callback)
		{
			if (callback != null)
			{
				callback(new FBResult(JsonSerializer.Serialize(text)));
			}
		}

		private static bool Cancelled(string dialog, FacebookDelegate callback)
		{
			if (CancelDialogs)
			{
				UnityEngine.Debug.Log("Facebook " + dialog + " cancelled");
				if (callback != null)
				{
					callback(new FBResult(""));
				}
			}
			return CancelDialogs;
		}

		private static void Fail(string error, FacebookDelegate callback)
		{
			UnityEngine.Debug.Log(error);
			if (callback != null)
			{
				var text = new Dictionary<string, object> { { "error", error } };
				callback(new FBResult(JsonSerializer.Serialize(text), error));
			}
		}
	}
}

namespace Facebook.MiniJSON
{
	public static class Json
	{
		// Parses JSON into Dictionary<string, object>, List<object>, string, long, double, bool or null; invalid JSON gives null.
		public static object Deserialize(string json)
		{
			if (json == null)
			{
				return null;
			}
			try
			{
				using (JsonDocument document = JsonDocument.Parse(json))
				{
					return Convert(document.RootElement);
				}
			}
			catch (JsonException)
			{
				return null;
			}
		}

		private static object Convert(JsonElement element)
		{
			switch (element.ValueKind)
			{
				case JsonValueKind.Object:
					var dict = new Dictionary<string, object>();
					foreach (JsonProperty property in element.EnumerateObject())
					{
						dict[property.Name] = Convert(property.Value);
					}
					return dict;
				case JsonValueKind.Array:
					var list = new List<object>();
					foreach (JsonElement item in element.EnumerateArray())
					{
						list.Add(Convert(item));
					}
					return list;
				case JsonValueKind.String:
					return element.GetString();
				case JsonValueKind.Number:
					long whole;
					if (element.TryGetInt64(out whole))
					{
						return whole;
					}
					return element.GetDouble();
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
