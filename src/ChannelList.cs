/*
 * Fetches the channel list from the API and adds one item per channel. Each item is cast to
 * FrontpageLoadChannel and given its full metadata and short description. FetchChannels restarts
 * the request, and OnDisable stops it. A missing result, an unparsable result or any exception
 * while items are built hides the whole section.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Contains the list of channels that's fetched from the API.
/// </summary>
public class ChannelList : ContentItemsSection {
    private Game game;
    private IEnumerator fetchChannelsRoutine;

    public Text errorMessage;

    private bool channelsLoaded;

    public void Initialization(Game game) {
        this.game = game;
    }

    public void FetchChannels() {
        channelsLoaded = true;

        // Stopping the old routine does not remove items it already added, so a second completed
        // fetch appends a second set.
        if (fetchChannelsRoutine != null) //Stop old fetch, if any
        {
            game.StopCoroutine(fetchChannelsRoutine);
        }
        fetchChannelsRoutine = FetchChannelsRoutine(); //Reset fetch
        game.StartCoroutine(fetchChannelsRoutine); //Start fetch

    }

    public void OnDisable()
    {
        // The game check covers OnDisable running before Initialization has set the field.
        if (fetchChannelsRoutine != null && game) //Stop old fetch, if any
        {
            game.StopCoroutine(fetchChannelsRoutine);
        }
    }

    IEnumerator FetchChannelsRoutine()
    {
        TalnovoWebRequest postWebRequest = new TalnovoWebRequest(Game.game, new PostWebRequestFormField[] { new PostWebRequestFormField("action", "get_channels") }, Core.CreateTalnovoUrl(Game.game, "get-channels", Core.TalnovoUrlTarget.API));

        ReturnDataCoroutine returnDataRoutine = new ReturnDataCoroutine(Game.game, postWebRequest.PostRequestRoutine());
        // The yield stays outside the try below, because C# does not allow yield return inside a
        // try block that has a catch clause.
        yield return returnDataRoutine.coroutine;

        //Check for downloaded new channel data string
        try
        {
            if (returnDataRoutine.result != null)
            {
                // A result that is not a string makes this cast throw, and the catch hides the
                // section.
                ChannelMetaDataWrapper wrapper = JsonUtility.FromJson<ChannelMetaDataWrapper>((string)returnDataRoutine.result);

                //Act upon new channel data string
                if (wrapper != null)
                {
                    foreach (ChannelMetaData metaDataResult in wrapper.data)
                    {
                        ChannelContentItem item = AddChannelContentItem();
                        item.Initialization(game);
                        item.screenshot.Initialization(game);
                        item.Setup(metaDataResult.coverImageUrl, this, metaDataResult.title, 0, 0, 0);

                        // The cast assumes the section's item template is a FrontpageLoadChannel;
                        // any other type throws, and items added before that point remain while
                        // the section hides.
                        FrontpageLoadChannel frontpageChannelItem = (FrontpageLoadChannel)item;
                        frontpageChannelItem.channelMetaData = metaDataResult;
                        frontpageChannelItem.SetDescription(metaDataResult.shortDescription);
                    }
                }
                else
                {
                    Hide();
                }
            }
            else
            {
                Hide();
            }
        }
        catch
        {
            Hide();
        }
    }
}
