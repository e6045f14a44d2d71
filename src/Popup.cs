using UnityEngine;

/// <summary>
/// Panel that fades in over one second when shown and disappears at once when hidden.
/// </summary>
public class Popup : Panel
{
	[HideInInspector] public Game game;

	public virtual void Initialization(Game game)
	{
		this.game = game;
	}

	public virtual Popup ShowPopup()
	{
		FadeIn(1f);
		return this;
	}

	public virtual Popup HidePopup()
	{
		FadeOut(0f);
		return this;
	}
}
