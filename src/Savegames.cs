/*
 * Lists the player's save games as buttons under savegamesHolder, newest first. LoadPanel starts a
 * coroutine on Game that destroys the tracked buttons, waits for the save game controller's list,
 * then adds one button per save. AddLoadSceneButton replaces any button with the same save id,
 * loads the screenshot file as the button sprite and uses the file's write time as the date label.
 * After each add, and when loading ends, SortSaveGames orders both the list and the sibling order
 * by last write time.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Collections;
using System.IO;

public class Savegames : MainMenuPanel
{
    public SceneButton loadSceneButtonTemplate;
    public Message message;

    public RectTransform savegamesHolder;

    List<LoadSavegameButton> loadSceneButtons = new List<LoadSavegameButton>();

    /// <summary>
    /// Kept so that a running load can be stopped on reload or unload.
    /// </summary>
    private IEnumerator loadSavegamesRoutine;

    public ResponsiveAutoGrid responsiveGrid;

    public override void Initialization(Game game)
    {
        base.Initialization(game);

        responsiveGrid.Initialization(game);
    }

    public override void LoadPanel()
    {
        // Builds the list only while the panel isn't loaded yet.
        if (!isLoaded)
        {
            StopLoadSavegamesRoutine();

            loadSavegamesRoutine = LoadSavegamesRoutine();
            game.StartCoroutine(loadSavegamesRoutine);
        }

        base.LoadPanel();
    }

    public override void UnloadPanel()
    {
        if (isLoaded)
        {
            StopLoadSavegamesRoutine();

            loadSceneButtons.Clear();
        }

        base.UnloadPanel();
    }

    public void StopLoadSavegamesRoutine()
    {
        if (loadSavegamesRoutine != null)
        {
            game.StopCoroutine(loadSavegamesRoutine);
        }
    }
    
    IEnumerator LoadSavegamesRoutine()
    {
        foreach (LoadSavegameButton loadSceneButton in loadSceneButtons)
        {
            Destroy(loadSceneButton.gameObject);
        }
        loadSceneButtons.Clear();

        List<SaveGame> saveGames = new List<SaveGame>();

        ReturnDataCoroutine getSavegamesRoutine = new ReturnDataCoroutine(game, game.saveGameController.GetSaveGames());
        // Waits for the fetch to finish before reading result, which is cast to List<SaveGame>.
        yield return getSavegamesRoutine.coroutine;
        saveGames = (List<SaveGame>)getSavegamesRoutine.result;

        foreach (SaveGame saveGame in saveGames)
        {
            // Unity treats the yielded button as a plain value and resumes next frame, so one
            // button is created per frame.
            yield return AddLoadSceneButton(saveGame);
        }

        SortSaveGames();
    }

    public SceneButton AddLoadSceneButton(SaveGame saveGame)
    {
        string screenshotPath = game.saveGameController.saveGamePath + "/" + saveGame.screenshot + ".jpg"; ;

        // Does this scene ID already exist?
        foreach (LoadSavegameButton loadSceneButton in loadSceneButtons)
        {
            // A matching id means this save is being refreshed, so the old button and its textures
            // are removed first. The break is needed because the list changes inside the foreach.
            if (loadSceneButton.GetSaveGame().id == saveGame.id)
            {
                // Destroy loaded sprites/textures in the current loadSceneButton
                if (loadSceneButton.image != null && loadSceneButton.image.sprite != null && loadSceneButton.image.sprite.texture != null)
                {
                    Debug.Log("Destroy texture.");
                    // The texture is reached through the sprite, so it is destroyed before the
                    // sprite.
                    Destroy(loadSceneButton.image.sprite.texture);
                }
                if (loadSceneButton.image != null && loadSceneButton.image.sprite != null)
                {
                    Debug.Log("Destroy sprite.");
                    Destroy(loadSceneButton.image.sprite);
                }

                // Destroy current loadSceneButton
                Destroy(loadSceneButton.gameObject);

                // Remove from list
                loadSceneButtons.Remove(loadSceneButton);
                break;
            }
        }

        // Unload unused assets.
        Resources.UnloadUnusedAssets();

        // Create a new ScenButton
        LoadSavegameButton newLoadSceneButton = Instantiate(loadSceneButtonTemplate) as LoadSavegameButton;

        // Stays gray until the screenshot routine sets it to white.
        newLoadSceneButton.image.color = Color.gray;

        // Add the scroll rects to the button
        newLoadSceneButton.scrollRects = scrollRectsToDrag.ToArray();
        newLoadSceneButton.Initialization(game);

        // Load and add the screenshot
        newLoadSceneButton.loadScreenshotRoutine = LoadSavegameScreenshotRoutine(newLoadSceneButton, screenshotPath);
        // The routine reaches its end without yielding, so the sprite is already set when this
        // StartCoroutine call returns.
        game.StartCoroutine(newLoadSceneButton.loadScreenshotRoutine);

        //set sceneId
        newLoadSceneButton.AssignSaveGame(saveGame);

        // Assign to the savegamesHolder.
        newLoadSceneButton.transform.SetParent(savegamesHolder);
        // SetParent keeps the world scale by default, so the local scale is reset to 1 under the
        // holder.
        newLoadSceneButton.transform.localScale = new Vector3(1,1,1);

        newLoadSceneButton.aspectRatioController.UpdateSize(0f);

        // Assign the last edited date.
        newLoadSceneButton.dateLabel.text = File.GetLastWriteTime(screenshotPath).ToShortDateString();

        // Add to list.
        loadSceneButtons.Add(newLoadSceneButton);
        sceneButtons.Add(newLoadSceneButton);

        // Sort savegames by date.
        SortSaveGames();

        return newLoadSceneButton;
    }

    IEnumerator LoadSavegameScreenshotRoutine(LoadSavegameButton savegameButton, string path)
    {
        Sprite newSprite = null;

        if (File.Exists(path))
        {
            byte[] bytes = File.ReadAllBytes(path);

            Texture2D texture = new Texture2D(128, 128,TextureFormat.RGB24,false);
            texture.filterMode = FilterMode.Trilinear;
            texture.LoadImage(bytes);

            // LoadImage resizes the texture to the image, so the rect covers the whole picture.
            // The pivot is bottom center at 1 pixel per unit.
            newSprite = Sprite.Create(texture, new Rect(0.0f, 0.0f, texture.width, texture.height), new Vector2(0.5f, 0.0f), 1.0f);

            savegameButton.image.color = Color.white;
        } else
        {
            // With no screenshot file, the button stays gray and has no sprite.
            savegameButton.image.color = Color.gray;
        }

        savegameButton.image.sprite = newSprite;

        yield break;
    }

    public Savegames RemoveLoadSceneButton(LoadSavegameButton loadSceneButton)
    {
        Destroy(loadSceneButton.gameObject);

        loadSceneButtons.Remove(loadSceneButton);

        return this;
    }

    public Savegames RemoveAllLoadSceneButtons()
    {
        foreach (LoadSavegameButton loadSceneButton in loadSceneButtons)
        {
            Destroy(loadSceneButton.gameObject);
        }
        loadSceneButtons.Clear();

        return this;
    }

    public Savegames SortSaveGames()
    {
        // The negated comparison puts the latest write time first, so saves written at 9:00 and
        // 11:00 end up ordered 11:00, then 9:00.
        loadSceneButtons.Sort(delegate (LoadSavegameButton loadSceneButton1, LoadSavegameButton loadSceneButton2)
        {
            // Negative to sort top-down.
            return -1 * loadSceneButton1.GetSaveGame().fileInfo.LastWriteTime.CompareTo(loadSceneButton2.GetSaveGame().fileInfo.LastWriteTime);
        });

        foreach (LoadSavegameButton loadSceneButton in loadSceneButtons)
        {
            // Sibling index follows list position, so the holder's layout shows the same order.
            int newSiblingIndex = loadSceneButtons.IndexOf(loadSceneButton);
            loadSceneButton.rect.SetSiblingIndex(newSiblingIndex);
        }

        return this;
    }
}
