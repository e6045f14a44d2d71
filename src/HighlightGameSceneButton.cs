/*
 * Extends the game-scene button with an announcement label and a star tag.
 */
using UnityEngine;

public class HighlightGameSceneButton : GameSceneButton {
	private string announcement;
	
	public NewUIText announcementLabel;
	public NewUIImage starTag;
	
	public HighlightGameSceneButton ()
	{
			
	}
	
	//	SETUP
	//	BUTTON
	public HighlightGameSceneButton SetAnnouncement(string announcement){	
		if(!string.IsNullOrEmpty(announcement))
		{
			this.announcement = announcement;
			// A non-empty announcement keeps the label's horizontal offsets and sets both vertical
			// offsets to 0; a null or empty one hides the label instead.
			int minX = (int) this.announcementLabel.rect.offsetMin.x;
			int maxX = (int) this.announcementLabel.rect.offsetMax.x;
			this.announcementLabel.SetText(announcement);
			this.announcementLabel.rect.offsetMin = new Vector2(minX, 0);
			this.announcementLabel.rect.offsetMax = new Vector2(maxX, 0);
		}
		else
		{
			this.announcementLabel.Hide();
		}
		return this;
	}
	
	//setup gamesceneButton instance
	public new HighlightGameSceneButton SetupGameSceneButton(){
		base.SetupGameSceneButton();		
		starTag.Show ();
		likesLabel.Show ();
		playsLabel.Show ();
		return this;
	}
}
