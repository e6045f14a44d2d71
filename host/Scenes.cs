// The engine's part of opening a scene: builds the objects that start-up finds by name or tag,
// with the project's own components on them, and the inspector references they dereference.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;

public static class Scenes
{
	// The packs the game offers on "_Gamepack" (a few real X_* assets each; the style and blueprint are loaded with the assets).
	public static List<Pack> packs = new List<Pack>
	{
		NewPack("farm", "Farm", new[] { "X_AppleTree", "X_Barrel_01", "X_Bird", "X_Style_Spring", "X_Blueprint_FroggyFarm" }),
		NewPack("space", "Space", new[] { "X_Alien", "X_AirBalloon", "X_Rocket", "X_Shooting_Turret", "X_Portal_1", "X_Ant", "X_Ghost", "X_Crab", "X_Style_Scifi", "X_Blueprint_AlienInvasion" }),
	};

	static readonly Dictionary<Type, Component> roots = new Dictionary<Type, Component>();
	const int MaxDepth = 6;

	public static void Register()
	{
		Engine.RegisterScene("Talnovo", BuildTalnovo);
		Engine.RegisterScene("TalnovoCreator", BuildTalnovo);
		Engine.RegisterScene("CleanupScene", () => { });
		Engine.BlankAsset = Prefab;
		Resources.assetTypes["Ghost"] = typeof(Material);
		Resources.assetTypes["Pointer"] = typeof(Texture2D);
	}

