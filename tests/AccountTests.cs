using System;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class AccountTests
{
	/// <summary>
	/// Same steps as Harness.Start, but the token pref is written after Reset and before LoadScene.
	/// That way it is already stored while the scene's first 30 frames run its auto-login.
	/// </summary>
	static Game Launch(bool online, string longTermToken)
	{
		Harness.Reset(online);
		PlayerPrefs.SetString("LongTermToken", longTermToken);
		Scenes.Register();
		SceneManager.LoadScene("Talnovo");
		Engine.Frames(30);
		return Game.game;
	}

	/// <summary>
	/// Fills fields by position, so values must follow the form's field order, e.g. name, email,
	/// password, repeat for Register. Fields past values.Length keep their text. The 5 frames after
	/// the click let the request answer.
	/// </summary>
	static void Submit(PostForm form, params string[] values)
	{
		for (int i = 0; i < values.Length; i++)
			form.postFormInputFields[i].inputField.text = values[i];
		form.submitButton.onClick.Invoke();
		Engine.Frames(5);
	}

	/// <summary>
	/// Gives a bare UI object with a RectTransform, used to wire the legacy login form by hand.
	/// </summary>
	static T Make<T>(string name) where T : Component
	{
		return new GameObject(name, typeof(RectTransform)).AddComponent<T>();
	}

	[Fact]
	public void AutoLoginWithoutTokenGreetsALocalUser()
	{
		Game game = Harness.Start();
		UserData local = game.GetCurrentLocalUser();
		Assert.Equal("local", local.type);
		// With no token, the local user is named after the device identifier and carries id -1.
		Assert.Equal(SystemInfo.deviceUniqueIdentifier, local.username);
		Assert.Equal(-1, local.id);
		Assert.Equal("Hi " + local.username + "!", game.gui.guiScenes.welcomeMessage.text);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void AutoLoginWithStoredTokenLogsInOnlineAndFallsBackToLocalOffline()
	{
		Game game = Launch(true, "alice-long-term-token");
		Assert.Equal("alice", game.GetCurrentUser().username);
		Assert.Equal("Hi alice!", game.gui.guiScenes.welcomeMessage.text);
		Assert.Empty(Engine.Exceptions);

		// Same token, but offline: auto-login cannot reach a server and the game must keep a local
		// user.
		game = Launch(false, "alice-long-term-token");
		Assert.False(game.IsUserLoggedIn());
		Assert.Equal("local", game.GetCurrentLocalUser().type);
	}

	[Fact]
	public void LoginButtonLogsInWithEmailAndPassword()
	{
		Game game = Harness.Start();
		Login login = game.gui.login;
		bool called = false;
		login.SetAdditionalLoginCallback(() => called = true);
		game.gui.guiScenes.profile.triggerLoginButton.button.onClick.Invoke();
		// The profile's login button switches the GUI into the user state before the form is
		// submitted.
		Assert.Equal(GuiState.user, game.gui.guiState);
		Submit(login, "alice@mail.example", "alice-pass");
		Assert.Equal("alice", game.GetCurrentUser().username);
		Assert.Equal("alice-long-term-token", PlayerPrefs.GetString("LongTermToken"));
		// Besides the token, the logged-in user is cached as JSON under LocalUserData.
		Assert.Equal("alice", JsonUtility.FromJson<UserData>(PlayerPrefs.GetString("LocalUserData")).username);
		Assert.Equal("Hi alice!", game.gui.guiScenes.welcomeMessage.text);
		Assert.True(called);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void LoginWithWrongPasswordShowsTheServersMessage()
	{
		Game game = Harness.Start();
		Login login = game.gui.login;
		Submit(login, "alice@mail.example", "not-her-pass");
		Assert.Equal("Wrong password.", login.formMessage.message.text);
		Assert.True(login.formMessage.gameObject.activeSelf);
		Assert.False(game.IsUserLoggedIn());
		// A refused login must leave no token behind.
		Assert.False(PlayerPrefs.HasKey("LongTermToken"));
	}

	[Fact]
	public void RegisterCreatesAndLogsInANewUser()
	{
		Game game = Harness.Start();
		game.gui.login.registerLink.onClick.Invoke();
		Panel menu = game.gui.login.registerMenu;
		// Waits for the register menu to fade fully in before typing into it.
		Assert.True(Harness.Until(() => menu.canvasGroup.alpha == 1));
		string name = "u" + Guid.NewGuid().ToString("N").Substring(0, 8);
		Submit(game.gui.register, name, name + "@mail.example", "pw", "pw");
		Assert.False(menu.gameObject.activeSelf);
		Assert.Equal(name, game.GetCurrentUser().username);
		Assert.Equal(game.GetCurrentUser().longTermToken, PlayerPrefs.GetString("LongTermToken"));
		Assert.Equal("Hi " + name + "!", game.gui.guiScenes.welcomeMessage.text);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void RegisterRefusesDifferentPasswordsAndATakenName()
	{
		Game game = Harness.Start();
		Register register = game.gui.register;
		register.postFormInputFields[0].inputField.text = "x";
		register.postFormInputFields[2].inputField.text = "pw";
		register.postFormInputFields[3].inputField.text = "pv";
		// The mismatch between "pw" and "pv" is asserted with no frames run, so it is caught on
		// the click, before any request.
		register.submitButton.onClick.Invoke();
		Assert.Equal("Passwords do not match", register.formMessage.message.text);
		Submit(register, "bob", "other@mail.example", "pw", "pw");
		Assert.Equal("This username is already taken.", register.formMessage.message.text);
		Assert.False(game.IsUserLoggedIn());
	}

	[Fact]
	public void ForgotPasswordOpensTheResetPage()
	{
		Game game = Harness.Start();
		game.gui.login.resetPasswordLink.onClick.Invoke();
		Assert.Equal("https://www.game-builder.example/account/forgot-password/", Application.lastOpenedUrl);
	}

	[Fact]
	public void LegacyLoginFormStoresTheToken()
	{
		Harness.Start();
		GUILoginForm form = Make<GUILoginForm>("GUILoginForm");
		form.email = Make<InputField>("email");
		form.password = Make<InputField>("password");
		form.submitButton = Make<Button>("submit");
		form.messageField = Make<Text>("message");
		// One frame lets the hand-built components start before their fields are filled.
		Engine.Frame();
		form.email.text = "bob@mail.example";
		form.password.text = "bob-pass";
		form.DoLogin(false);
		// Waits up to 60 frames for the form to hide itself. This legacy form stores the token
		// under long_term_token, a different key from LongTermToken.
		Assert.True(Harness.Until(() => !form.gameObject.activeSelf, 60));
		Assert.Equal("bob-long-term-token", PlayerPrefs.GetString("long_term_token"));
		Assert.Equal("Logged in!", form.messageField.text);
	}

	[Fact]
	public void FacebookLoginCancelledStoresNothing()
	{
		Game game = Harness.Start();
		FacebookLogin facebookLogin = game.gui.login.facebookLogin;
		facebookLogin.button.onClick.Invoke();
		// 300 frames give the cancelled Facebook flow time to end, and the button must then be
		// usable again.
		Engine.Frames(300);
		Assert.True(facebookLogin.button.interactable);
		Assert.False(game.IsUserLoggedIn());
		Assert.False(PlayerPrefs.HasKey("LongTermToken"));
		Assert.NotEqual("Sorry, something went wrong!", game.gui.alertOverlay.title.text);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void LogoutClearsPrefsFacebookAndTheUser()
	{
		Game game = Launch(true, "alice-long-term-token");
		// Counted relative to the current value, since earlier tests may already have logged out.
		int logOuts = FB.LogOutCount;
		game.gui.guiScenes.profile.logoutButton.button.onClick.Invoke();
		Assert.Equal(logOuts + 1, FB.LogOutCount);
		Assert.False(PlayerPrefs.HasKey("LongTermToken"));
		Assert.Null(game.GetCurrentUser());
		Assert.False(game.gui.guiScenes.welcomeMessage.gameObject.activeSelf);
	}

	[Fact]
	public void TalnovoWebRequestAnswersTextOrTheServersError()
	{
		Game game = Harness.Start();
		string url = Core.CreateTalnovoUrl(game, "update-user", Core.TalnovoUrlTarget.API);
		// Both requests run as coroutines at the same time. A success leaves the answer text as
		// the result, while a refusal leaves a TalnovoError carrying the server's message.
		ReturnDataCoroutine accepted = new ReturnDataCoroutine(game, new TalnovoWebRequest(game, new[] { new PostWebRequestFormField("long_term_token", "bob-long-term-token"),
			new PostWebRequestFormField("action", "add_coins"), new PostWebRequestFormField("amount", "1") }, url).PostRequestRoutine());
		ReturnDataCoroutine refused = new ReturnDataCoroutine(game, new TalnovoWebRequest(game, new[] { new PostWebRequestFormField("long_term_token", "no-such-token"),
			new PostWebRequestFormField("action", "add_coins"), new PostWebRequestFormField("amount", "1") }, url).PostRequestRoutine());
		Engine.Frames(3);
		// The add_coins answer is read as a number, expected to be positive.
		Assert.True(int.Parse((string)accepted.result) > 0);
		Assert.Equal("Unknown token. Please log in again.", ((TalnovoError)refused.result).message);
	}
}
