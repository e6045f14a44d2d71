/*
 * Base component that keeps the Game reference for subclasses and exposes a button layout and
 * scroll views set in the Inspector.
 */
using UnityEngine;
using UnityEngine.UI;

public class SceneSetup : MonoBehaviour {
	protected Game game;
	
	public LayoutGroup buttonsGrid;
	public ScrollRect[] scrollRectsToDrag;


	public virtual void Initialization(Game game)
	{
		this.game = game;
	}
}
