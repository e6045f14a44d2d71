/*
 * Editor overlay that holds the speech bubble, gizmos, handler buttons, inventory and related
 * controls. Initialization sets up every child with the Game, captures their start positions, then
 * shows the inventory. The inventoryOnOff flag drives both the inventory's active state and, in
 * Update, the rotation of the inventory toggle icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class EditorButtons : Panel 
{
	#region Variables

	private Game game;

	public						SpeechBubble 			speechBubble;
	public						EquipmentCircles 		equipmentCircles;
	public						TalnovoGizmos 			gizmos;
	public						TalnovoTouchgizmos		touchgizmos;
	public						HandlerButtons 			handlerButtons;

	public						Inventory 				inventory;
	public						BlueprintGesture		blueprintGesture;

	public						ButtonHighlight			buttonHighlight;
        
	public						Image					gradient;

	public						Image					inventoryButton;
	public						Panel					menuButton;
	public						GameObject				collectionButton;

	public						bool					inventoryOnOff { get; set; }

	private						Vector3					inventoryTargetPosition;
	private						Vector3					inventoryStartPosition;
	private						Vector3					handlerButton1StartPosition;
	private						Vector3					handlerButton1TargetPosition;
	private						Vector3					handlerButton2StartPosition;
	private						Vector3					handlerButton2TargetPosition;

	#endregion

	#region Initializaiton

	public void Initialization(Game game)
	{
		this.game = game;

		speechBubble.Initialization(game);
		equipmentCircles.Initialization(game);
		gizmos.Initialization(game);
		touchgizmos.Initialization(game);
		handlerButtons.Initialization(game);

		inventory.Initialization(game);
		blueprintGesture.Initialization(game);
		buttonHighlight.Initialization(game);

		SetUpGizmos();

		// Positions are read after the children's Initialization calls, so any layout those calls
		// change is already applied. The inventory position is local, while the two handler button
		// positions are world positions.
		inventoryStartPosition = inventory.transform.localPosition;
		inventoryTargetPosition = inventoryStartPosition;

		handlerButton1StartPosition = handlerButtons.undoButton.transform.position;
		handlerButton1TargetPosition = handlerButton1StartPosition;

		handlerButton2StartPosition = handlerButtons.callHelp.transform.position;
		handlerButton2TargetPosition = handlerButton2StartPosition;

		DisplayHideInventory(true);
	}

	/// <summary>
	/// Passing true hides the collection button and sets the inventory's right offset to -15,
	/// placing its right edge 15 units left of its anchor. Passing false only reactivates the
	/// button and leaves the offset as it is.
	/// </summary>
	public void HideCollectionButton(bool onOff)
	{
		collectionButton.SetActive(!onOff);

		if (onOff)
		{
			Vector3 offsetMax = inventory.GetComponent<RectTransform>().offsetMax;

			offsetMax.x = -15;

			inventory.GetComponent<RectTransform>().offsetMax = offsetMax;
		}
	}

	/// <summary>
	/// Both branches reset the target position to the start position; only the active state
	/// differs.
	/// </summary>
	public void DisplayHideInventory(bool onOff)
	{
		inventoryOnOff = onOff;

		if(onOff)
		{
			inventory.gameObject.SetActive(true);
			inventoryTargetPosition = inventoryStartPosition;
		}
		else
		{
			inventory.gameObject.SetActive(false);
			inventoryTargetPosition = inventoryStartPosition;
		}
	}

	public void DisplayHideMenuButton(bool onOff)
	{
		menuButton.gameObject.SetActive(onOff);
	}

	private void SetUpGizmos()
	{
		gizmos.gameObject.SetActive(true);
		gizmos.Initialization(game);
	}
    
	#endregion

	#region Collection

	public void PressedMenuButton()
	{
		game.gui.ChangeSubState(GuiSubState.editorPause);
	}
	
	public void PressedCloseInventory()
	{
		// Toggles the flag, so the same button both closes and reopens the inventory.
		DisplayHideInventory(!inventoryOnOff);
	}

	/// <summary>
	/// Eases the toggle icon toward 0° while the inventory is shown and 45° while it is hidden.
	/// With a lerp factor of 15 * deltaTime at 60 fps, each frame covers a quarter of the remaining
	/// angle, so the icon is nearly settled after about ten frames.
	/// </summary>
	void Update()
	{
		Quaternion targetRotation;

		if(inventoryOnOff)
			targetRotation = Quaternion.Euler(0, 0, 0);
		else
			targetRotation = Quaternion.Euler(0, 0, 45);

		inventoryButton.transform.rotation = Quaternion.Lerp(
			inventoryButton.transform.rotation,
			targetRotation, 
			15 * Time.deltaTime
		);
	}

	#endregion
}
