using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ChannelGames : ContentPanel
{
    public ContentItemsSection newestGames;
    private IEnumerator loadPanelRoutine;
    protected bool isLoaded;

    public override void LoadPanel()
    {
        base.LoadPanel();
        // Runs once per panel; a fetch stopped by UnloadPanel before it finished runs again here.
        if (isLoaded == false)
        {
            if (loadPanelRoutine != null) //Stop old fetch, if any
            {
                game.StopCoroutine(loadPanelRoutine);
            }
            loadPanelRoutine = LoadPanelRoutine(); //Reset fetch
            game.StartCoroutine(loadPanelRoutine); //Start fetch
            isLoaded = true;
        }
    }

    public override void UnloadPanel() {
        if (loadPanelRoutine != null) //Stop old fetch, if any
        {
            game.StopCoroutine(loadPanelRoutine);
            isLoaded = false;
        }
    }

    IEnumerator LoadPanelRoutine()
    {
        // packGames is read only after BrandChannel has its metadata, checked once per frame.
        while (game.gui.brandChannel.isLoaded == false)
        {
            yield return null;
        }

        foreach (RemoteScene gameContainer in game.gui.brandChannel.channelMetaData.packGames)
        {
            //Fill assets section
            ChannelContentItem item = newestGames.AddChannelContentItem();
            item.Initialization(game);
            // Kept hidden until its screenshot loads; the load callback in Setup fades it in.
            item.Hide();
            item.Setup(gameContainer.screenshotUrl, newestGames, gameContainer.title, gameContainer.timestamp, gameContainer.likes, gameContainer.plays);
            // The cast requires newestGames' template to be a GameContentItem; any other type
            // throws InvalidCastException.
            GameContentItem gameItem = (GameContentItem)item;
            gameItem.SetRemoteScene(gameContainer);
            gameItem.Setup(gameContainer.screenshotUrl, newestGames, gameContainer.title, gameContainer.timestamp, gameContainer.likes, gameContainer.plays); //Do it twice because dummy needs SetRemoteScene before Setup. Or something.
            gameItem.Initialization(game);
        }
        loadPanelRoutine = null;
    }
}
