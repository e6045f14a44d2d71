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
    /// ChannelGames, ChannelPacks and AboutContentPanel poll this every frame and read
    /// channelMetaData only once it is true, so set it after channelMetaData is filled.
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
    }
}

/// <summary>
/// Filled from JSON by JsonUtility in ChannelList, so field names must match the response keys
/// exactly.
/// </summary>
[System.Serializable]
public class ChannelMetaData
{
    public string coverImageUrl;
    public string logoUrl;
    public string title;
    public RemoteScene[] featuredGames;
    public string description;
    public string shortDescription;
    /// <summary>
    /// remotePacks feed ChannelPacks, packGames feed ChannelGames and aboutText with aboutLinks
    /// feed AboutContentPanel.
    /// </summary>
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
