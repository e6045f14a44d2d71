/*
 * Panel for a channel's packs and the player's local savegames. LoadPanel starts a routine that
 * waits for the brand channel's metadata and adds one pack item per remote pack, once per
 * component lifetime. The routine then rebuilds the savegame buttons from the save game
 * controller. Each button loads its screenshot from disk and is kept sorted newest first in both
 * the list and the sibling order. UnloadPanel stops both routines, so a load that was cut short
 * runs again on the next LoadPanel.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class ChannelPacks : ContentPanel {
    public SavegameContentItem loadSceneButtonTemplate;
    public RectTransform savegamesHolder;

    private List<SavegameContentItem> loadSceneButtons = new List<SavegameContentItem>();

    public ContentItemsSection allPacks;

    private IEnumerator loadPanelRoutine;
    protected bool isLoaded;
    /// <summary>
    /// Unlike isLoaded, this is never reset, so a rerun of the load routine redoes only the
    /// savegames and does not duplicate pack items.
    /// </summary>
    private bool packsAdded;

    public override void LoadPanel() {
        base.LoadPanel();
        // isLoaded resets only when UnloadPanel finds a running routine; because a finished
        // routine nulls loadPanelRoutine, unloading after a complete load leaves isLoaded true and
        // this call does nothing.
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

    public override void UnloadPanel()
    {
        if (loadPanelRoutine != null) //Stop old fetch, if any
        {
            game.StopCoroutine(loadPanelRoutine);
            isLoaded = false;
        }

        StopLoadSavegamesRoutine();
    }

    IEnumerator LoadPanelRoutine()
    {
        while (game.gui.brandChannel.isLoaded == false) {
            yield return null;
        }

        // The condition covers only the foreach; packsAdded is set on every pass.
        if (packsAdded == false)
        foreach (RemotePack remotePack in game.gui.brandChannel.channelMetaData.remotePacks)
        {
            //Fill assets section
            ChannelContentItem item = allPacks.AddChannelContentItem();
            item.Initialization(game);
            // Hidden here and faded in by Setup's screenshot callback once the cover image loads.
            item.Hide();
            item.Setup(remotePack.coverImageUrl, allPacks, remotePack.title, remotePack.timestamp, 0, 0);
            PackChannelContentItem packItem = (PackChannelContentItem)item;
            // The cast assumes the allPacks template produces PackChannelContentItem.
            packItem.SetupCorrespondingPack(remotePack.slug);
        }
        packsAdded = true;

        // Kept in a field so StopLoadSavegamesRoutine can stop it separately from the outer
        // routine.
        loadSavegamesRoutine = LoadSavegamesRoutine();
        // Yielding the started coroutine waits for all savegames before loadPanelRoutine is
        // cleared.
        yield return game.StartCoroutine(loadSavegamesRoutine);
        loadPanelRoutine = null;
    }

    private IEnumerator loadSavegamesRoutine;
    public void StopLoadSavegamesRoutine()
    {
        if (loadSavegamesRoutine != null)
        {
            game.StopCoroutine(loadSavegamesRoutine);
        }
    }

    IEnumerator LoadSavegamesRoutine()
    {
        //Remove old savegame buttons in case of reload of savegames
        foreach (SavegameContentItem button in loadSceneButtons)
        {
            Destroy(button.gameObject);
        }

        loadSceneButtons.Clear();



        List<SaveGame> saveGames = new List<SaveGame>(); //Local array to store received savegames

        //Get savegames
        ReturnDataCoroutine getSavegamesRoutine = new ReturnDataCoroutine(game, game.saveGameController.GetSaveGames());
        yield return getSavegamesRoutine.coroutine;
        saveGames = (List<SaveGame>)getSavegamesRoutine.result; //Store savegames in local array



        foreach (SaveGame saveGame in saveGames)
        {
            // Unity treats a yielded object it does not recognize as a wait of one frame, so
            // buttons are added one per frame.
            yield return AddLoadSceneButton(saveGame);
        }

        // Each add already sorts, and this final sort runs once more after the last button.
        SortSaveGames();
    }

    public SavegameContentItem AddLoadSceneButton(SaveGame saveGame)
    {
        // A screenshot value of shot1 gives saveGamePath/shot1.jpg.
        string path = game.saveGameController.saveGamePath + "/" + saveGame.screenshot + ".jpg";

        // A button for the same savegame id is replaced; its runtime-created texture and sprite
        // are destroyed explicitly because destroying the GameObject does not free them.
        foreach (SavegameContentItem loadSceneButton in loadSceneButtons)
        {
            if (loadSceneButton.savegame.id == saveGame.id)
            {
                if (loadSceneButton.screenshot.image != null && loadSceneButton.screenshot.image.sprite != null && loadSceneButton.screenshot.image.sprite.texture != null)
                {
                    Debug.Log("Destroy texture.");
                    Destroy(loadSceneButton.screenshot.image.sprite.texture);
                }

                if (loadSceneButton.screenshot.image != null && loadSceneButton.screenshot.image.sprite != null)
                {
                    Debug.Log("Destroy sprite.");
                    Destroy(loadSceneButton.screenshot.image.sprite);
                }

                Destroy(loadSceneButton.gameObject);
                // Removing during the foreach works only because the loop breaks right after.
                loadSceneButtons.Remove(loadSceneButton);
                break;
            }
        }

        // Asks Unity to free assets that are no longer referenced, such as a released screenshot.
        Resources.UnloadUnusedAssets();

        SavegameContentItem contentItem = Instantiate(loadSceneButtonTemplate, savegamesHolder);
        contentItem.Initialization(game);
        // The screenshot routine has no yield before its work, so StartCoroutine runs the whole
        // file read immediately, before savegame is assigned.
        contentItem.loadScreenshotRoutine = LoadSavegameScreenshotRoutine(contentItem, path);
        game.StartCoroutine(contentItem.loadScreenshotRoutine);
        contentItem.savegame = saveGame;
        contentItem.transform.localScale = Vector3.one;
        // For a missing screenshot file, File.GetLastWriteTime returns a fixed early time instead
        // of throwing.
        contentItem.date.text = File.GetLastWriteTime(path).ToShortDateString();
        loadSceneButtons.Add(contentItem);
        // Sorting on every add keeps the sibling order right even when a single savegame is added
        // from outside.
        SortSaveGames();

        return contentItem;
    }

    private IEnumerator LoadSavegameScreenshotRoutine (SavegameContentItem savegameButton, string path)
    {
        Sprite spriteToUse = null;

        if (File.Exists(path) == true)
        {
            byte[] bytes = File.ReadAllBytes(path);
            // The 128x128 size is only initial; LoadImage resizes the texture to the image's real
            // size.
            Texture2D texture = new Texture2D(128, 128, TextureFormat.RGB24, false); //Create texture
            texture.filterMode = FilterMode.Trilinear;
            texture.LoadImage(bytes); //Load image
            // Pivot (0.5, 0) puts the origin at the bottom center, with one pixel per unit.
            spriteToUse = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0), 1);
            savegameButton.screenshot.image.sprite = spriteToUse; //Assign screenshot image to savegame screenshot
        }

        yield break;
    }

    public void RemoveLoadSceneButton(SavegameContentItem loadSceneButton)
    {
        Destroy(loadSceneButton.gameObject);
        loadSceneButtons.Remove(loadSceneButton);
    }

    public void RemoveAllLoadSceneButtons()
    {
        foreach (SavegameContentItem loadSceneButton in loadSceneButtons)
        {
            Destroy(loadSceneButton.gameObject);
        }
        loadSceneButtons.Clear();
    }

    public void SortSaveGames()
    {
        // Multiplying the comparison by -1 sorts the latest savegame file write time first; this
        // is the savegame's own file, not the screenshot whose date is shown.
        loadSceneButtons.Sort((SavegameContentItem loadSceneButton1, SavegameContentItem loadSceneButton2) => -1*loadSceneButton1.savegame.fileInfo.LastWriteTime.CompareTo(loadSceneButton2.savegame.fileInfo.LastWriteTime));

        foreach (SavegameContentItem loadSceneButton in loadSceneButtons)
        {
            // Taking the index after sorting makes the order under the holder match the list, with
            // the newest at the top.
            int index = loadSceneButtons.IndexOf(loadSceneButton);
            loadSceneButton.rect.SetSiblingIndex(index);
        }
    }
}
