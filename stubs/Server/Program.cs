// Plain stand-in for the game's web server: answers the requests src/ makes from an in-memory store.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

public static class GameServer {
	static readonly JsonSerializerOptions Plain = new JsonSerializerOptions { IncludeFields = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

	public static WebApplication Create(string url) {
		Uri uri = new Uri(url);
		IPAddress ip;
		if (uri.Host != "localhost" && !(IPAddress.TryParse(uri.Host, out ip) && IPAddress.IsLoopback(ip))) {
			throw new ArgumentException("The server listens on loopback only: " + url);
		}
		WebApplicationBuilder builder = WebApplication.CreateBuilder(new WebApplicationOptions { ContentRootPath = AppContext.BaseDirectory });
		builder.Logging.ClearProviders();
		builder.WebHost.UseUrls(url);
		WebApplication app = builder.Build();
		Store store = Store.Load(Path.Combine(AppContext.BaseDirectory, "data.json"));
		app.Map("/{**path}", async (HttpContext ctx) => {
			IFormCollection form = ctx.Request.HasFormContentType ? await ctx.Request.ReadFormAsync() : null;
			lock (store) {
				return Handle(store, ctx.Request, form);
			}
		});
		return app;
	}

	public static void Main(string[] args) {
		string url = "http://127.0.0.1:5080";
		for (int i = 0; i < args.Length; i++) {
			if (args[i] == "--urls" && i + 1 < args.Length) url = args[i + 1];
			else if (args[i].StartsWith("--urls=")) url = args[i].Substring(7);
		}
		WebApplication app;
		try {
			app = Create(url);
		} catch (ArgumentException e) {
			Console.Error.WriteLine(e.Message);
			Environment.Exit(1);
			return;
		}
		app.Start();
		Console.WriteLine("Game server stand-in listening on " + string.Join(", ", app.Urls));
		app.WaitForShutdown();
	}

	static IResult Handle(Store store, HttpRequest req, IFormCollection form) {
		Func<string, string> f = name => form == null ? string.Empty : form[name].ToString();
		Func<string, bool> has = name => form != null && form.ContainsKey(name);
		string raw = req.Path.Value ?? "/";
		bool slash = raw.EndsWith("/");
		string p = raw.ToLowerInvariant();
		if (p.StartsWith("/staging")) p = p.Substring(8);
		p = p.TrimEnd('/');

		// Any file under the uploads path is answered with zero bytes, whereas a real upload path
		// serves the stored file.
		if (p.StartsWith("/wordpress/wp-content/uploads/")) {
			return Results.Bytes(new byte[0], "application/octet-stream");
		}
		StoredUser user;
		StoredScene scene;
		int n;
		switch (p) {
		case "":
			return Results.Text("Talnovo");

		case "/account/authenticate":
			if (has("check_connection")) return Results.Text("1");
			if (has("user_email")) {
				user = store.UserByEmail(f("user_email"));
				return Results.Text(user != null && user.password == f("user_password") ? user.longTermToken : string.Empty);
			}
			if (has("long_term_token")) {
				user = store.UserByToken(f("long_term_token"));
				if (!slash) return Results.Text(user != null ? user.longTermToken : string.Empty);
				return user != null ? UserData(user) : AccountError(401, "Unknown token. Please log in again.");
			}
			user = store.UserByEmail(f("email")) ?? store.UserByName(f("email"));
			if (user == null) return AccountError(401, "Unknown e-mail address.");
			if (user.password != f("password")) return AccountError(401, "Wrong password.");
			return UserData(user);

		case "/account/register":
			if (f("username").Trim() == "" || f("email").Trim() == "" || f("password") == "") return AccountError(400, "Please fill in all fields.");
			if (f("password") != f("password_repeat")) return AccountError(400, "Passwords do not match");
			if (store.UserByName(f("username").Trim()) != null) return AccountError(409, "This username is already taken.");
			if (store.UserByEmail(f("email").Trim()) != null) return AccountError(409, "This e-mail address is already registered.");
			return UserData(store.AddUser(f("username").Trim(), f("email").Trim(), f("password")));

		case "/account/authenticate-facebook":
			if (f("facebook_access_token") == "" || f("facebook_user_id") == "") return AccountError(401, "Facebook log-in failed.");
			user = store.users.FirstOrDefault(u => u.facebookUserId == f("facebook_user_id"));
			if (user == null) {
				if (f("facebook_user_name") == "") return AccountError(401, "Unknown Facebook user.");
				string name = f("facebook_user_name");
				if (store.UserByName(name) != null) name += " " + f("facebook_user_id");
				user = store.AddUser(name, f("facebook_email").Contains("@") ? f("facebook_email") : null, null);
				user.facebookUserId = f("facebook_user_id");
			}
			return UserData(user);

		case "/account/update-user":
			user = store.UserByToken(f("long_term_token"));
			if (user == null) return AccountError(401, "Unknown token. Please log in again.");
			try {
				foreach (JsonElement item in JsonDocument.Parse(f("added_collection_items")).RootElement.GetProperty("items").EnumerateArray()) {
					if (!user.itemCollection.Contains(item.GetString())) user.itemCollection.Add(item.GetString());
				}
			} catch (Exception) {
				return AccountError(400, "Invalid collection items.");
			}
			return UserData(user);

		case "/api/update-user":
			user = store.UserByToken(f("long_term_token"));
			if (user == null) return ApiError(401, "Unknown token. Please log in again.");
			if (!int.TryParse(f("amount"), out n)) return ApiError(400, "Invalid amount.");
			switch (f("action")) {
			case "add_coins": return Results.Text((user.coins += n).ToString());
			case "add_poinz_build": return Results.Text((user.poinzBuild += n).ToString());
			case "add_poinz_play": return Results.Text((user.poinzPlay += n).ToString());
			}
			return ApiError(400, "Unknown action.");

		case "/api/users":
			string action = f("action");
			if (action.EndsWith("_leaderboard")) {
				if (!int.TryParse(f("number"), out n)) n = 10;
				IEnumerable<StoredUser> ranked;
				if (action == "get_build_leaderboard") ranked = store.users.OrderByDescending(u => u.poinzBuild).ThenBy(u => u.id);
				else if (action == "get_play_leaderboard") ranked = store.users.OrderByDescending(u => u.poinzPlay).ThenBy(u => u.id);
				else if (action == "get_score_leaderboard") ranked = store.users.Where(u => Score(u, f("post_id")) > 0).OrderByDescending(u => Score(u, f("post_id"))).ThenBy(u => u.id);
				else return ApiError(400, "Unknown action.");
				return Json(new { data = ranked.Take(n).Select(u => u.username).ToArray() });
			}
			user = store.UserByName(f("username"));
			if (user == null) return ApiError(404, "Unknown user.");
			if (!int.TryParse(f("amount"), out n)) return ApiError(400, "Invalid amount.");
			if (action == "add_coinz_to_user") return Results.Text((user.coins += n).ToString());
			if (action == "add_poinz_to_user") {
				if (f("poinz_type") == "poinz_play") return Results.Text((user.poinzPlay += n).ToString());
				return Results.Text((user.poinzBuild += n).ToString());
			}
			return ApiError(400, "Unknown action.");

		case "/api/get-channels":
			if (f("action") != "get_channels") return ApiError(400, "Unknown action.");
			return Json(new { data = store.channels.Select(c => Channel(store, c)).ToArray() });

		case "/api/get-scenes":
			IEnumerable<StoredScene> list;
			string key;
			if (has("get_all_scenes")) {
				key = "get_all_scenes";
				list = store.scenes.OrderByDescending(s => s.timestamp);
			} else if (has("get_all_featured_scenes")) {
				key = "get_all_featured_scenes";
				list = store.scenes.Where(s => s.isCommunityHighlight).OrderByDescending(s => s.timestamp);
			} else if (has("get_most_popular_scenes")) {
				key = "get_most_popular_scenes";
				list = store.scenes.OrderByDescending(s => s.likes).ThenByDescending(s => s.plays);
			} else {
				return ApiError(400, "Unknown action.");
			}
			int version, offset, count;
			if (int.TryParse(f("build_version"), out version)) list = list.Where(s => Store.Version(s) <= version);
			int.TryParse(f("scenes_offset"), out offset);
			if (!int.TryParse(f(key), out count)) count = 10;
			StoredScene[] all = list.ToArray();
			return Json(new { scenes = all.Skip(offset).Take(count).Select(s => RemoteScene(store, s)).ToArray(), scenesCount = all.Length });

		case "/api/search-user":
			string keyword = f("keyword").Trim();
			if (keyword == "") return Json(new { results = new string[0] });
			return Json(new { results = store.users.Where(u => u.username.Contains(keyword, StringComparison.OrdinalIgnoreCase) || (u.email ?? "").Contains(keyword, StringComparison.OrdinalIgnoreCase)).Select(u => u.username).ToArray() });

		case "/api/like-scene":
			scene = store.Scene(f("scene_id"));
			if (scene == null) return ApiError(404, "Unknown scene.", true);
			if (!has("get_likes")) scene.likes++;
			return Results.Text(scene.likes.ToString());

		case "/api/get-comments":
			int.TryParse(f("post_id"), out n);
			return Json(new { comments = store.comments.Where(c => c.postId == n).Select(c => new { comment = c.comment, author = c.author, date = c.date }).ToArray() });

		case "/api/insert-comment":
			scene = store.Scene(f("scene_post_id"));
			if (scene == null) return ApiError(404, "Unknown scene.");
			if (f("comment").Trim() == "") return ApiError(400, "The comment is empty.");
			int.TryParse(f("comment_author"), out n);
			user = store.users.FirstOrDefault(u => u.id == n && n > 0);
			StoredComment comment = new StoredComment { postId = scene.scenePostId, comment = f("comment").Trim(), author = user != null ? user.username : "Guest", date = DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm") };
			store.comments.Add(comment);
			return Json(new { comment = comment.comment, author = comment.author, date = comment.date });

		case "/api/get-game-elements":
			StoredElement element = store.gameElements.FirstOrDefault(e => e.slug == f("game_element_slug"));
			if (element == null) return ApiError(404, "Unknown game element.", true);
			return Json(element);

		case "/api/get-news":
			if (store.news.Count == 0) return ApiError(404, "No news.", true);
			return Json(store.news[store.news.Count - 1]);

		case "/api/invite-a-friend":
			user = store.UserByToken(f("long_term_token"));
			if (user == null) return ApiError(401, "Unknown token. Please log in again.", true);
			scene = store.Scene(f("scene_post_id"));
			if (scene == null) return ApiError(404, "Unknown scene.", true);
			StoredUser friend = store.UserByEmail(f("email")) ?? store.UserByName(f("email"));
			if (friend == null && !f("email").Contains("@")) return ApiError(400, "Please enter an e-mail address or a user name.", true);
			StoredChallenge challenge = new StoredChallenge {
				challengeId = store.challenges.Count + 1, authorId = user.id, authorName = user.username, sceneId = scene.scenePostId,
				invited = friend != null ? friend.username : f("email"), message = f("message")
			};
			store.challenges.Add(challenge);
			return Challenge(store, challenge);

		case "/api/challenges":
			user = store.UserByToken(f("long_term_token"));
			if (user == null) return ApiError(401, "Unknown token. Please log in again.", true);
			int.TryParse(f("challenge_id"), out n);
			StoredChallenge found = store.challenges.FirstOrDefault(c => c.challengeId == n);
			if (found == null) return ApiError(404, "Unknown challenge.", true);
			if (f("challenges") == "get_challenge_by_id") return Challenge(store, found);
			if (f("challenge_action") == "decline") {
				if (found.invited != user.username && !string.Equals(found.invited, user.email, StringComparison.OrdinalIgnoreCase)) return ApiError(403, "This challenge is not yours.", true);
				found.declined = true;
				return Results.Text("Challenge " + found.challengeId + " declined.");
			}
			return ApiError(400, "Unknown action.", true);

		case "/api":
			if (f("token") != store.apiToken) return ApiError(401, "Invalid API token.");
			if (f("action") == "register_play_session") {
				scene = store.Scene(f("game_id"));
				if (scene == null) return ApiError(404, "Unknown game.");
				scene.plays++;
				store.playSessions.Add(scene.scenePostId + ":" + f("duration"));
				return Results.Text(scene.plays.ToString());
			}
			if (f("action") == "update_build_session") {
				if (f("savegame_id") == "" || !int.TryParse(f("build_time"), out n)) return ApiError(400, "Missing savegame_id or build_time.");
				int total;
				store.buildTimes.TryGetValue(f("savegame_id"), out total);
				store.buildTimes[f("savegame_id")] = total + n;
				return Results.Text((total + n).ToString());
			}
			return ApiError(400, "Unknown action.");

		case "/api/upload-screenshot":
			IFormFile file = form == null ? null : form.Files.GetFile("scene_screenshot");
			if (f("action") != "upload_screenshot" || file == null || file.Length == 0) return ApiError(400, "No screenshot.", true);
			using (MemoryStream ms = new MemoryStream()) {
				file.CopyTo(ms);
				store.screenshots.Add(ms.ToArray());
			}
			return Results.Text(store.screenshots.Count.ToString());

		case "/player-api/get-game":
			scene = store.Scene(f("game_id"));
			if (scene == null) return ApiError(404, "Unknown game.");
			return Results.Text(JsonSerializer.Serialize(scene.scene, Plain), "application/json");

		case "/api/login":
			user = store.UserByEmail(f("email")) ?? store.UserByName(f("email"));
			if (user == null || user.password != f("password")) return ApiError(401, "Wrong e-mail or password.");
			return Results.Text("Logged in as " + user.username + ".");
		}
		return ApiError(404, "Unknown endpoint: " + raw, true);
	}

	static IResult Json(object value) {
		return Results.Json(value, Plain);
	}

	// Account replies (parsed as UserData first) mark errors with type "TalnovoError".
	static IResult AccountError(int status, string message) {
		return Json(new { type = "TalnovoError", status = status, message = message });
	}

	// TalnovoWebRequest marks errors with type "error"; where the caller only checks www.error, the HTTP status carries it too.
	static IResult ApiError(int status, string message, bool httpStatus = false) {
		return Results.Json(new { type = "error", status = status, message = message }, Plain, null, httpStatus ? status : 200);
	}

	static IResult UserData(StoredUser u) {
		return Json(new { type = "UserData", username = u.username, id = u.id, longTermToken = u.longTermToken, coins = u.coins, poinzBuild = u.poinzBuild, poinzPlay = u.poinzPlay, itemCollection = u.itemCollection });
	}

	static IResult Challenge(Store store, StoredChallenge c) {
		return Json(new { challengeId = c.challengeId, authorId = c.authorId, authorName = c.authorName, associatedScene = RemoteScene(store, store.Scene(c.sceneId.ToString())) });
	}

	static int Score(StoredUser u, string postId) {
		int s;
		if (!string.IsNullOrEmpty(postId)) return u.scores.TryGetValue(postId, out s) ? s : 0;
		return u.scores.Count == 0 ? 0 : u.scores.Values.Max();
	}

	static int[] Highscores(Store store, int postId) {
		return store.users.Select(u => Score(u, postId.ToString())).Where(s => s > 0).OrderByDescending(s => s).ToArray();
	}

	static object RemoteScene(Store store, StoredScene s) {
		if (s == null) return null;
		return new {
			sceneString = JsonSerializer.Serialize(s.scene, Plain), screenshotUrl = s.screenshotUrl, title = s.title, description = s.description,
			creator = s.creator, scenePostId = s.scenePostId, creatorId = s.creatorId, isCommunityHighlight = s.isCommunityHighlight,
			announcement = s.announcement, likes = s.likes, plays = s.plays, timestamp = s.timestamp, basePack = s.basePack,
			permalink = s.permalink, highscore = Highscores(store, s.scenePostId).FirstOrDefault()
		};
	}

	static object Channel(Store store, StoredChannel c) {
		Func<int[], object[]> scenes = ids => ids.Select(id => store.Scene(id.ToString())).Where(s => s != null).Select(s => RemoteScene(store, s)).ToArray();
		return new {
			coverImageUrl = c.coverImageUrl, logoUrl = c.logoUrl, title = c.title, featuredGames = scenes(c.featuredGames),
			description = c.description, shortDescription = c.shortDescription, remotePacks = c.remotePacks, packGames = scenes(c.packGames),
			remoteContests = c.remoteContests.Select(k => {
				StoredScene g = store.Scene(k.game.ToString());
				return new {
					id = k.id, game = RemoteScene(store, g), title = k.title, coverImageUrl = k.coverImageUrl, description = k.description,
					timestamp = k.timestamp, action = k.action, plays = g != null ? g.plays : 0, likes = g != null ? g.likes : 0, highscores = Highscores(store, k.game)
				};
			}).ToArray(),
			aboutText = c.aboutText, aboutLinks = c.aboutLinks, brandColor = c.brandColor
		};
	}
}
