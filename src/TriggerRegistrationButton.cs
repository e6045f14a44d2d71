using UnityEngine;

public class TriggerRegistrationButton : TalnovoButton {
	public override void OnClick() {
		base.OnClick();
		// Switches to the user state first, as LoginButton does, then opens an emptied register menu.
		game.gui.ChangeState(GuiState.user, false);
		game.gui.register.ResetForm();
		game.gui.register.registerMenu.FadeIn();
	}
}
