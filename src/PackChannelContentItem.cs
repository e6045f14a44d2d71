/*
 * A content item tied to a pack by slug. Setup only forwards to the base. SetupCorrespondingPack
 * looks up the slug among the user's packs and makes a click load that pack.
 */
using UnityEngine;

public class PackChannelContentItem : ChannelContentItem
{
	private string packSlug;

	public override void Setup(string screenshotUrl, ContentItemsSection section, string title, long timestamp, int likes = 0, int plays = 0)
	{
		base.Setup(screenshotUrl, section, title, timestamp, likes, plays);
	}

	public void SetupCorrespondingPack(string packSlug)
	{
		this.packSlug = packSlug;

		Pack targetPack = null;

		foreach (Pack pack in game.user.packs)
		{
			// The first pack with a matching slug is used.
			if (pack.slug == this.packSlug)
			{
				targetPack = pack;

				break;
			}
		}

		if (targetPack != null)
		{
			// On click, the fade callback stores the base pack slug and passes the pack as JSON to
			// SceneHandler.
			button.onClick.AddListener(delegate
			{
				game.gui.fader.FadeIn(delegate
				{
					PersistentSceneData.persistentSceneData.SetBasePack(targetPack.slug);

					SceneHandler.sceneHandler.SetTask(SceneHandler.Task.LoadPack);

					SceneHandler.sceneHandler.SetPackString(JsonUtility.ToJson(targetPack));

					SceneHandler.sceneHandler.CallSceneHandler();
				});
			});
		}
		else
		{
			// When the user has no matching pack, staysHidden is set and the item is hidden.
			staysHidden = true;
			Hide();
		}
	}
}
