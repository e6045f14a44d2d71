/*
 * Profile menu panel that holds references to login and registration controls, the logged-in and
 * logged-out columns, games, challenges, notifications and coin text.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Profile : MainMenuPanel
{
	public LoginButton triggerLoginButton;
	public TriggerRegistrationButton triggerRegistrationButton;
	public ResponsiveColumn loggedInColumn;
	public ResponsiveColumn loggedOutColumn;
	public LogoutButton logoutButton;
	public MyGames myGames;
	public MyChallenges myChallenges;
	public NotificationBubble notificationBubble;
	public NotificationListItem notificationListItemButtonPrefab;
	public List<NotificationListItem> notificationListItems = new List<NotificationListItem>();
	public List<NotificationListItem> notificationListItemsPool = new List<NotificationListItem>();
	public bool isUpdatingChallenges;
	public bool isUpdatingNotifications;
	public bool isCheckingForProfileUpdates;
	public Text coinz;

	public override void Initialization(Game game)
	{
		// Runs the base initialization first, then initializes only myChallenges; other referenced
		// components aren't initialized here.
		base.Initialization(game);
		myChallenges.Initialization(game);
	}
}