	// A placeholder X_* prefab's Inspector values: slug and asset name from the prefab name (x_bird / X_Bird),
	// lists and arrays empty rather than null, as serialization leaves them.
	static void Prefab(GameObject asset)
	{
		// An asset prefab's body: rigidbody, collider, the animation, anatomy, powers and audio children, its references, a mesh on each part.
		if (asset.GetComponent<X_Asset>())
		{
			Add<Rigidbody>(asset);
			// The body's box stands on the asset's pivot, at its feet.
			Add<BoxCollider>(asset).center = new Vector3(0, 0.5f, 0);
			if (asset.GetComponent<X_VehicleAsset>())
				Add<RCC_CarControllerV3>(asset);
			foreach (Type part in new[] { typeof(X_Asset_Animation), typeof(X_Asset_Anatomy), typeof(X_Asset_Powers), typeof(X_Asset_Audio) })
			{
				GameObject child = new GameObject(part.Name, part);
				child.transform.SetParent(asset.transform, false);
				Fill(child.GetComponent(part), MaxDepth - 2);
			}
			// A character's projectile is a prefab of its own that the pool clones, not a part of the body.
			X_CharacterAsset character = asset.GetComponent<X_CharacterAsset>();
			if (character)
			{
				character.projectile = (Projectile)Make(typeof(Projectile), asset.transform, "projectilePrefab", MaxDepth - 2);
				character.projectile.speed = 1;
				Add<SphereCollider>(character.projectile.gameObject).isTrigger = true;
			}
			// The first-person model is an alternate model, off until SwitchModel turns it on.
			asset.GetComponentInChildren<X_Asset_Animation>().modelFirstperson.gameObject.SetActive(false);
			foreach (X_Item item in asset.GetComponents<X_Item>())
				Fill(item, MaxDepth - 2);
			// A muzzle on the anatomy, where the Shoot and Slingshot controls fire from.
			X_Asset_Anatomy anatomy = asset.GetComponentInChildren<X_Asset_Anatomy>();
			anatomy.muzzles = new[] { Child<Transform>(anatomy, "Muzzle", false) };
			foreach (Transform part in asset.GetComponentsInChildren<Transform>(true))
				Add<MeshRenderer>(part.gameObject);
			Engine.MakeAsset(asset);
		}
		// A power prefab's references. A controls interface is a canvas carrying the ControlsInterface* class its scheme
		// is named after (X_Controls_Joystick_Birdview: ControlsInterfaceBirdview), a mobile and a desktop layout and a 200 wide stick range.
		else if (asset.GetComponent<X_Power>())
		{
			X_Controls controls = asset.GetComponent<X_Controls>();
			Type face = controls ? typeof(Game).Assembly.GetType("ControlsInterface" + controls.GetType().Name.Substring(controls.GetType().Name.LastIndexOf('_') + 1)) : null;
			if (face != null)
				controls.controlsInterfacePrefab = (ControlsInterface)Make(face, controls, "controlsInterfacePrefab", MaxDepth - 2);
			Fill(asset.GetComponent<X_Power>(), MaxDepth - 2);
			// The Shoot controls' one shot slot: a lightning shot with a one second cooldown.
			if (asset.GetComponent<X_Controls_Shoot>())
				asset.GetComponent<X_Controls_Shoot>().shotsPipeline.Add(new ShotInPipeline { shotPrefab = (Shot)Make(typeof(LightningShot), controls, "shotPrefab", MaxDepth - 2), cooldown = 1 });
			if (controls)
			{
				GameObject canvas = controls.controlsInterfacePrefab.gameObject;
				Add<Canvas>(canvas);
				foreach (Type layout in new[] { typeof(ControlsInterfaceMobile), typeof(ControlsInterfaceDesktop) })
					new GameObject(layout.Name, layout).transform.SetParent(canvas.transform, false);
				if (canvas.GetComponent<ControlsInterfaceJoystick>())
					canvas.GetComponent<ControlsInterfaceJoystick>().joystickRange.sizeDelta = new Vector2(200, 200);
				if (canvas.GetComponent<ControlsInterfaceCar>())
					Add<RCC_MobileButtons>(canvas);
				Engine.MakeAsset(canvas);
			}
			Engine.MakeAsset(asset);
		}
		// A Resources prefab (SelectionCirclePrefab, HeightLinePrefab, ...) carries its class and a mesh on each part.
		Type helper = typeof(Game).Assembly.GetType(asset.name.Replace("Prefab", ""));
		if (asset.name.EndsWith("Prefab") && helper != null && typeof(Component).IsAssignableFrom(helper))
		{
			Fill(asset.AddComponent(helper), MaxDepth - 2);
			// The equipment circle shows itself in an image.
			if (helper == typeof(EquipmentCircle))
				Add<UnityEngine.UI.Image>(asset);
			foreach (Transform part in asset.GetComponentsInChildren<Transform>(true))
				Add<MeshRenderer>(part.gameObject);
			Engine.MakeAsset(asset);
		}
		foreach (X_Item item in asset.GetComponents<X_Item>())
		{
			item.slug = asset.name.ToLower();
			item.assetName = asset.name;
			for (Type type = item.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
					if (field.GetValue(item) == null && (field.FieldType.IsArray || field.FieldType == typeof(string) || (field.FieldType.IsGenericType && field.FieldType.GetGenericTypeDefinition() == typeof(List<>))))
						field.SetValue(item, field.FieldType.IsArray ? Array.CreateInstance(field.FieldType.GetElementType(), 0) : field.FieldType == typeof(string) ? "" : Activator.CreateInstance(field.FieldType));
		}
		// A blueprint's ambassador is the character asset of the pack it comes with (farm: x_bird, space: x_alien).
		foreach (Pack pack in packs)
			if (asset.GetComponent<X_Blueprint>() && pack.blueprintAssetSlug == asset.name.ToLower())
				asset.GetComponent<X_Blueprint>().ambassadorSlug = Array.Find(pack.assets, a => typeof(X_CharacterAsset).IsAssignableFrom(typeof(Game).Assembly.GetType(a.assetName))).slug;
	}

	static Pack NewPack(string slug, string title, string[] assetNames)
	{
		Pack pack = new Pack();
		pack.slug = slug;
		pack.title = title;
		pack.assets = Array.ConvertAll(assetNames, name => { PackItem item = new PackItem(); item.slug = name.ToLower(); item.assetName = name; item.title = name.Substring(2); return item; });
		pack.styleAssetSlug = assetNames[assetNames.Length - 2].ToLower();
		pack.blueprintAssetSlug = assetNames[assetNames.Length - 1].ToLower();
		return pack;
	}

	static void BuildTalnovo()
	{
		roots.Clear();
		Root<CurrentUser>("CurrentUser");
		Root<AssetBundlesLoader>("AssetBundles");
		Root<SceneHandler>("SceneHandler");
		Root<PersistentSceneData>("PersistentSceneData");
		Root<GoogleAnalyticsV4>("GAv4");
		Root<EventSystem>("EventSystem");
		Camera camera = Root<Camera>("Main Camera");
		camera.gameObject.tag = "MainCamera";
		roots[typeof(MainCamera)] = camera.gameObject.AddComponent<MainCamera>();
		new GameObject("Target");

		Root<User>("_Gamepack").packs = packs.ToArray();

		GameObject game = new GameObject("_Game");
		Game g = Add<Game>(game);
		roots[typeof(Game)] = g;
		foreach (Type type in new[] { typeof(SaveGameController), typeof(SceneController), typeof(MainMenuSceneLoader), typeof(PackSceneLoader),
			typeof(GameSceneLoader), typeof(SavegameSceneLoader), typeof(TalnovoCoroutineSyncer), typeof(TalnovoUnitySocial), typeof(Users),
			typeof(SwitchMouseTouch), typeof(SessionController), typeof(AutoLogin) })
			roots[type] = game.AddComponent(type);
		g.master = new AudioMixer();

		TalnovoWebView webView = Root<TalnovoWebView>("Webview");
		webView.gameObject.tag = "Webview";
		roots[typeof(UniWebView)] = Add<UniWebView>(webView.gameObject);
		// The Inspector's live page: the web app on the game's server.
		((UniWebView)roots[typeof(UniWebView)]).url = "https://backend.example";
		webView.gameObject.AddComponent<OneSignalManager>();
		game.AddComponent<Settings>();

		Root<Scene>("Scene");
		Root<Canvas>("Canvas");
		roots[typeof(Gui)] = roots[typeof(Canvas)].gameObject.AddComponent<Gui>();
		Root<Controls>("Controls");
		// The assets object's audio source plays the sound of an asset snapping onto its ghost.
		Root<X_Assets>("Assets").gameObject.AddComponent<AudioSource>();
		Root<SoundManager>("SoundManager");

		((Gui)roots[typeof(Gui)]).guiState = GuiState.mainMenu;
		// Gui's own panels and overlays are one object each, wherever else the scene refers to them.
		foreach (FieldInfo field in typeof(Gui).GetFields())
			if (field.GetValue(roots[typeof(Gui)]) == null && field.FieldType.Assembly == typeof(Gui).Assembly && typeof(Component).IsAssignableFrom(field.FieldType) && !roots.ContainsKey(field.FieldType))
			{
				GameObject panel = new GameObject(field.Name, typeof(RectTransform));
				panel.transform.SetParent(roots[typeof(Gui)].transform, false);
				roots[field.FieldType] = panel.AddComponent(field.FieldType);
			}
		foreach (Component root in new List<Component>(roots.Values))
			Fill(root, 0);

		// What the scene's objects carry beside the fields: the grid's visualisation, layout elements.
		new GameObject("GridVisualization", typeof(MeshRenderer)).transform.SetParent(Find<Grid>(roots[typeof(Controls)]).transform, false);
		// The ground's collider covers it, its top at y 0; the editor's rays look for it and the assets by layer.
		BoxCollider ground = Add<BoxCollider>(((Scene)roots[typeof(Scene)]).ground);
		(ground.gameObject.layer, ground.center, ground.size) = (LayerMask.NameToLayer("Ground"), new Vector3(0, -0.5f, 0), new Vector3(1000, 1, 1000));
		SelectAndDrag selectAndDrag = Find<SelectAndDrag>(roots[typeof(Controls)]);
		(selectAndDrag.groundOnly, selectAndDrag.assetsOnly) = (LayerMask.GetMask("Ground"), LayerMask.GetMask("X_Asset"));
		(selectAndDrag.groundAndAssets, selectAndDrag.assetsAndSlingshot) = (LayerMask.GetMask("Ground", "X_Asset"), LayerMask.GetMask("X_Asset", "Slingshot"));
		GameplayControls keys = Find<GameplayControls>(roots[typeof(Controls)]);
		(keys.button1, keys.button2, keys.buttonUp, keys.buttonDown, keys.buttonLeft, keys.buttonRight) = ("space", "left ctrl", "up", "down", "left", "right");
		Cameras cameras = Find<Cameras>(roots[typeof(Controls)]);
		// Main Camera hangs in the editor camera's tilt container, which looks down at 45 degrees (a guess: the scene's angle is not known).
		cameras.editorCamera.cameraLocalContainer.localRotation = Quaternion.Euler(45, 0, 0);
		camera.transform.SetParent(cameras.editorCamera.cameraLocalContainer, false);
		foreach (MonoBehaviour playerCamera in cameras.GetComponentsInChildren<MonoBehaviour>(true))
			if (playerCamera is TalnovoCamera || playerCamera is RCC_Camera)
				Add<Camera>(playerCamera.gameObject);
		foreach (ResponsiveLayoutElement element in Find<Gui>(roots[typeof(Canvas)]).GetComponentsInChildren<ResponsiveLayoutElement>(true))
			Add<UnityEngine.UI.LayoutElement>(element.gameObject);

		// The main menu: a switch for each panel, tagged as the loader asks for them.
		Gui gui = (Gui)roots[typeof(Gui)];
		// The editor's play, victory and failure panels stand beside the editor panel, which is hidden while they show.
		foreach (Component panel in new Component[] { gui.guiEditor.editorPlay, gui.guiEditor.guiVictory, gui.guiEditor.guiFailure })
			panel.transform.SetParent(gui.transform, false);
		// The tutorial's speech bubble shows its talk in a Text child.
		Child<UnityEngine.UI.Text>(gui.guiEditor.editorButtons.speechBubble, "Text", false);
		GUIScenes scenes = gui.guiScenes;
		MainMenuPanel[] panels = { scenes.home, scenes.packs, scenes.savegames, scenes.community, scenes.profile, scenes.settings };
		string[] tags = { "MainMenuPanelHome", "MainMenuPanelPacks", "MainMenuPanelSavegames", "MainMenuPanelCommunity", "MainMenuPanelProfile", "MainMenuPanelSettings" };
		gui.mainMenuHeader.mainMenuPanelSwitches = new MainMenuPanelSwitch[panels.Length];
		for (int i = 0; i < panels.Length; i++)
		{
			MainMenuPanelSwitch panelSwitch = new GameObject(tags[i], typeof(RectTransform)).AddComponent<MainMenuPanelSwitch>();
			panelSwitch.transform.SetParent(gui.mainMenuHeader.transform, false);
			panelSwitch.gameObject.tag = tags[i];
			panelSwitch.panel = panels[i];
			Fill(panelSwitch, MaxDepth - 1);
			gui.mainMenuHeader.mainMenuPanelSwitches[i] = panelSwitch;
		}
		g.defaultMainMenuPanel = scenes.home;
		// The savegames panel's button template is a LoadSavegameButton prefab.
		scenes.savegames.loadSceneButtonTemplate = (LoadSavegameButton)Make(typeof(LoadSavegameButton), scenes.savegames, "loadSceneButtonTemplate", 1);

		// The title text the localized strings name (id 1).
		LocalizedText title = Child<LocalizedText>(gui, "BuildYourGameText");
		title.id = 1;
		gui.localizedTexts.Add(title);

		// One register menu, which the log-in link opens and the register form and the Facebook log-in close.
		UnityEngine.Object.Destroy(gui.login.registerMenu.gameObject);
		UnityEngine.Object.Destroy(gui.login.facebookLogin.registerMenu.gameObject);
		gui.login.registerMenu = gui.login.facebookLogin.registerMenu = gui.register.registerMenu;
		// The account forms' input fields, named as the server reads them, and their submit buttons sit in their menus.
		gui.login.postFormInputFields = FormFields(gui.login, gui.login.loginMenu, "email", "password");
		gui.register.postFormInputFields = FormFields(gui.register, gui.register.registerMenu, "username", "email", "password", "password_repeat");
		gui.register.passwordField = gui.register.postFormInputFields[2];
		gui.register.repeatPasswordField = gui.register.postFormInputFields[3];

		// Browse: item templates of the types the sections cast to, the play leaderboard's type, the brand
		// channel's sections (nav menu: games, about, build), the game panel's comments and like button.
		scenes.home.newestGames.channelContentItemTemplate = Template<GameContentItem>(scenes.home.newestGames);
		scenes.home.channelList.channelContentItemTemplate = Template<FrontpageLoadChannel>(scenes.home.channelList);
		scenes.playLeaderboard.leaderboardType = Leaderboard.LeaderboardType.Play;
		scenes.community.featuredGamesHolder = Child<RectTransform>(scenes.community, "featuredGamesHolder", false);
		scenes.community.newestGameHolders = Child<RectTransform>(scenes.community, "newestGameHolders", false);
		scenes.community.mostPopularGamesHolder = Child<RectTransform>(scenes.community, "mostPopularGamesHolder", false);
		BrandChannel channel = gui.brandChannel;
		ChannelGames games = Child<ChannelGames>(channel, "Games");
		ChannelPacks build = Child<ChannelPacks>(channel, "Build");
		ContentPanel[] sections = { games, Child<AboutContentPanel>(channel, "About"), build };
		channel.navMenu.navMenuButtons = Array.ConvertAll(sections, section =>
		{
			NavMenuButton button = Child<NavMenuButton>(channel.navMenu, section.name + "Button", false);
			button.navMenu = channel.navMenu;
			button.contentPanel = section;
			Fill(button, 1);
			return button;
		});
		channel.navMenu.startingContentPanel = games;
		channel.buildYourOwnButton.targetPanel = build;
		games.newestGames.channelContentItemTemplate = Template<GameContentItem>(games.newestGames);
		build.allPacks.channelContentItemTemplate = Template<PackChannelContentItem>(build.allPacks);
		Comments comments = Child<Comments>(scenes.singleGamePanel, "Comments");
		comments.commentForm.commentField.inputFieldName = "comment";
		comments.commentForm.postFormInputFields = new[] { comments.commentForm.commentField };
		Child<LikeButton>(scenes.singleGamePanel, "LikeButton");

		// Play: the player note prefab carries its class.
		gui.interactives.playerNotes.playerNotePrefab = ((PlayerNote)Make(typeof(PlayerNote), gui.interactives.playerNotes, "playerNotePrefab", 1)).gameObject;
		// The action note prefabs carry their classes; the dismount helper's button is an image.
		gui.interactives.actionNotes.actionNotePrefab = ((ActionNote)Make(typeof(ActionNote), gui.interactives.actionNotes, "actionNotePrefab", 1)).gameObject;
		gui.interactives.actionNotes.actionNoteHelper_DismountPrefab = ((ActionNoteHelper_Dismount)Make(typeof(ActionNoteHelper_Dismount), gui.interactives.actionNotes, "actionNoteHelper_DismountPrefab", 1)).gameObject;
		gui.interactives.actionNotes.actionNoteHelper_DismountPrefab.AddComponent<UnityEngine.UI.Image>();
		// The Shoot controls' cooldown display prefab carries its class.
		gui.guiPlay.guiIngame.guiCooldownPrefab = ((GuiCooldown)Make(typeof(GuiCooldown), gui.guiPlay.guiIngame, "guiCooldownPrefab", 1)).gameObject;
		NewsPopupCancelButton newsCancel = Child<NewsPopupCancelButton>(gui.newsPopup, "CancelButton", false);
		newsCancel.newsPopup = gui.newsPopup;
		Fill(newsCancel, 1);
		// The invite panel's select buttons start editing their own fields.
		InviteAFriend invite = scenes.inviteAFriend;
		invite.friendEmailFieldSelectButton.inputField = invite.friendEmailField.inputField;
		invite.friendMessageFieldSelectButton.inputField = invite.friendMessageField.inputField;
		// The overlays, the brand channel and the news popup start hidden: the code shows each when it is needed.
		foreach (Panel overlay in new Panel[] { gui.alertOverlay, gui.rewardsOverlay, gui.communityOverlay, gui.infoOverlay, gui.collectionOverlay, gui.loadingOverlay, gui.brandChannel, gui.newsPopup })
			overlay.gameObject.SetActive(false);

		// The editor's camera rig: Main Camera sits under the editor camera at its standard zoom; the touch controllers move both.
		camera.transform.localPosition = new Vector3(0, 0, -10);
		TalnovoTouchController touch = Find<TalnovoTouchController>(roots[typeof(Controls)]);
		touch.cameraTouchController.cameraWorldContainer = touch.assetTouchController.cameraWorldContainer = cameras.editorCamera.transform;
		touch.cameraTouchController.mainCamera = touch.assetTouchController.mainCamera = camera.transform;
		touch.cameraTouchController.mainEditorCamera = cameras.editorCamera.cameraLocalContainer;
		// The editor's rotate and scale handles: screen buttons that start their drag when pressed.
		TalnovoGizmos gizmos = gui.guiEditor.editorButtons.gizmos;
		foreach (Gizmo gizmo in new Gizmo[] { Child<RotationGizmo>(gizmos, "RotationGizmo", false), Child<ScaleGizmo>(gizmos, "ScaleGizmo", false) })
		{
			Add<UnityEngine.UI.Image>(gizmo.gameObject);
			Add<UnityEngine.UI.Button>(gizmo.gameObject).onClick.AddListener(gizmo.Pressed);
		}
	}

	static T Child<T>(Component owner, string name, bool fill = true) where T : Component
	{
		T component = Add<T>(new GameObject(name, typeof(RectTransform)));
		component.transform.SetParent(owner.transform, false);
		if (fill)
			Fill(component, 1);
		return component;
	}

	static T Template<T>(Component section) where T : Component
	{
		return (T)Make(typeof(T), section, "channelContentItemTemplate", 1);
	}

	static PostFormInputField[] FormFields(PostForm form, Panel menu, params string[] names)
	{
		form.submitButton.transform.SetParent(menu.transform, false);
		return Array.ConvertAll(names, name =>
		{
			PostFormInputField field = new GameObject(name, typeof(RectTransform)).AddComponent<PostFormInputField>();
			field.transform.SetParent(menu.transform, false);
			field.inputFieldName = name;
			Fill(field, MaxDepth - 1);
			return field;
		});
	}

	static T Root<T>(string name) where T : Component
	{
		T component = Add<T>(new GameObject(name));
		roots[typeof(T)] = component;
		return component;
	}

	static T Add<T>(GameObject gameObject) where T : Component
	{
		return gameObject.GetComponent<T>() ?? gameObject.AddComponent<T>();
	}

	static T Find<T>(Component root) where T : Component
	{
		return root.GetComponentInChildren<T>(true);
	}

	// Inspector references: every empty reference field gets an object of its type below its owner,
	// a prefab or template field a blank asset, arrays and lists an empty container (as serialization does).
	static void Fill(Component owner, int depth)
	{
		for (Type type = owner.GetType(); type != null && type.Assembly != typeof(MonoBehaviour).Assembly; type = type.BaseType)
		{
			foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (!field.IsPublic)
					continue;
				object value = field.GetValue(owner);
				Type fieldType = field.FieldType;
				if (fieldType == typeof(string))
				{
					if (value == null) field.SetValue(owner, "");
				}
				else if (fieldType.IsArray)
				{
					Array array = (Array)value ?? Array.CreateInstance(fieldType.GetElementType(), 0);
					for (int i = 0; i < array.Length; i++)
						if (IsNull(array.GetValue(i)))
							array.SetValue(Make(fieldType.GetElementType(), owner, field.Name + i, depth), i);
					field.SetValue(owner, array);
				}
				else if (value == null && fieldType.IsGenericType && fieldType.GetGenericTypeDefinition() == typeof(List<>))
					field.SetValue(owner, Activator.CreateInstance(fieldType));
				else if (value == null && fieldType.IsClass && !fieldType.IsAbstract && (fieldType.IsSerializable || typeof(UnityEngine.Events.UnityEventBase).IsAssignableFrom(fieldType)) && fieldType.GetConstructor(Type.EmptyTypes) != null)
					field.SetValue(owner, Activator.CreateInstance(fieldType));
				else if (IsNull(value) && (typeof(Component).IsAssignableFrom(fieldType) || fieldType == typeof(GameObject)))
				{
					object made = Make(fieldType, owner, field.Name, depth);
					if (made != null) field.SetValue(owner, made);
				}
			}
		}
	}

