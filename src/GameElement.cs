/*
 * Serializable record of a game element's title, description, slug and icons; ID defaults to -1.
 */
using UnityEngine;

[System.Serializable]
public class GameElement {
    public int ID = -1;
    public string title = string.Empty;
    public string description = string.Empty;
    public string slug = string.Empty;
    public GameElementIcon icon;
    public string iconUrl = string.Empty;
}
