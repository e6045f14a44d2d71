using UnityEngine;

/// <summary>
/// Top-level object for the channel list response, since JsonUtility cannot parse a bare JSON
/// array.
/// </summary>
[System.Serializable]
public class ChannelMetaDataWrapper
{
    public ChannelMetaData[] data;
}
