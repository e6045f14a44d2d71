/*
 * Only forwards Initialization to the base button and adds no click behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClearAssetBundleCacheButton : TalnovoButton
{
	public override void Initialization(Game game)
	{
		base.Initialization(game);
	}
}
