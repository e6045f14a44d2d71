/*
 * Attachment point on an asset that accepts other assets as equipment, either as one held item or
 * as a hidden stack. It creates an equipment circle in the editor GUI to show the slot.
 * CheckEquipmentMatchWithOther decides whether an asset fits, Equip attaches it, fires hooks and
 * may save a snapshot, and Unequip reverses the stack entry.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Renderer))]
public class EquipmentHolder : MonoBehaviour {

  Game game;

  public X_Asset asset { get; set; }
  public EquipmentCircle equipmentCircle { get; set; }

  public X_Asset.EquipType equipHolderType;
  /// <summary>
  /// Only one hand-grabbed item is accepted. While it is set, matching returns None for Handgrab.
  /// </summary>
  public X_Asset handgrabItem { get; set; }
  [HideInInspector]
  public int spawnIndex;
  /// <summary>
  /// Stacked equipment, which stays in the scene but is deactivated.
  /// </summary>
  public List<X_Asset> stackedItems = new List<X_Asset>();

  public Renderer _renderer { get; set; }

  /// <summary>
  /// game and asset must be set before CreateEquipmentCircle, which reads both. The holder's own
  /// renderer is hidden.
  /// </summary>
  public void Initialization(Game game, X_Asset asset) {
    this.game = game;
    this.asset = asset;
      CreateEquipmentCircle();
    this._renderer = GetComponent<Renderer>();
    this._renderer.enabled = false;
  }


  /// <summary>
  /// Removes every stacked asset from the game's assets, then starts an empty list.
  /// </summary>
  public void OnRemove() {
    foreach (X_Asset asset in this.stackedItems) {
      this.game.assets.RemoveAsset(asset);
    }
    this.stackedItems = new List<X_Asset>();
  }

  /// <summary>
  /// Drops the stacked references without removing those assets from the game.
  /// </summary>
  public void Recycle() {
    this.stackedItems = new List<X_Asset>();
  }

  /// <summary>
  /// Loads the circle prefab from Resources at the holder's position and parents it under the
  /// editor's equipment circles container.
  /// </summary>
  void CreateEquipmentCircle() {
    GameObject equipmentCirclePrefab = (GameObject)Resources.Load("EquipmentCirclePrefab");
    GameObject equipmentCircleGo = Instantiate(equipmentCirclePrefab, transform.position, Quaternion.identity);
    this.equipmentCircle = equipmentCircleGo.GetComponent<EquipmentCircle>();
    this.equipmentCircle.transform.SetParent(game.gui.GetGuiEditor().editorButtons.equipmentCircles.transform);
        this.equipmentCircle.Initialization(game, this.asset, this);
  }

  /// <summary>
  /// Returns the holder's type if the other asset lists it among its equip types, and None
  /// otherwise. For example, a Handgrab holder that already holds an item returns None even on a
  /// match.
  /// </summary>
  public X_Asset.EquipType CheckEquipmentMatchWithOther(X_Asset other) {
    X_Asset.EquipType matchType = X_Asset.EquipType.None;
    if (other.equipTypes.Length > 0) {
      foreach (X_Asset.EquipType equipType in other.equipTypes) {
        if (equipType == this.equipHolderType) {
          matchType = this.equipHolderType;
        }
      }
    }
    if (matchType == X_Asset.EquipType.Handgrab) {
      if (this.handgrabItem != null) {
        matchType = X_Asset.EquipType.None;
      }
    }
    return matchType;
  }

  public void ShowEquipmentCircleOnOff(bool onOff) {
    this.equipmentCircle.SwitchOnOff(onOff);
  }

  public void Equip(X_Asset equipment) {

    // The drag reference is cleared first, so the equipped asset no longer counts as the last
    // dragged one.
    game.controls.selectAndDrag.lastDraggedAsset = null;

    switch (this.equipHolderType) {
      case X_Asset.EquipType.Handgrab: {
          this.handgrabItem = equipment;

          // A held item turns kinematic, loses its collider and sits at zero local pose. Its
          // powers are then referenced by the holding asset.
          equipment._rigidbody.isKinematic = true;
          equipment._collider.enabled = false;
          equipment.transform.localEulerAngles = Vector3.zero;
          equipment.transform.localPosition = Vector3.zero;

          equipment.DockAtEquipmentHolder(this);

          List<X_Power> powers = equipment.powers.powers;

          foreach (X_Power power in powers) {
            this.asset.powers.ReferencePower(power);
          }
          break;
        }
      case X_Asset.EquipType.Stack: {
          this.stackedItems.Add(equipment);
          // The local scale takes the holder asset's created scale, while targetScale keeps the
          // equipment's own created scale.
          equipment.transform.localScale = this.asset.createdScale;
          equipment.targetScale = equipment.createdScale;
          equipment.isEquipped = true;
          equipment.gameObject.SetActive(false);
          break;
        }
    }

    asset.Equip(equipment);

    equipment.OnEquip();

    // Selection and the active holder are cleared after either type of equip.
    game.controls.selectAndDrag.SelectAsset(null);
    game.assets.SetActivatedEquipmentHolder(null);

    // Hooks fire on both sides: the holder asset's onEquip first, then the equipment's
    // onBeingEquippedToHolder.
    Core.TriggerHooks(this.asset.onEquip, new object[] { this.asset, equipment });
    Core.TriggerHooks(equipment.onBeingEquippedToHolder, new object[] { equipment, this.asset });

    // Check Snapshot
    if (!game.sceneController.isRestoringSnapshot && game.gui.guiSubState == GuiSubState.editorActive) {
      game.saveGameController.CreateSnapshot(false);
      PersistentSceneData.persistentSceneData.StartCoroutine(game.saveGameController.StoreSaveGame(game.saveGameController.GetLastSnapshot(), false));
    }
  }

  public void Unequip(X_Asset unequipAsset) {

    unequipAsset.isEquipped = false;
    unequipAsset.OnUnequip();

    // Remove has no effect when the asset is not in the stack.
    this.stackedItems.Remove(unequipAsset);

    Core.TriggerHooks(this.asset.onUnequip, new object[] { this.asset, unequipAsset });
  }
}
