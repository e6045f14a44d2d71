/*
 * Manages one placeable scene asset: its physics setup, its child helpers (animation, anatomy,
 * audio, powers, selection circle, height line), its health, damage and loot, editor dragging,
 * scaling and snapped rotation, and mounting or docking onto other assets. Initialization must run
 * first, because nearly every other method reads references it assigns, such as _collider,
 * anatomy, powers and heightLine. Scale flows through three vectors: startScale is the baseline,
 * createdScale is the user-chosen size, and targetScale is what Scaling eases toward every Update.
 * LateUpdate then re-pins docked or mounted assets after other objects have moved. Recycle and
 * OnRestoreSnapshot return a pooled or restored instance to its initialized state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class X_Asset : X_Item {
	public bool draggable = true;
	public bool selectable = true;
	public bool moveable = true;
	public bool removable = true;
	public bool scaleable = true;
	public float weight = 1f;
	public float hitpoints = 100f;
	/// <summary>
	/// Baseline captured from hitpoints during Initialization; Recycle restores it, ScaleRelatively
	/// scales it, and GainHealthpoints caps healing at it.
	/// </summary>
	public float startHitPoints { get; set; }
	/// <summary>
	/// Grows or shrinks with createdScale in ScaleRelatively; DropLoot divides it by startHitPoints
	/// to multiply loot counts.
	/// </summary>
	public float maxHitpoints { get; set; }
	public float spawningCounter { get; set; }
	public Color mainColor;
	public bool invincible;
	public bool hideInInventory;
	public bool isInitialized { get; set; }
	public bool isLocked { get; set; }
	public bool isBlockedToEquip { get; set; }
	public bool isEquipped { get; set; }
	public bool isPooled { get; set; }
	public bool isSelected { get; set; }
	/// <summary>
	/// Read by GainHealthpoints and TakeDamage to ignore dead assets; Recycle clears it.
	/// </summary>
	public bool isDead;
	public bool getAlwaysCharged;
	public bool isOverPotentialEquipment { get; set; }
	public bool isInStack { get; set; }
	public Collider _collider { get; set; }
	public bool isSmalledDown { get; set; }
	public string[] immunities;
	public string[] startingPowers;
	public EquipType[] equipTypes;
	public Loot[] allLoot;
	public PlayerAction[] playerActions;

	[HideInInspector]
	public GameObject attackPrefab;
	[HideInInspector]
	public bool isCurrentlyShownAsConnectedAsset;
	[HideInInspector]
	public List<X_Controls> assetControls = new List<X_Controls>();
	[HideInInspector]
	public string defaultOnAssetPower;
	public X_Asset_Powers powers { get; set; }
	public X_Asset_Anatomy anatomy { get; set; }
	public X_Asset_Animation _animation { get; set; }
	public X_Asset_Audio _audio { get; set; }
	public X_CharacterAsset characterAsset { get; set; }
	public Rigidbody _rigidbody { get; set; }
	private SelectionCircle selectionCircle;
	public HeightLine heightLine { get; set; }
	public List<PowerTargetLine> targetLines { get; set; }
	public ActionNote actionNote { get; set; }
	public ActionNoteHelper actionNoteHelper { get; set; }
	public PlayerNote playerNote { get; set; }
	public float defaultDynamicFriction { get; set; }
	public float defaultStaticFriction { get; set; }
	public RigidbodyConstraints defaultRigidbodyConstraints { get; set; }
	[HideInInspector]
	public List<ActionHook> onInitialization = new List<ActionHook>();
	[HideInInspector]
	public List<ActionHook> onRemove = new List<ActionHook>();
	[HideInInspector]
	public List<ActionHook> onTriggerEnter = new List<ActionHook>();
	[HideInInspector]
	public List<ActionHook> onCollisionEnter = new List<ActionHook>();
	[HideInInspector]
	public List<ActionHook> onDie = new List<ActionHook>();
	[HideInInspector]
	public List<ActionHook> onEquip = new List<ActionHook>();
	[HideInInspector]
	public List<ActionHook> onUnequip = new List<ActionHook>();
	[HideInInspector]
	public List<ActionHook> onBeingEquippedToHolder = new List<ActionHook>();
	[HideInInspector]
	public List<ActionHook> onDoPower = new List<ActionHook>();
	public enum EquipType { None, Handgrab, Stack }
	/// <summary>
	/// Mount sets both sides of this pair of links, and Dismount clears both sides.
	/// </summary>
	public X_Asset mountedOnAssetOther { get; set; }
	public X_Asset mountedAssetOnMe { get; set; }
	/// <summary>
	/// While set, EquipmentUpdate pins this asset to the holder every LateUpdate and keeps its size
	/// at the ratio stored in the next field.
	/// </summary>
	private EquipmentHolder dockedAtEquipmentHolder;
	private float dockedAtEquipmentHolderScaleFactor;

	/// <summary>
	/// ScaleRelatively keeps createdScale between startScale divided by this value and startScale
	/// multiplied by it, so between a third and three times the start size.
	/// </summary>
	private float minMaxScale = 3f;
	public Vector3 startScale { get; set; }
	public Vector3 createdScale { get; set; }
	public Vector3 targetScale { get; set; }
	public X_Asset damageTaker { get; set; }
	public X_CharacterAsset damageMaker { get; set; }
	public X_Controls activeControls { get; set; } 
	private Quaternion startRotation;
	[HideInInspector]
	public float runSpeedMultiplier = 1f;
	[HideInInspector]
	public float attackPowerMultiplier = 1f;
	/// <summary>
	/// Accumulates rotation deltas in RotateRelatively until they exceed the grid's snap angle.
	/// </summary>
	private float rotationSnapping;
	protected bool isDragging;
	private Vector3 defaultScale = Vector3.one;

	/// <summary>
	/// Order matters: game is assigned before BasicInitialization because that method reads it.
	/// Hooks fire before hitpoints are read, so any hitpoints change a hook makes becomes the
	/// baseline. isInitialized stays false until every step has finished.
	/// </summary>
	public override void Initialization(Game game, int id = -1) {
		isInitialized = false;
		this.game = game;
		BasicInitialization();
		base.Initialization(game, id);
		if (_rigidbody != null) {
			_rigidbody.mass = weight;
		}
		Core.TriggerHooks(onInitialization, null);
		startHitPoints = hitpoints;
		maxHitpoints = hitpoints;
		startRotation = transform.rotation;
		startScale = transform.localScale;
		createdScale = startScale;
		targetScale = startScale;
		// Keeps the inspector colour but forces it fully opaque.
		mainColor = new Color(mainColor.r, mainColor.g, mainColor.b, 1f);
		isInitialized = true;
	}

	/// <summary>
	/// Returns a pooled instance to the size, health, multipliers, rotation and physics state
	/// captured at Initialization, removes every power, re-enables the collider and clears damage
	/// attribution.
	/// </summary>
	public override void Recycle() {
		base.Recycle();
		Debug.Log("[Assets Pool] Recycling: " + name);
		dockedAtEquipmentHolderScaleFactor = 0f;
		dockedAtEquipmentHolder = null;
		isInStack = false;
		hitpoints = startHitPoints;
		maxHitpoints = startHitPoints;
		transform.localScale = startScale;
		targetScale = startScale;
		createdScale = startScale;
		runSpeedMultiplier = 1f;
		attackPowerMultiplier = 1f;
		NotifyInitialRotation(startRotation);
		if (_rigidbody != null) {
			_rigidbody.velocity = Vector3.zero;
			_rigidbody.mass = weight;
		}
		powers.RemoveAllPowers();
		isDead = false;
		anatomy.Recycle();
		print("RECYCLE: "+name);
		_collider.enabled = true;
		assetControls = new List<X_Controls>();
		damageMaker = null;
		damageTaker = null;
	}

	/// <summary>
	/// Dismount is passed false so the asset keeps the restored position rather than being moved to
	/// a dismount spot.
	/// </summary>
	public override void OnRestoreSnapshot() {
		base.OnRestoreSnapshot();
		if (anatomy != null) {
			anatomy.Recycle();
		}
		if (_animation != null) {
			_animation.OnRestoreSnapshot();
		}
		foreach (X_Power aPower in powers.powers) {
			aPower.OnRestoreSnapshot();
		}
		if (mountedOnAssetOther) {
			Dismount(mountedOnAssetOther, false);
		}
		damageMaker = null;
		damageTaker = null;
		_collider.enabled = true;
	}

	public void NotifyPlayerNote() {
		if (playerNote) {
			playerNote.NotifyDisplayChange();
		}
	}

	/// <summary>
	/// Does nothing when controls are already active; otherwise it picks the first power that is an
	/// X_Controls, and leaves activeControls null if none is.
	/// </summary>
	public void SetSomeCurrentControls() {
		if (activeControls != null) {
			return;
		}
		foreach (X_Power aPower in powers.powers) {
			if (aPower is X_Controls) {
				activeControls = aPower as X_Controls;
				break;
			}
		}
	}

	public virtual void SetTargetScale(Vector3 scale) {
		targetScale = scale;
	}

	/// <summary>
	/// The rigidbody and collider are set up before anything else, and the default friction values
	/// are captured from the collider material. Animation and anatomy are used without null checks,
	/// so children must provide them, while audio is optional. Powers are created before actions.
	/// </summary>
	protected virtual void BasicInitialization() {
		SetLayer(X_Assets.AssetLayer);
		RigidbodyInitialization();
		_collider = GetComponent<Collider>();
		defaultDynamicFriction = _collider.material.dynamicFriction;
		defaultStaticFriction = _collider.material.staticFriction;
		_animation = GetComponentInChildren<X_Asset_Animation>();
		_animation.Initialization(this, game);
		anatomy = GetComponentInChildren<X_Asset_Anatomy>();
		anatomy.Initialization(game, this);
		characterAsset = GetComponent<X_CharacterAsset>();
		_audio = GetComponentInChildren<X_Asset_Audio>();
		if (_audio != null) {
			_audio.Initialization(game, this);
		}
		CreateSelectionCircle();
		CreateHeightLine();
		CreatePowers();
		CreateActions();
	}

	private void CreateActions() {
		foreach (PlayerAction interactiveAction in playerActions) {
			game.gui.interactives.actionNotes.AddActionNote(this, interactiveAction);
		}
	}

	/// <summary>
	/// Distance from the world origin to the collider's world-space maximum corner, so the result
	/// depends on where the asset stands as well as on its size.
	/// </summary>
	public float GetBoundsMagnitude() {
		return _collider.bounds.max.magnitude;
	}

	/// <summary>
	/// Non-draggable assets become kinematic; non-moveable ones get a mass of 5 and frozen
	/// rotation. The constraints are captured afterwards, so StopDragging restores them including
	/// that frozen rotation.
	/// </summary>
	protected virtual void RigidbodyInitialization() {
		_rigidbody = GetComponent<Rigidbody>();
		_rigidbody.isKinematic = !draggable;
		_rigidbody.mass = moveable ? _rigidbody.mass : 5f;
		_rigidbody.freezeRotation = !moveable;
		defaultRigidbodyConstraints = _rigidbody.constraints;
	}

	public virtual void OnClick() {
		if (GetComponent<X_Ambassador>()) {
			GetComponent<X_Ambassador>().OnClick();
		}
	}

	/// <summary>
	/// The first non-passive controls create a player note, and later ones only refresh it. When no
	/// controls are active, index 0 becomes active. The asset registers as a player asset once, and
	/// true is passed only when it is the first player asset.
	/// </summary>
	public void AddAssetControls(X_Controls controls) {
		assetControls.Add(controls);
		if (playerNote) {
			playerNote.RefreshChooseControls();
		}
		else if (controls.gameObject.GetComponent<X_Controls_Passive>() == null) {
			playerNote = game.gui.interactives.playerNotes.AddPlayerNote(this);
		}
		if (activeControls == null) {
			SetActiveControls(0);
		}
		if (!game.assets.playerAssets.Contains(this)) {
			if (game.assets.playerAssets.Count == 0) {
				game.assets.AddPlayerAsset(this, true);
			}
			else {
				game.assets.AddPlayerAsset(this, false);
			}
		}
	}

	/// <summary>
	/// When the last controls go, the note is destroyed and activeControls becomes null; otherwise
	/// the most recently added remaining controls become active.
	/// </summary>
	public void RemoveAssetControls(X_Controls controls) {
		assetControls.Remove(controls);
		if (assetControls.Count == 0) {
			if (playerNote) {
				Destroy(playerNote.gameObject);
			}
			SetActiveControls(null);
		}
		else {
			SetActiveControls(assetControls.Count - 1);
		}
	}

	/// <summary>
	/// Returns the index of activeControls in assetControls, or 0 when it is not in the list.
	/// </summary>
	public int GetActiveControlsIndex() {
		int index = 0;
		for (int i = 0; i < assetControls.Count; i++) {
			if (assetControls[i] == activeControls) {
				index = i;
			}
		}
		return index;
	}

	/// <summary>
	/// Cycles through the list; with three controls and index 2 active, the next index is 3, which
	/// wraps to 0.
	/// </summary>
	public void ChooseNextControls() {
		int index = GetActiveControlsIndex();
		index++;
		if (index >= assetControls.Count) {
			index = 0;
		}
		SetActiveControls(index);
	}

	public void SetActiveControls(int index) {
		activeControls = assetControls[index];
	}

    public void SetActiveControls(X_Controls c)
    {
        activeControls = c;
    }
    
    /// <summary>
    /// Ignored when already mounted on something. Powers are notified only after both links are
    /// set.
    /// </summary>
    public void Mount(X_Asset toMountOn) {
		if (mountedOnAssetOther) {
			return;
		}
		mountedOnAssetOther = toMountOn;
		mountedOnAssetOther.mountedAssetOnMe = this;
		foreach (X_Power aPower in powers.powers) {
			aPower.OnMount();
		}
	}

	/// <summary>
	/// Powers are notified before the links are cleared. When repositioning, the asset is placed at
	/// a free spot near the other asset's dismount node, or near its root when there is none, and
	/// turned 180 degrees about the node's up axis.
	/// </summary>
	public void Dismount(X_Asset toDismountFrom, bool setAtDismountPosition) {
		foreach (X_Power aPower in powers.powers) {
			aPower.OnDismount();
		}
		if (setAtDismountPosition) {
			Transform newParent = toDismountFrom.transform;
			if (toDismountFrom.anatomy.dismount) {
				newParent = toDismountFrom.anatomy.dismount;
			}
			transform.position = GetFreeSpawnpoint(newParent.position);
			transform.rotation = newParent.rotation * Quaternion.Euler(0f, 180f, 0f);
		}
		mountedOnAssetOther = null;
		toDismountFrom.mountedAssetOnMe = null;
	}

	/// <summary>
	/// Stores the size ratio to the holder's asset; for example, a createdScale.x of 2 on a holder
	/// asset scaled 4 gives 0.5, so the asset later stays at half the holder's current scale.
	/// </summary>
	public void DockAtEquipmentHolder(EquipmentHolder holder) {
		dockedAtEquipmentHolder = holder;
		dockedAtEquipmentHolderScaleFactor = createdScale.x / holder.asset.transform.localScale.x;
	}

	public override void OnSubStateChange(GuiSubState subState) {
		if (powers) {
			powers.OnSubStateChange(subState);
		}
		base.OnSubStateChange(subState);
		if (playerNote) {
			playerNote.OnSubStateChange(subState);
		}
	}

	/// <summary>
	/// CheckDestroy runs before Scaling, so an asset flung off screen is removed before being
	/// resized.
	/// </summary>
	public virtual void Update() {
		UpdateChild();
		CheckDestroy();
		Scaling();
	}

	/// <summary>
	/// Runs after every Update, so docked and mounted assets follow their carriers' positions for
	/// this frame.
	/// </summary>
	void LateUpdate () {
		EquipmentUpdate();
		MountedUpdate();
	}

	void EquipmentUpdate() {
		if (dockedAtEquipmentHolder) {
			transform.position = dockedAtEquipmentHolder.transform.position;
			transform.rotation = dockedAtEquipmentHolder.transform.rotation;
			targetScale = dockedAtEquipmentHolder.asset.transform.localScale * dockedAtEquipmentHolderScaleFactor;
		}
	}

	/// <summary>
	/// Follows the other asset's mount node, or its body centre when there is no mount node. In the
	/// body-centre case the scale is zeroed every LateUpdate, so the asset stays hidden even though
	/// Scaling grows it again in Update.
	/// </summary>
	void MountedUpdate() {
		if (!mountedOnAssetOther) {
			return;
		}
		Transform node = mountedOnAssetOther.anatomy.bodyCenter;
		if (mountedOnAssetOther.anatomy.mount) {
			node = mountedOnAssetOther.anatomy.mount;
		}
		else {
			transform.localScale = Vector3.zero;
		}
		transform.position = node.position;
		transform.rotation = node.rotation * Quaternion.Euler(0f, 180f, 0f);
	}

	/// <summary>
	/// Only in the editor substate, and only for removable assets with a rigidbody: the asset that
	/// was last dragged, now released and moving faster than 10 units per second, is deleted once
	/// its screen position leaves the screen.
	/// </summary>
	void CheckDestroy () {
		if (game.gui.guiSubState != GuiSubState.editorActive) {
			return;
		}
		if (!removable) {
			return;
		}
		if (_rigidbody == null) {
			return;
		}
		if (_rigidbody.velocity.magnitude > 10f) {
			if (game.controls.selectAndDrag.draggedAsset != this) {
				if (game.controls.selectAndDrag.lastDraggedAsset == this) {
					Vector3 pos = game.controls.cameras.editorCamera.mainCamera.GetComponent<Camera>().WorldToScreenPoint(transform.position);
					if (pos.x > Screen.width || pos.x < 0 || pos.y > Screen.height || pos.y < 0) {
						game.assets.AssetManuallyDeleted(this);
					}
					
				}
			}
		}
	}

	/// <summary>
	/// Loads the prefab on every call and parents the new line to this asset; the list is created
	/// on first use.
	/// </summary>
	public void SetUpTargetLine(Vector3 offset, float angle, int localGlobal) {
		GameObject targetLinePrefab = (GameObject)Resources.Load("PowerTargetLinePrefab");
		GameObject targetLineObject = (GameObject)Instantiate(targetLinePrefab, transform.position, Quaternion.identity);
		targetLineObject.transform.parent = transform;
		PowerTargetLine targetLine = targetLineObject.GetComponent<PowerTargetLine>();
		targetLine.Initialization(game, this, offset, angle, localGlobal);
        if (targetLines == null)
        {
            targetLines = new List<PowerTargetLine>();
        }
        targetLines.Add(targetLine);

    }

	/// <summary>
	/// Destroy takes effect at the end of the frame, so removing the line from the list straight
	/// after is fine.
	/// </summary>
	public void RemoveTargetLine(PowerTargetLine line) {
		Destroy(line.gameObject);
		targetLines.Remove(line);
	}
		
	/// <summary>
	/// Sets the flag on the currently dragged asset, which is not necessarily this one. The scale
	/// eases toward an almost-zero target, or back to createdScale when inOut is false.
	/// </summary>
	public void SmallAssetDown(bool inOut) {
		game.controls.selectAndDrag.draggedAsset.isOverPotentialEquipment = inOut;
		SetTargetScale(inOut ? new Vector3(0.00000001f, 0.00000001f, 0.00000001f) : createdScale);
		isSmalledDown = inOut;
	}

	private IEnumerator DeactivateDelay() {
		yield return new WaitForSeconds(0.2f);
		gameObject.SetActive(false);
	}

	public void SetSelected (bool onOff) {
		isSelected = onOff;
		NotifyPlayerNote();
	}

	/// <summary>
	/// Lifts the origin by the anatomy's widest bound and probes a sphere of that radius; while any
	/// non-ground collider overlaps, it nudges the point up to 0.1 sideways at random. After 100000
	/// tries it logs an error and returns Vector3.zero. Otherwise the height is dropped to the flat
	/// surface found below the point.
	/// </summary>
	public Vector3 GetFreeSpawnpoint(Vector3 origin) {
		int limitCounter = 0;
		bool stillHitting = true;
		float height = anatomy.GetMaxWidthBounds();
		origin = new Vector3(origin.x, origin.y + height, origin.z);
		while (stillHitting) {
			Collider[] hitColliders = Physics.OverlapSphere(origin, height);
			stillHitting = false;
			foreach (Collider collid in hitColliders) {
				if (collid.gameObject.layer != X_Assets.GroundLayer) {
					stillHitting = true;
					break;
				}
			}
			if (stillHitting) {
				origin += new Vector3(UnityEngine.Random.Range(-0.1f, 0.1f), 0f, UnityEngine.Random.Range(-0.1f, 0.1f));
			}
			limitCounter++;
			if (limitCounter > 99999) {
					Debug.LogError("Finding spawn position failed");
					return Vector3.zero;
			}
		}
		float flat = game.assets.FindFlatBelowHeight(origin);
		return new Vector3(origin.x, flat, origin.z);
	}
		
	/// <summary>
	/// Starting powers that are already loaded are added immediately. Missing ones load in a
	/// coroutine run by game, so they arrive later, possibly in a different order, and
	/// StopAllCoroutines on this asset does not stop them.
	/// </summary>
	private void CreatePowers() {
		powers = GetComponentInChildren<X_Asset_Powers>();
		powers.Initialization(game, this);
		for (int i = 0; i < startingPowers.Length; i++) {
			X_Power power = (X_Power)game.assets.talnovoAssetBundles.GetLoadedItemBySlug(startingPowers[i]);
			if (power == null) {
				game.StartCoroutine(LoadNecessaryStartingPowers(startingPowers[i]));
			}
			else {
				powers.AddPower(power);
			}
		}
	}

	/// <summary>
	/// Each catalogue entry whose slug matches is loaded and awaited in turn, and its result is
	/// added as a power.
	/// </summary>
	private IEnumerator LoadNecessaryStartingPowers(string necessarySlug) {
		int i;
		for (i = 0; i < game.assets.talnovoAssetBundles.allTalnovoPowers.Count; i++) {
			PackItem powerItem = game.assets.talnovoAssetBundles.allTalnovoPowers[i];
			if (powerItem.slug == necessarySlug) {
				ReturnDataCoroutine loadAdditionalPowerRoutine = new ReturnDataCoroutine(game, game.assets.talnovoAssetBundles.GetAssetBundle (powerItem));
                yield return loadAdditionalPowerRoutine.coroutine;
				powers.AddPower((X_Power)loadAdditionalPowerRoutine.result);
                print((X_Power)loadAdditionalPowerRoutine.result);
			}
		}
	}
		
	/// <summary>
	/// Guarded so repeated initialization of a pooled asset does not create a second circle.
	/// </summary>
	private void CreateSelectionCircle() {
		if (selectionCircle) {
			return;
		}
		GameObject selectCircle = (GameObject)Resources.Load("SelectionCirclePrefab");
		GameObject g = (GameObject)Instantiate(selectCircle, transform.position, Quaternion.identity);
		selectionCircle = g.GetComponent<SelectionCircle>();
		g.transform.parent = transform;
		selectionCircle.Initialization(game, this);
	}

	/// <summary>
	/// Same guard as the selection circle: only one height line per asset.
	/// </summary>
	private void CreateHeightLine() {
		if (heightLine) {
			return;
		}
		GameObject heightLineResource = (GameObject)Resources.Load("HeightLinePrefab");
		GameObject g = (GameObject)Instantiate(heightLineResource, transform.position, Quaternion.identity);
		g.transform.parent = transform;
		heightLine = g.GetComponent<HeightLine>();
		heightLine.Initialization(game, this);
	}

	/// <summary>
	/// Restores the normal layer and the constraints captured at setup; non-moveable assets become
	/// kinematic again because StartDragging cleared that.
	/// </summary>
	public virtual void StopDragging() {
		SetLayer(X_Assets.AssetLayer);
		_rigidbody.constraints = defaultRigidbodyConstraints;
		anatomy.StopDragging();
		if (!moveable) {
			_rigidbody.isKinematic = true;
		}
		isDragging = false;
	}

	/// <summary>
	/// Stands the asset upright, keeping its yaw, then moves it to the drag layer and freezes
	/// rotation. DoPower is called on each state-changing power that is active, and the body is
	/// made non-kinematic so DragTowards velocities take effect.
	/// </summary>
	public virtual void StartDragging() {
		Erect();
		SetLayer(X_Assets.AssetDragLayer);
		_rigidbody.constraints = RigidbodyConstraints.FreezeRotation;
		anatomy.StartDragging();
		foreach (X_Power aPower in powers.powers) {
			if (aPower is X_StatechangingPower && ((X_StatechangingPower)aPower).isActive) {
				aPower.DoPower();
			}
		}
		_rigidbody.isKinematic = false;
		isDragging = true;
	}

	/// <summary>
	/// Velocity is 17 times the given vector; for example, (0.5, 0, 0) gives 8.5 units per second
	/// along x.
	/// </summary>
	public virtual void DragTowards(Vector3 towards) {
		_rigidbody.velocity = 17f * towards;
	}

	/// <summary>
	/// GetComponentsInChildren includes this object's own transform but skips inactive children by
	/// default, so those keep their old layer.
	/// </summary>
	public void SetLayer(int layerIndex, bool includeChildren = true) {
		gameObject.layer = layerIndex;
		Transform[] childrenTransforms = GetComponentsInChildren<Transform>();
		foreach (Transform aTransform in childrenTransforms) {
			aTransform.gameObject.layer = layerIndex;
		}
	}

	public int GetLayer() {
		return gameObject.layer;
	}

	/// <summary>
	/// Powers and hooks see every collision, the impact sound needs a relative speed above 1, and
	/// the anatomy is told only when the other object is the asset currently being dragged.
	/// </summary>
	public virtual void OnCollisionEnter(Collision hit) {
		if (powers) {
			powers.Collide(hit);
		}
		Core.TriggerHooks(onCollisionEnter, null);
		if (hit.relativeVelocity.magnitude > 1f) {
			if (_audio) {
				_audio.PlaySound("impact");
			}
		}
		if (hit.transform.gameObject.GetComponent<X_Asset>()) {
			X_Asset otherAsset = hit.transform.gameObject.GetComponent<X_Asset>();
			if (game.controls.selectAndDrag.draggedAsset == otherAsset) {
				anatomy.CollideEnter(otherAsset);
			}
		}
	}

	public void OnCollisionExit(Collision hit) {
		if (powers) {
			powers.CollideExit(hit);
		}
		if (hit.transform.gameObject.GetComponent<X_Asset>()) {
			X_Asset otherAsset = hit.transform.gameObject.GetComponent<X_Asset>();
			if (game.controls.selectAndDrag.draggedAsset == otherAsset) {
				anatomy.CollideExit(otherAsset);
			}
		}
	}

	/// <summary>
	/// Hooks fire only when powers exist, because of the early return.
	/// </summary>
	void OnTriggerEnter (Collider hit) {
		if (powers == null) {
			return;
		}
		powers.OnTriggerEnter(hit);
		Core.TriggerHooks(onTriggerEnter, null);
	}

	void OnTriggerExit (Collider hit) {
		if (powers == null) {
			return;
		}
		powers.OnTriggerExit(hit);
	}

	public virtual void Reset() {
	}

	public virtual float FindFlatBelowHeight() {
		return game.assets.FindFlatBelowHeight(transform.position);
	}

	public virtual float FindHoverDragHeight() {
		return heightLine.FindHoverDragHeight();
	}

	/// <summary>
	/// Only flags the equipment as stacked; subclasses may do more.
	/// </summary>
	public virtual void Equip(X_Asset equipment) {
		equipment.isInStack = true;
	}

	public void OnEquip() {
		foreach (X_Power aPower in powers.powers) {
			aPower.OnEquip();
		}
	}

	public void OnUnequip() {
		foreach (X_Power aPower in powers.powers) {
			aPower.OnUnequip();
		}
	}

	/// <summary>
	/// The clone is lifted to hover height, copies this asset's rotation, takes targetScale as its
	/// current, target and created scale, and is then dragged straight away.
	/// </summary>
	public void Clone() {
		X_Asset clonedAsset = game.assets.CloneAsset(this, transform.position, slug, -1, true);
		clonedAsset.transform.position = new Vector3(clonedAsset.transform.position.x, clonedAsset.heightLine.FindHoverDragHeight(), clonedAsset.transform.position.z);
		clonedAsset.NotifyInitialRotation(transform.rotation);
		clonedAsset.SetScale(targetScale, targetScale, targetScale);
		game.controls.selectAndDrag.draggedAsset = clonedAsset;
		game.controls.selectAndDrag.StartDragging(false);
	}

	/// <summary>
	/// Keeps only the yaw, zeroing pitch and roll.
	/// </summary>
	public void Erect() {
		NotifyInitialRotation(Quaternion.Euler(0f, transform.eulerAngles.y, 0f));
	}

	/// <summary>
	/// Glides the editor camera to this asset, resets rotation to identity and clears any partial
	/// snap.
	/// </summary>
	public void Realign() {
		game.controls.cameras.editorCamera.SmoothGoTo(transform.position, game.controls.cameras.editorCamera.transform.rotation, game.controls.cameras.editorCamera.standardZoom);
		NotifyInitialRotation(Quaternion.identity);
		rotationSnapping = 0f;
	}

	/// <summary>
	/// Eases by 15 times deltaTime of the remaining gap each frame, about a quarter at 60 fps.
	/// Unity's Vector3 equality is approximate, so the easing stops once close. The inertia tensor
	/// is recomputed because the shape has changed.
	/// </summary>
	protected virtual void Scaling() {
		if (transform.localScale != targetScale) {
			transform.localScale = Vector3.Lerp(transform.localScale, targetScale, 15f * Time.deltaTime);
			if (_rigidbody != null) {
				_rigidbody.ResetInertiaTensor();
			}
		}
	}

	/// <summary>
	/// Every axis moves by scaleDelta times startScale.x. For example, with startScale 1 and
	/// createdScale 2.9, a delta of 0.2 gives 3.1, which is clamped to 3. Mass then becomes 3 times
	/// weight, health is refilled to 3 times startHitPoints, and both multipliers become 3.
	/// </summary>
	public void ScaleRelatively(float scaleDelta) {
		if (!scaleable) {
			return;
		}
		Vector3 deltaScale = new Vector3(scaleDelta, scaleDelta, scaleDelta);
		createdScale += deltaScale * startScale.x;
		if (createdScale.x < startScale.x / minMaxScale || createdScale.y < startScale.y / minMaxScale || createdScale.z < startScale.z / minMaxScale) {
			createdScale = startScale / minMaxScale;
		}
		if (createdScale.x > startScale.x * minMaxScale || createdScale.y > startScale.y * minMaxScale || createdScale.z > startScale.z * minMaxScale) {
			createdScale = startScale * minMaxScale;
		}
		_rigidbody.mass = (createdScale.x / startScale.x) * weight;
		maxHitpoints = (createdScale.x / startScale.x) * startHitPoints;
		hitpoints = maxHitpoints;
		targetScale = createdScale;
		runSpeedMultiplier = createdScale.x / startScale.x;
		attackPowerMultiplier = createdScale.x / startScale.x;
	}

	/// <summary>
	/// A zero vector for targetScale or createdScale means that the given localScale is used
	/// instead.
	/// </summary>
	public virtual void SetScale(Vector3 localScale, Vector3 targetScale, Vector3 createdScale) {
		transform.localScale = localScale;
		if (targetScale != Vector3.zero) {
			this.targetScale = targetScale;
		}
		else {
			this.targetScale = localScale;
		}
		if (createdScale != Vector3.zero) {
			this.createdScale = createdScale;
		}
		else {
			this.createdScale = localScale;
		}
	}

	public float GetRelativeScale() {
		return createdScale.x / startScale.x;
	}

	/// <summary>
	/// Rotation moves only in whole snap steps around the body centre; with a 15 degree snap,
	/// deltas of 10 and then 8 sum to 18, which turns the asset 15 degrees in the direction of the
	/// latest delta and resets the sum.
	/// </summary>
	public void RotateRelatively(float rotationDelta) {
		Grid currentGrid = game.controls.grid;
		rotationSnapping += rotationDelta;
		if (Mathf.Abs(rotationSnapping) > currentGrid.rotationSnap) {
			rotationSnapping = 0f;
			transform.RotateAround(anatomy.bodyCenter.position, Vector3.up, Mathf.Sign(rotationDelta) * currentGrid.rotationSnap);
		}
		NotifyInitialRotation(transform.rotation);
	}

	/// <summary>
	/// Virtual, so subclasses can react to every rotation change routed through here.
	/// </summary>
	public virtual void NotifyInitialRotation(Quaternion rotation) {
		transform.rotation = rotation;
	}

	public void TestStore() {
		// JsonUtility writes serializable fields only; auto-properties are not included.
		string jsonPlayerData = JsonUtility.ToJson(this);
		Debug.Log(jsonPlayerData);
	}
		
	/// <summary>
	/// Kinematic bodies ignore forces, so a locked asset stays put until UnLock.
	/// </summary>
	public void Lock() {
		_rigidbody.isKinematic = true;
		isLocked = true;
	}

	public void UnLock() {
		_rigidbody.isKinematic = false;
		isLocked = false;
	}

	/// <summary>
	/// The asset is placed at hover height before it is activated, so it does not appear at its old
	/// height.
	/// </summary>
	public void SetActiveAfterOutOfInventory () {
		transform.position = new Vector3(transform.position.x, heightLine.FindHoverDragHeight(), transform.position.z);
		gameObject.SetActive(true);
		game.gui.communityOverlay.NotifyAssetAdded();
	}

	/// <summary>
	/// Deselects first, stops this asset's coroutines, fires hooks, removes powers and then tears
	/// down its helpers. It unregisters as a player asset only when it has a player note.
	/// </summary>
	public virtual void OnRemove() {
		isInStack = false;
		if (game.controls.selectAndDrag.GetSelectedAsset() == this) {
			game.controls.selectAndDrag.SelectAsset(null);
		}
		StopAllCoroutines();
        
        Core.TriggerHooks(onRemove, null);
        
        powers.RemoveAllPowers();

		if (GetComponent<X_Ambassador>()) {
			GetComponent<X_Ambassador>().OnRemove();
		}
		if (actionNote) {
			Destroy(actionNote.gameObject);
		}
		if (actionNoteHelper) {
			Destroy(actionNoteHelper.gameObject);
		}
		if (heightLine) {
			heightLine.OnRemove();
		}
		if (selectionCircle) {
			selectionCircle.OnRemove();
		}
		if (playerNote) {
			game.assets.RemovePlayerAsset(this);
			Destroy(playerNote.gameObject);
		}
	}

	/// <summary>
	/// Removal is deferred by one frame on game's coroutine runner, so it finishes even if this
	/// object's coroutines are stopped.
	/// </summary>
	public void Kill() {
		game.StartCoroutine(KillNextFrame());
	}

	private IEnumerator KillNextFrame() {
		yield return 0;
		game.assets.RemoveAsset(this);
	}
		
	/// <summary>
	/// Reading renderer.material gives the renderer its own material instance, which is then
	/// destroyed.
	/// </summary>
	public void DestroyMaterial() {
		foreach (AssetRenderer assetRenderer in _animation.assetRenderers) {
			assetRenderer.defaultMaterial = null;
			assetRenderer.highlightedMaterial = null;
			Destroy(assetRenderer.renderer.material);
		}
	}

	/// <summary>
	/// Loot is dropped before powers are told about the death.
	/// </summary>
	public virtual void OnDead() {
		DropLoot();	
		powers.OnDead();
	}

	public virtual void OnBlast() {
		powers.OnBlast();
	}

	public virtual void GetPickedUp(X_Asset picker) {
		
	}

	/// <summary>
	/// Healing is capped at startHitPoints; for example, 90 plus 20 with a start of 100 gives 100.
	/// </summary>
	public void GainHealthpoints(float amount) {
		if (isDead) {
			return;
		}
		powers.OnGainHealthpoints(amount);
		hitpoints = Mathf.Min(hitpoints + amount, startHitPoints);
	}

	/// <summary>
	/// The attacker is recorded before the early returns, so even ignored hits update the
	/// attribution. Mounted, invincible, dead and zero-health assets take no damage, and an attack
	/// type listed in immunities is ignored. Health floors at 0; for example, 30 minus 50 gives 0.
	/// </summary>
	public virtual void TakeDamage(float damage, string attackType = "none", X_CharacterAsset damageMaker = null) {
		this.damageMaker = damageMaker;
		if (damageMaker) {
			damageMaker.damageTaker = this;
		}
		if (mountedOnAssetOther) {
			return;
		}
		if (invincible || isDead || hitpoints == 0f) {
			return;
		}
		foreach (string immunity in immunities) {
			if (immunity == attackType) {
				return;
			}
		}
		hitpoints = Mathf.Max(hitpoints - damage, 0f);
		powers.OnTakeDamage(damage, attackType);
		if (_audio) {
			_audio.PlaySound("Take Damage");
		}
		_animation.TakeDamage();
	}

	/// <summary>
	/// The health ratio is truncated to an integer, so a ratio of 2.5 doubles the count while 0.5
	/// gives no loot. Each piece gets a random spin, an upward-only random push within 100 times
	/// multiplyExplosionForce, and random torque. Goodies take this asset's colour and remove
	/// themselves after 5 seconds.
	/// </summary>
	public virtual void DropLoot() {
        float explosiveForce;
        foreach (Loot loot in allLoot) {
			X_Asset lootItem = (X_Asset)game.assets.talnovoAssetBundles.GetLoadedItemBySlug(loot.itemSlug);
			if (lootItem == null) {
				continue;
			}
			int lootCount = loot.amount;
			if (loot.multiplyAmountWithAssetHealth) {
				lootCount *= (int)(maxHitpoints / startHitPoints);
			}
			for (int i = 0; i < lootCount; i++) {
                explosiveForce = 100f * loot.multiplyExplosionForce;
                X_Asset lootInstance = game.assets.AddAsset(lootItem, anatomy.bodyCenter.position, lootItem.slug);
				lootInstance.gameObject.transform.Rotate(UnityEngine.Random.Range(-360f, 360f), UnityEngine.Random.Range(-360f, 360f), UnityEngine.Random.Range(-360f, 360f));
				lootInstance._rigidbody.AddForce(UnityEngine.Random.Range(-explosiveForce, explosiveForce), UnityEngine.Random.Range(0f, explosiveForce), UnityEngine.Random.Range(-explosiveForce, explosiveForce));
				lootInstance._rigidbody.AddTorque(UnityEngine.Random.Range(-explosiveForce, explosiveForce), UnityEngine.Random.Range(-explosiveForce, explosiveForce), UnityEngine.Random.Range(-explosiveForce, explosiveForce));
				if (lootInstance.GetComponent<X_Goodie>()) {
					lootInstance.GetComponent<X_Goodie>().SetColor(mainColor);
					lootInstance.GetComponent<X_Goodie>().RemoveAfterXSeconds(5f);
					
				}
			}
		}
	}

	/// <summary>
	/// The power that fired is passed to the hooks as their single argument.
	/// </summary>
	public void OnDoPower (X_Power power) {
		Core.TriggerHooks(onDoPower, new object[]{ power });
	}

	/// <summary>
	/// A Mount action mounts this asset on the target and hands player control over via
	/// ChangeCurrentPlayerAsset.
	/// </summary>
	public void DoInteractiveAction (PlayerAction.ActionType actionType, X_Asset assetToInteractWith) {
		if (actionType == PlayerAction.ActionType.Custom) {
			DoCustomAction();
		}
		if (actionType == PlayerAction.ActionType.Mount) {
			Mount(assetToInteractWith);
			game.assets.ChangeCurrentPlayerAsset(this, assetToInteractWith);
		}
	}

	public virtual void DoCustomAction() {
	}

}
