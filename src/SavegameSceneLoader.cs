/*
 * Restores a save game by making its base pack current, setting its id as the current scene and
 * running the scene controller's restore routine on game.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SavegameSceneLoader : SceneLoader
{
    IEnumerator restoreSceneRoutine;

    public void LoadSavegame(SaveGame saveGame)
    {
        game.GetPackSceneLoader().currentLoadedPack = saveGame.basePack;
        game.SetCurrentSceneId(saveGame.id);
        restoreSceneRoutine = game.sceneController.RestoreSceneRoutine(saveGame);
        game.StartCoroutine(restoreSceneRoutine);
    }
}
