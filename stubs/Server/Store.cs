// Plain stand-in for the game's web server: the in-memory store, seeded from data.json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

public class StoredUser {
	public int id;
	public string username;
	public string email;
	public string password;
	public string longTermToken;
	public string facebookUserId;
	public int coins;
	public int poinzBuild;
	public int poinzPlay;
	public List<string> itemCollection = new List<string>();
	public Dictionary<string, int> scores = new Dictionary<string, int>();
}

public class StoredScene {
	public int scenePostId;
	public string title;
	public string description;
	public string creator;
	public int creatorId;
	public bool isCommunityHighlight;
	public string announcement;
	public int likes;
	public int plays;
	public long timestamp;
	public string basePack;
	public string screenshotUrl;
	public string permalink;
	public JsonElement scene;
}

public class StoredContest {
	public int id;
	public int game;
	public string title;
	public string coverImageUrl;
	public string description;
	public long timestamp;
	public string action;
}

public class StoredPack {
	public string slug;
	public string title;
	public string coverImageUrl;
	public long timestamp;
}

public class StoredLink {
	public string text;
	public string url;
}

public class StoredChannel {
	public string coverImageUrl;
	public string logoUrl;
	public string title;
	public int[] featuredGames = new int[0];
	public string description;
	public string shortDescription;
	public StoredPack[] remotePacks = new StoredPack[0];
	public int[] packGames = new int[0];
	public StoredContest[] remoteContests = new StoredContest[0];
	public string aboutText;
	public StoredLink[] aboutLinks = new StoredLink[0];
	public string brandColor;
}

public class StoredIcon {
	public string thumbnail;
	public string medium;
	public string large;
}

public class StoredElement {
	public int ID;
	public string title;
	public string description;
	public string slug;
	public StoredIcon icon = new StoredIcon();
	public string iconUrl;
}

public class StoredNews {
	public string idSlug;
	public string title;
	public string imageUrl;
	public string text;
}

public class StoredComment {
	public int postId;
	public string comment;
	public string author;
	public string date;
}

public class StoredChallenge {
	public int challengeId;
	public int authorId;
	public string authorName;
	public int sceneId;
	public string invited;
	public string message;
	public bool declined;
}

public class Store {
	public string apiToken;
	public List<StoredUser> users = new List<StoredUser>();
	public List<StoredScene> scenes = new List<StoredScene>();
	public List<StoredChannel> channels = new List<StoredChannel>();
	public List<StoredElement> gameElements = new List<StoredElement>();
	public List<StoredNews> news = new List<StoredNews>();
	public List<StoredComment> comments = new List<StoredComment>();
	public List<StoredChallenge> challenges = new List<StoredChallenge>();
	public List<byte[]> screenshots = new List<byte[]>();
	public List<string> playSessions = new List<string>();
	public Dictionary<string, int> buildTimes = new Dictionary<string, int>();

	public static readonly JsonSerializerOptions Options = new JsonSerializerOptions { IncludeFields = true };

	public static Store Load(string path) {
		return JsonSerializer.Deserialize<Store>(File.ReadAllText(path), Options);
	}

	public StoredUser UserByToken(string token) {
		return string.IsNullOrEmpty(token) ? null : users.FirstOrDefault(u => u.longTermToken == token);
	}

	public StoredUser UserByName(string name) {
		return string.IsNullOrEmpty(name) ? null : users.FirstOrDefault(u => string.Equals(u.username, name, StringComparison.OrdinalIgnoreCase));
	}

	public StoredUser UserByEmail(string email) {
		return string.IsNullOrEmpty(email) ? null : users.FirstOrDefault(u => string.Equals(u.email, email, StringComparison.OrdinalIgnoreCase));
	}

	public StoredScene Scene(string id) {
		int n;
		return int.TryParse(id, out n) ? scenes.FirstOrDefault(s => s.scenePostId == n) : null;
	}

	public StoredUser AddUser(string username, string email, string password) {
		StoredUser user = new StoredUser {
			id = users.Count == 0 ? 1 : users.Max(u => u.id) + 1,
			username = username, email = email, password = password,
			longTermToken = Guid.NewGuid().ToString("N")
		};
		users.Add(user);
		return user;
	}

	// Asset bundle version a scene was saved with; 0 counts as 1, as Core.ConstructSavegameFromJson does.
	public static int Version(StoredScene s) {
		JsonElement v;
		int n = s.scene.ValueKind == JsonValueKind.Object && s.scene.TryGetProperty("assetBundleVersion", out v) ? v.GetInt32() : 0;
		return n == 0 ? 1 : n;
	}
}
