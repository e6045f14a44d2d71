/*
 * Holds the main-menu panels and gives each one the game reference in a fixed order during
 * Initialization, with the landing panel first and the two leaderboards last. Apart from this, it
 * only carries the hasSceneStarted flag, which is hidden from the Inspector.
 */
using UnityEngine;
using UnityEngine.UI;


public class GUIScenes : Panel
{
	Game game;

	public Packs packs;
	public Savegames savegames;
	public Community community;
	public Profile profile;
	public MainMenuSettings settings;

	public Text welcomeMessage;
	
	[HideInInspector]
	public bool hasSceneStarted;
	
	public SingleGamePanel  singleGamePanel;

	public InviteAFriend inviteAFriend;

	public GUILandingPanel home;

	public Leaderboard buildLeaderboard;
	public Leaderboard playLeaderboard;
	
	/* ******************************	INITIALIZATION 	****************************** */
	public void Initialization (Game game)
	{
		this.game = game;
		
		// Every panel field must be assigned, because each is called without a null check.
		this.home.Initialization(game);
		this.packs.Initialization(game);
		this.community.Initialization(game);
		this.savegames.Initialization(game);
		this.profile.Initialization(game);
		this.settings.Initialization(game);
		this.singleGamePanel.Initialization(game);	//called after community is initialized as parameterized event is hooked up to a button of community
		this.inviteAFriend.Initialization(game);
		this.buildLeaderboard.Initialization(game);
		this.playLeaderboard.Initialization(game);
	}
}
