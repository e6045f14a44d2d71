/*
 * Serializable set of three icon sizes, each empty by default.
 */
using UnityEngine;

[System.Serializable]
public class GameElementIcon {
    public string thumbnail = string.Empty;
    public string medium = string.Empty;
    public string large = string.Empty;
}
