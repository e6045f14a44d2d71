/*
 * Shows one brand channel and provides its metadata to the panels inside it. Initialization wires
 * the nav menu and back button. LoadChannel fades the channel in, starts the metadata routine and
 * loads the current nav panel at the same time. The routine takes metadata handed over through
 * PersistentSceneData, or fetches the channel list and picks one entry from it. It then sets the
 * title and raises isLoaded, which other panels poll before they read channelMetaData. The
 * serializable classes below mirror the JSON that JsonUtility fills, so field names must match its
 * keys.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class BrandChannel : Panel
{
    private Game game;
    private IEnumerator getChannelMetadataRoutine;

    public RemoteImageObject coverImage;
    public RemoteImageObject logo;
    public Text title;

    public ContentItemsSection featuredGames;
    public ContentItemsSection contests;
    public ContentItemsSection packs;

    public NavMenu navMenu;

    public ChannelMetaData channelMetaData;
    /// <summary>
    /// Set only after channelMetaData and the title are in place; panels wait on it in a loop.
    /// </summary>
    public bool isLoaded;

    public BuildYourOwnButton buildYourOwnButton;
    public ChannelBackButton backButton;
    public HorizontalLayoutGroup topBarInnerLayoutGroup;
    public Text topBarTitle;

    public Image[] brandColorItems;
    public void Initialization(Game game)
    {
        this.game = game;
        navMenu.Initialization(game);
        backButton.Initialization(game);
    }

    /// <summary>
    /// Opens the channel: loads the starting section and takes the metadata the channel list handed
    /// over, or fetches the channel list and takes the entry at the channel id.
    /// </summary>
    public void LoadChannel()
    {
        FadeIn(1f);
        getChannelMetadataRoutine = GetChannelMetadataRoutine();
        game.StartCoroutine(getChannelMetadataRoutine);
        // The starting panel loads at once instead of after the fetch; its own routine waits for
        // isLoaded.
        navMenu.GetCurrentContentpanel().LoadPanel();
    }

    IEnumerator GetChannelMetadataRoutine()
    {
        // Metadata stored by an earlier call or by the channel list skips the request entirely.
        channelMetaData = PersistentSceneData.persistentSceneData.GetChannelMetaData();
        if (channelMetaData == null)
        {
            TalnovoWebRequest postWebRequest = new TalnovoWebRequest(game, new PostWebRequestFormField[] { new PostWebRequestFormField("action", "get_channels") }, Core.CreateTalnovoUrl(game, "get-channels", Core.TalnovoUrlTarget.API));
            ReturnDataCoroutine returnDataRoutine = new ReturnDataCoroutine(game, postWebRequest.PostRequestRoutine());
            yield return returnDataRoutine.coroutine;
            // A result that is not a string ends the routine with isLoaded still false, so panels
            // waiting on it keep waiting.
            if (!(returnDataRoutine.result is string)) yield break;
            // The channel id is used as a position in the data array, so id 2 picks the third
            // entry; an id outside the array throws and ends the routine before isLoaded is set.
            channelMetaData = JsonUtility.FromJson<ChannelMetaDataWrapper>((string)returnDataRoutine.result).data[PersistentSceneData.persistentSceneData.GetChannelId()];
            // Stored so that later loads of this channel take the cached path above.
            PersistentSceneData.persistentSceneData.SetChannelMetaData(channelMetaData);
        }
        title.text = channelMetaData.title;
        isLoaded = true;
    }
}

[System.Serializable]
public class ChannelMetaData
{
    public string coverImageUrl;
    public string logoUrl;
    public string title;
    public RemoteScene[] featuredGames;
    public string description;
    public string shortDescription;
    public RemotePack[] remotePacks;
    public RemoteScene[] packGames;
    public RemoteContest[] remoteContests;
    public string aboutText;
    public LinkContainer[] aboutLinks;

    public string brandColor;
}

[Serializable]
public class RemotePack
{
    public string slug;
    public string title;
    public string coverImageUrl;
    public long timestamp;
}

[Serializable]
public class RemoteContest
{
    public int id;
    public RemoteScene game;
    public string title;
    public string coverImageUrl;
    public string description;
    public long timestamp;
    /// <summary>
    /// Field initializer default of each new contest object.
    /// </summary>
    public string action = "start_contest";
    public int plays;
    public int likes;
    public int[] highscores;
}

[Serializable]
public class LinkContainer
{
    public string text;
    public string url;
}
