/*
 * Keeps state that must survive scene changes on a single static instance, with simple getters and
 * setters for challenge, contest, channel, news, base pack and user data. Initialization registers
 * the first instance, records the active scene's name and marks its object DontDestroyOnLoad.
 * Later instances return early without registering.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PersistentSceneData : MonoBehaviour
{
	/// <summary>
	/// Null until Initialization runs on some instance.
	/// </summary>
	public static PersistentSceneData persistentSceneData;
	private bool newsAlreadyShown;
	private bool isRunningChallenge;
	/// <summary>
	/// -1 until SetCurrentChallengeId is called.
	/// </summary>
	private int currentChallengeId = -1;
	private bool isRunningContest;
	private string basepackSlug = string.Empty;
	public int channelId;
	public ChannelMetaData channelMetaData;
	private bool channelIsActive;
	public float currentHighscore;
	public bool creatorCanvasInitialized;
	public TalnovoUser currentTalnovoUser;
	public string fundraiserUrl = string.Empty;
	public string initialScene = string.Empty;

	public void Initialization()
	{
		// Unity's bool check on the object: true while an instance is registered and not
		// destroyed.
		if (persistentSceneData) return;

		// Recorded only by the first instance to initialize.
		initialScene = SceneManager.GetActiveScene().name;

		persistentSceneData = this;

		DontDestroyOnLoad(this.gameObject);
	}

	public void SetNewsAlreadyShown(bool state = true)
	{
		newsAlreadyShown = state;
	}

	public bool GetNewsAlreadyShown()
	{
		return newsAlreadyShown;
	}

	public void SetIsRunningChallenge(bool state)
	{
		isRunningChallenge = state;
	}

	public static bool IsRunningChallenge()
	{
		// Returns false when no instance is registered, so it can be called before Initialization.
		if (persistentSceneData == null)
		{
			return false;
		}

		return persistentSceneData.isRunningChallenge;
	}

	public void SetCurrentChallengeId(int id)
	{
		currentChallengeId = id;
	}

	public int GetCurrentChallengeId()
	{
		return currentChallengeId;
	}

	public void SetIsRunningContest(bool state)
	{
		isRunningContest = state;
	}

	public bool IsRunningContest()
	{
		return isRunningContest;
	}

	public int GetChannelId()
	{
		return channelId;
	}

	public void SetChannelId(int id)
	{
		// Clears the old metadata, so GetChannelMetaData returns null until SetChannelMetaData
		// runs for the new channel.
		channelMetaData = null;

		channelId = id;
	}

	public ChannelMetaData GetChannelMetaData()
	{
		return channelMetaData;
	}

	public void SetChannelMetaData(ChannelMetaData metaData)
	{
		channelMetaData = metaData;
	}

	public void SetChannelActive(bool state)
	{
		channelIsActive = state;
	}

	public bool ChannelIsActive()
	{
		return channelIsActive;
	}

	public static string GetBasePack()
	{
		// Returns an empty string when no instance is registered.
		if (persistentSceneData == null)
		{
			return string.Empty;
		}

		return persistentSceneData.basepackSlug;
	}

	public void SetBasePack(string basepackSlug)
	{
		this.basepackSlug = basepackSlug;
	}
}