	static bool IsNull(object value)
	{
		return value == null || (value is UnityEngine.Object o && !o);
	}

	static object Make(Type type, Component owner, string name, int depth)
	{
		if (type == typeof(Renderer)) type = typeof(MeshRenderer);
		if (type == typeof(Collider)) type = typeof(BoxCollider);
		if (type.IsAbstract || type.IsInterface || (!typeof(Component).IsAssignableFrom(type) && type != typeof(GameObject)))
			return null;
		if (roots.TryGetValue(type, out Component existing))
			return existing;
		// A field of an engine type the owner carries is the owner's own (its button, image), a RectTransform only where it means the own rect.
		if (type.Assembly == typeof(Component).Assembly && type != typeof(Transform) && ((owner.GetComponent(type) && type != typeof(RectTransform)) || string.Equals(name, type.Name, StringComparison.OrdinalIgnoreCase) || (name == "rect" && type == typeof(RectTransform))))
			return owner.GetComponent(type) ?? owner.gameObject.AddComponent(type);
		if (depth >= MaxDepth || type.Name.StartsWith("X_"))
			return null;
		GameObject child = new GameObject(name, typeof(RectTransform));
		bool asset = name.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) >= 0 || name.IndexOf("template", StringComparison.OrdinalIgnoreCase) >= 0;
		if (!asset)
			child.transform.SetParent(owner.transform, false);
		if (type == typeof(GameObject))
			return child;
		Component component = type == typeof(Transform) ? child.transform : child.GetComponent(type) ?? child.AddComponent(type);
		Fill(component, depth + 1);
		if (asset)
			Engine.MakeAsset(child);
		return component;
	}
}
