/*
 * Toggle button that switches between a locked and an unlocked icon. The ToggleOn and ToggleOff
 * overrides also lock or unlock the asset currently returned by the select-and-drag control.
 */
using UnityEngine;

public class LockToggleButton : ToggleButton {
	public Sprite unLockedIcon;
	public Sprite lockedIcon;

	public override ToggleButton ToggleOn() {
		base.ToggleOn();
		image.sprite = lockedIcon;
		// The lock goes to whichever asset GetSelectedAsset returns at click time, so an asset
		// must be selected.
		game.controls.selectAndDrag.GetSelectedAsset().Lock();
		return this;
	}

	public override ToggleButton ToggleOff() {
		base.ToggleOff();
		image.sprite = unLockedIcon;
		game.controls.selectAndDrag.GetSelectedAsset().UnLock();
		return this;
	}

	/// <summary>
	/// Calls the base toggles directly and skips the overrides, so the button can show an asset's
	/// existing lock state without locking or unlocking it again.
	/// </summary>
	public LockToggleButton SetLockStatus(bool status) {
		if (status) {
			base.ToggleOn();
			image.sprite = lockedIcon;
		} else {
			base.ToggleOff();
			image.sprite = unLockedIcon;
		}
		return this;
	}
}
