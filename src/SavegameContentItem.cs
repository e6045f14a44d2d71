/*
 * Content list entry that carries a save game and a handle for its screenshot-loading routine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SavegameContentItem : ChannelContentItem
{
    public SaveGame savegame;
    public IEnumerator loadScreenshotRoutine;
}
