/*
 * Serializable record linking a challenge id and its author to a remote scene.
 */
using UnityEngine;



[System.Serializable]
public class Challenge
{
    public int challengeId;
    public int authorId;
    public string authorName;

    public RemoteScene associatedScene;
}
