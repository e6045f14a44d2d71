/*
 * Subclass of TalnovoButton with no behavior of its own.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CarControlsButton : TalnovoButton {

	public CarControlsButton() {
	}
}
