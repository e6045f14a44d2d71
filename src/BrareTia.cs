/*
 * Config that turns channel mode on and sets the channel id from its field.
 */
using UnityEngine;

public class BrareTia : Config {
	public int channelId;

	public override void RunCustomConfig()
    {
        PersistentSceneData.persistentSceneData.SetChannelActive(true);
        PersistentSceneData.persistentSceneData.SetChannelId(channelId);
    }
}
