using UnityEngine;

/// <summary>
/// Moves a character with a CharacterController made at runtime, and turns the rigidbody collider
/// into a trigger while controls are on.
/// </summary>
public class X_Controls_CharacterController : X_Controls
{
	public CharacterController cc { get; set; }
	private float groundedY;

	[HideInInspector] public Vector3 moveDirection = Vector3.zero;
	[HideInInspector] private Vector3 jumpDirection = Vector3.zero;
	[HideInInspector] public Vector3 gravityDirection = Vector3.zero;
	[HideInInspector] public Vector3 impactDirection = Vector3.zero;
	private float moveSpeed;
	private float ccGravity = .005f;

	//Character controller settings (Defaults)
	private float slopeLimit = 45;
	private float stepOffset = .1f;
	private float skinWith = .005f;
	private float minMoveDistance = .001f;
	
	public override void Initialization(Game game, X_Asset asset) {
		base.Initialization(game, asset);

		groundedY = asset.transform.position.y;
		SetupCC();
	}

	private void SetupCC() {
		//Create character controller
		cc = asset.GetComponent<CharacterController>();
		if(cc == null) {
			//Use body collider height and width
			float height = asset.anatomy.GetHeightBounds() * 2 / asset.transform.localScale.y;
			// The radius is never more than the height.
			float radius = Mathf.Min(asset.anatomy.GetMaxWidthBounds() / asset.transform.localScale.x, height);

			cc = asset.gameObject.AddComponent<CharacterController>();
			cc.height = height;
			cc.radius = radius;
			cc.center = new Vector3(0, height * .5f, 0);
			
			cc.slopeLimit = slopeLimit;
			cc.skinWidth = skinWith;
			cc.minMoveDistance = minMoveDistance;
			
			//Max step offset is height of character controller -> Limit step offset
			if(stepOffset > cc.height) {
				// The step offset is capped at the controller height, so stepOffset, 0.1, is used
				// only for controllers taller than that.
				cc.stepOffset = cc.height;
			}else {
				cc.stepOffset = stepOffset;
			}
		}

		// The controller stays off until StartControls, so it does not fight the rigidbody while
		// in edit mode.
		cc.enabled = false;
	}

	public override void StartControls() {
		base.StartControls();

		// Scale goes back to the created scale, undoing the mount scale from OnMount.
		asset.transform.localScale = asset.createdScale;

		asset._rigidbody.useGravity = false;
		cc.enabled = true;
		// With gravity off and the collider a trigger, only the CharacterController moves the body
		// and collides.
		asset._collider.isTrigger = true;
	}

	public override void StopControls() {
		base.StopControls();

		asset._rigidbody.useGravity = true;
		cc.enabled = false;
		asset._collider.isTrigger = false;

		if(asset.mountedOnAssetOther) {
			// A mounted asset keeps its trigger collider even after controls stop.
			asset._collider.isTrigger = true;
		}
	}

	public override void OnRestoreSnapshot() {
		base.OnRestoreSnapshot();
	}

	public override void OnMount() {
		//Scale asset to mount size
		asset.transform.localScale = asset.targetScale;
	}

	public override void OnDismount() {
		asset._collider.isTrigger = false;
	}

	public override bool CheckControls() {
		// Characters without a character asset never get input.
		return base.CheckControls() && asset.characterAsset;
	}

	public void ccMovement(Vector3 moveDirection, Vector3 moveRotation, float moveSpeed, Transform face) {
		//Move controller
		this.moveSpeed = moveSpeed;

		//Reduce impact force
		impactDirection = Vector3.Lerp(impactDirection, Vector3.zero, 10 * Time.deltaTime);

		//Repositions -> Use anatomy face for rotation
		moveDirection = moveDirection.normalized * moveSpeed;

		//Turn asset
		if(moveRotation != Vector3.zero) {
			// The model faces away from the move direction, so the negated vector is used.
			Quaternion rotation = Quaternion.LookRotation(-moveRotation);

			//Use root skeleton if anatomy body is not defined
			if(face == null) {
				face = asset.transform;
			}
			face.rotation = rotation;
		}

		//Cc gravity and potential movements
		Vector3 combinedMove = gravityDirection + moveDirection + jumpDirection + impactDirection;
		// Values are given per frame at 60 fps and scaled by deltaTime × 60, so speed does not
		// depend on frame rate.
		cc.Move(combinedMove * 60 * Time.deltaTime);

		//Gravity
		if(!cc.isGrounded) {
			// Gravity builds by 0.005 per 60 fps frame while airborne, and is reset to a small
			// downward push once grounded.
			gravityDirection.y -= ccGravity * 60 * Time.deltaTime;
		}else {
			// The ground height is updated only while grounded, so GetGroundedPosition keeps the
			// last floor height during a jump.
			groundedY = asset.transform.position.y;//hack. RCC 
			gravityDirection.y = -ccGravity;
			jumpDirection.y = 0f;
		}
	}

	public Vector3 GetGroundedPosition() {
		//Return ground level position
		return new Vector3(asset.transform.position.x, groundedY, asset.transform.position.z);
	}

	public Vector3 GetGroundedPositionAddingMovementDirection() {
		//Return ground level position
		return (GetGroundedPosition() + asset.transform.TransformDirection(0f, 0f, (-100f/4)*moveSpeed));//approx. 1 sec ahead
	}

	public Vector3 GetNoYPosition() {
		//Return no Y position
		return new Vector3(asset.transform.position.x, 0f, asset.transform.position.z);
	}

	public void ApplyJump(float jumpForce) {
		//Add jump factor
		jumpDirection = new Vector3(0f, jumpForce/50f, 0f);
	}

	public void ApplyImpact(Vector3 impact) {
		//Add impact force
		impactDirection = impact / 100000f;
	}

	public override void OnDead() {
		base.OnDead();
		cc.enabled = false;
	}
}
