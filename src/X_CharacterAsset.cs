/*
 * Drives a character's fighting behaviour. Each frame an AI loop picks a target, chases it with
 * X_Pathfinder steering and switches between the idle, charge and attack states. Attacks triggered
 * by animation either strike in melee or launch projectiles from a ProjectilePool. Update runs its
 * steps in a fixed order: advance the pathfinder timer, choose the state, act on it, clear the
 * collision flag that OnCollisionStay set during physics, then turn the face toward
 * targetFaceRotation. Faction decides who counts as an enemy, which damage is accepted and whether
 * a kill adds or subtracts points.
 */
using System.Collections.Generic;
using UnityEngine;

public class X_CharacterAsset : X_Asset
{
    public enum ActionState
    {
        Idle,
        Charge,
        Attack
    }

    public enum Fraction
    {
        Neutral,
        Good,
        Evil
    }

    public int getPoinzOnDead;
    public Projectile projectile;
    public Fraction fraction;

    /// <summary>
    /// Seconds left before GetNearestPossibleTarget scans again. It is set to a random 1 to 2 s
    /// after each scan, and zeroed when a held target is dropped.
    /// </summary>
    private float targetRefreshTime;
    /// <summary>
    /// The target being chased; attackingTarget is set to it only while it is within melee or
    /// shooting range.
    /// </summary>
    private X_Asset chargingTarget;
    private X_Asset attackingTarget;
    private ProjectilePool projectilePool;
    private X_Pathfinder pathfinder;
    /// <summary>
    /// The rotation that UpdateTargetRotation turns the face toward, at ROTATION_SPEED degrees per
    /// second.
    /// </summary>
    private Quaternion targetFaceRotation;
    /// <summary>
    /// Used both as the turning rate in degrees per second and as the 180 degree yaw that flips
    /// LookRotation toward the local -Z front used for movement and hit rays.
    /// </summary>
    private const float ROTATION_SPEED = 180F;

    public float jumpPower = 1.0f;
    public float movementSpeed = 1.0f;
    public float attackPower = 20.0f;
    public float chargingDistance = 5.0f;
    public float shootingDistance = 5.0f;
    public bool snapToAttack = true;
    public bool aggressive = true;
    public float spawningFrequence = 5;
    List<Vector3> shootingPositions = new List<Vector3>();
    /// <summary>
    /// The largest bounds distance at which a character without a projectile counts as being in
    /// melee range.
    /// </summary>
    float attackingMinOffset = 0.5f;

    public float currentMovementSpeed { get; set; }
    public float speedboost { get; set; }
    public bool isAggressive { get; set; }
    public List<X_Asset> targetsToAttack { get; set; }
    public Transform face { get; set; }
    public Color fractionColor { get; set; }
    public Color fractionColorOpposite { get; set; }
    public ActionState actionState { get; set; }

    /// <summary>
    /// NotifyInitialRotation sets face, which UpdateTargetRotation reads every frame, so it must
    /// run before the first Update. The pathfinder is built only after base initialization.
    /// </summary>
    public override void Initialization(Game game, int id = -1)
    {
        base.Initialization(game, id);

        // Only characters with a projectile prefab get a pool. Shoot relies on it and is reached
        // from TriggerAttackByAnimation only when projectile is set.
        if (projectile != null)
        {
            projectilePool = new ProjectilePool(projectile, game, this);
        }
        speedboost = 1;
        currentMovementSpeed = movementSpeed;
        isAggressive = aggressive;
        targetRefreshTime = 0;
        pathfinder = new X_Pathfinder(this);

        // Keeps the spawn interval at 0.1 or more, so 0 or negative values become 0.1.
        spawningFrequence = Mathf.Max(spawningFrequence, 0.1f);

        NotifyInitialRotation(transform.rotation);

        fractionColor = GetFractionColor();
        fractionColorOpposite = GetFractionColorOpposite(1.0f);
    }

    /// <summary>
    /// Good gets white and Evil near-black. For Neutral the two terms add to 1, 1, 1 in RGB, and
    /// alpha becomes 1.5 times the requested alpha.
    /// </summary>
    public Color GetFractionColor(float alpha = 1.0f)
    {
        if (fraction == Fraction.Evil)
        {
            return new Color(0.05f, 0.05f, 0.05f, alpha);
        }
        else if (fraction == Fraction.Neutral)
        {
            return new Color(0.5f, 0.5f, 0.5f, alpha) + (new Color(1f, 1f, 1f, alpha) / 2);
        }
        else
        {
            return new Color(1f, 1f, 1f, alpha);
        }
    }

    /// <summary>
    /// Mirror of GetFractionColor: Evil gets white and Good near-black. Neutral gets 0.5 + 0.025 =
    /// 0.525 grey per channel.
    /// </summary>
    public Color GetFractionColorOpposite(float alpha)
    {
        if (fraction == Fraction.Evil)
        {
            return new Color(1f, 1f, 1f, alpha);
        }
        else if (fraction == Fraction.Neutral)
        {
            return new Color(0.5f, 0.5f, 0.5f, alpha) + (new Color(0.05f, 0.05f, 0.05f, alpha) / 2);
        }
        else
        {
            return new Color(0.05f, 0.05f, 0.05f, alpha);
        }
    }

    /// <summary>
    /// Returns the pooled character to its configured aggression and removes any speed boost.
    /// </summary>
    public override void Recycle()
    {
        base.Recycle();
        isAggressive = aggressive;
        speedboost = 1;
    }

    /// <summary>
    /// Freezing rotation keeps physics from tipping the character over. Storing it as
    /// defaultRigidbodyConstraints makes the frozen rotation the baseline value.
    /// </summary>
    protected override void RigidbodyInitialization()
    {
        base.RigidbodyInitialization();
        _rigidbody.constraints = RigidbodyConstraints.FreezeRotation;
        defaultRigidbodyConstraints = _rigidbody.constraints;
    }

    /// <summary>
    /// Resets animation and AI state after a snapshot is restored. Pooled projectiles are cleared
    /// and the animator is rebound. Idle plays only if the controller has an idle parameter. Both
    /// targets are forgotten so the AI rescans.
    /// </summary>
    public override void OnRestoreSnapshot()
    {
        base.OnRestoreSnapshot();

        if (projectilePool != null)
            projectilePool.ClearPool();
        _animation.animator.Rebind();
        if (_animation.HasParameter("idle"))
        {
            _animation.PlayAnimation("idle");
            _animation.animator.SetFloat("Forward", 0);
            actionState = ActionState.Idle;
        }
        speedboost = 1;
        isAggressive = aggressive;
        attackingTarget = null;
        chargingTarget = null;
    }

    public override void Update()
    {
        base.Update();

        if (isDead)
        {
            return;
        }

        if (mountedOnAssetOther != null) {
            return;
        }

        // Outside the two play substates, the character drops to idle every frame and runs no AI.
        if (game.gui.guiSubState != GuiSubState.editorPlay && game.gui.guiSubState != GuiSubState.playPlay)
        {
            GoIdle();
            return;
        }

        // A non-aggressive character stands still until TakeDamage turns aggression on.
        if (!isAggressive)
        {
            return;
        }

        // The current player asset is excluded from AI steering.
        if (this == game.assets.currentPlayerAsset)
        {
            return;
        }

        // The timer must advance before KIDoAttackingState calls GetDirectionTo. The collision
        // flag is cleared only after the steering has read it.
        pathfinder.UpdateTime();
        KICheckAttackingState();
        KIDoAttackingState();
        pathfinder.ResetCollision();
        UpdateTargetRotation();
    }

    /// <summary>
    /// Passes side contacts with other assets to the pathfinder. Contacts whose normal points
    /// mostly along +Y are ignored, for example a normal of (0.2, 0.9, 0.1), so standing on an
    /// asset does not cause detours.
    /// </summary>
    void OnCollisionStay(Collision collision) 
    {
        if (collision.gameObject.layer != X_Assets.AssetLayer) {
            return;
        }
        
        Vector3 collisionNormal = collision.contacts[0].normal;
        if (collisionNormal.y > Mathf.Abs(collisionNormal.x) && collisionNormal.y > Mathf.Abs(collisionNormal.z)) {
            return;
        }

        pathfinder.notifyCollision(collision);
    }

    /// <summary>
    /// Movement speed follows the X scale ratio. For example, movementSpeed 1 with startScale.x 1
    /// and targetScale.x 2 gives 2.
    /// </summary>
    public override void SetScale(Vector3 localScale, Vector3 targetScale, Vector3 createdScale)
    {
        base.SetScale(localScale, targetScale, createdScale);

        currentMovementSpeed = movementSpeed * (targetScale.x / startScale.x);
    }

    /// <summary>
    /// Each frame, the scale closes 15 * deltaTime of the remaining gap to targetScale. The inertia
    /// tensor is reset so physics matches the new size. Speed is taken from the target scale, not
    /// the current one.
    /// </summary>
    protected override void Scaling()
    {
        if (transform.localScale != targetScale)
        {
            transform.localScale = Vector3.Lerp(transform.localScale, targetScale, 15f * Time.deltaTime);
            if (_rigidbody != null)
            {
                _rigidbody.ResetInertiaTensor();
            }
            currentMovementSpeed = movementSpeed * (targetScale.x / startScale.x);
        }
    }

    public override void NotifyInitialRotation(Quaternion rotation)
    {
        base.NotifyInitialRotation(rotation);

        // Falls back to the root transform when the anatomy has no separate face.
        face = anatomy.face ? anatomy.face : transform;
        targetFaceRotation = face.transform.rotation;
    }

    /// <summary>
    /// Characters without a projectile strike with Hit, and those with one fire with Shoot. The
    /// attack sound plays in both cases.
    /// </summary>
    public void TriggerAttackByAnimation()
    {
        if (projectile == null)
        {
            Hit();
        }
        else
        {
            Shoot();
        }
        _audio.PlaySound("attack");
    }

    /// <summary>
    /// Killing a character of the player's own faction subtracts points. With getPoinzOnDead 10, a
    /// same-faction kill gives -10 and any other kill gives +10.
    /// </summary>
    public override void DropLoot()
    {
        base.DropLoot();

        X_CharacterAsset playerCharacterAsset = game.assets.currentPlayerAsset.GetComponent<X_CharacterAsset>();
        int poinzFactor = (playerCharacterAsset && playerCharacterAsset.fraction == fraction) ? -1 : 1;
        game.controls.gameMechanics.DoPoinzBig(poinzFactor * getPoinzOnDead);
    }

    /// <summary>
    /// Uses the AI's attacking target when there is one. Otherwise it casts three rays and damages
    /// the X_Asset found by the last ray that hit.
    /// </summary>
    public void Hit()
    {
        X_Asset targetHit = null;
        Vector3 attackDirection = Vector3.zero;

        if (attackingTarget){
            targetHit = attackingTarget;
        }
        else{
            // Rays start halfway between the body centre and the pivot. Each reaches attackLength,
            // five times the widest bound, along local -Z, with the side rays shifted sideways by
            // half of it. A width of 1 gives rays 5 long, fanned 2.5 to each side. Because the
            // centre ray comes last, a centre hit overrides side hits, and attackDirection ends as
            // the centre ray's direction.
            float attackLength = anatomy.GetMaxWidthBounds() * 5f;
            float[] attackOffsets = new float[] {-attackLength, attackLength, 0};
            foreach (float attackOffset in attackOffsets) {
                RaycastHit hit;
                Vector3 start = ((anatomy.bodyCenter.position + transform.position) / 2);
                Vector3 end = start + transform.TransformDirection(attackOffset / 2, 0, -attackLength);
                attackDirection = Vector3.Normalize(end - start);
                Debug.DrawLine(start, end, Color.red);
                if (Physics.Linecast(start, end, out hit)) {
                    targetHit = hit.transform.GetComponent<X_Asset>();
                }
            }
        }
        
        if (targetHit)
        {
            // The character snaps to face a target only when it is a character of another faction.
            if (snapToAttack && targetHit.GetComponent<X_CharacterAsset>()  && targetHit.GetComponent<X_CharacterAsset>().fraction != fraction) {
                FaceTarget(targetHit.anatomy.bodyCenter.position);
            }

            targetHit.TakeDamage(attackPower * attackPowerMultiplier, "none", this.characterAsset);

            // Only non-character, non-invincible targets are pushed, with a force 2000 times the
            // damage dealt along the attack direction.
            bool isNonCharacter = !targetHit.GetComponent<X_CharacterAsset>();
            if (isNonCharacter && !targetHit.invincible)
            {
                targetHit._rigidbody.AddForce(Vector3.Normalize(attackDirection) * attackPower * attackPowerMultiplier * 2000);
            }
            targetHit._audio.PlaySound("getattacked");
        }
    }

    /// <summary>
    /// Player shots aim at the nearest enemy found by PlayerShootSnap and turn the face toward it.
    /// AI shots aim at the attacking target's body centre.
    /// </summary>
    public void Shoot()
    {
        Transform target = null;
        if (this == game.assets.currentPlayerAsset)
        {
            target = PlayerShootSnap();
            if (target)
            {
                FaceTarget(target.position);
            }
        }
        else
        {
            target = attackingTarget ? attackingTarget.anatomy.bodyCenter : null;
        }

        GameObject projectilePrefab = projectile.gameObject;

        // One projectile is fired per muzzle. First-person muzzle positions are used while the
        // first-person model is active, otherwise the muzzle transforms, and the body centre when
        // neither gives any.
        shootingPositions = new List<Vector3>();
        if (_animation.modelFirstperson && _animation.modelFirstperson.gameObject.activeSelf) {
            foreach (Vector3 patternPosition in anatomy.muzzlesFirstpersonPositions) {
                shootingPositions.Add(patternPosition);
            }
        } else {
            for (int i = 0; i < anatomy.muzzles.Length; i++) {
                shootingPositions.Add(anatomy.muzzles[i].position);
            }
        }
        if (shootingPositions.Count == 0) {
            shootingPositions.Add(anatomy.bodyCenter.position);
        }
        foreach (Vector3 shootingPosition in shootingPositions) {
            Projectile projectile = projectilePool.GetPooledObject();
            // Projectile size follows the ratio of the scale the character was created at to its
            // start scale.
            float sizeFactor = createdScale.x / startScale.x;
            // An AI character with no target fires nothing, while the player may fire without one.
            if (this != game.assets.currentPlayerAsset && target == null) {
                return;
            }
            projectile.InitProjectile(shootingPosition, sizeFactor, this, target);
        }
    }

    /// <summary>
    /// Returns null when snapping is off. Otherwise it casts seven rays from the body centre with
    /// sideways offsets from -3 to +3 times attackLength and a reach of ten times attackLength
    /// along local -Z. It returns the body centre of the nearest character of another faction that
    /// any ray hit.
    /// </summary>
    private Transform PlayerShootSnap()
    {
        if (!snapToAttack)
        {
            return null;
        }

        List<X_CharacterAsset> targets = new List<X_CharacterAsset>();
        float attackLength = anatomy.GetMaxWidthBounds() * 5f;
        float[] attackOffsets = new float[] {-3 * attackLength, -2 * attackLength, -attackLength, 0  ,attackLength, 2 * attackLength, 3 * attackLength};
        foreach (float attackOffset in attackOffsets) {
            RaycastHit hit;
            Vector3 start = anatomy.bodyCenter.position;
            Vector3 end = start + transform.TransformDirection(attackOffset, 0, -attackLength * 10);
            Debug.DrawLine(start, end, Color.yellow);
            if (Physics.Linecast(start, end, out hit) && hit.transform.GetComponent<X_CharacterAsset>()) {
                targets.Add(hit.transform.GetComponent<X_CharacterAsset>());
            }
        }
        X_CharacterAsset nearestTarget = null;
        foreach (X_CharacterAsset target in targets)
        {
            // A closer hit replaces the current choice only if it belongs to another faction, so
            // same-faction hits are skipped.
            if (nearestTarget == null || Vector3.Distance(transform.position, target.transform.position) < Vector3.Distance(transform.position, nearestTarget.transform.position)) {
                if (target.fraction != fraction)
                {
                    nearestTarget = target;
                }
            }
        }
        if (nearestTarget) {
            return nearestTarget.anatomy.bodyCenter;
        }
        return null;
    }

    /// <summary>
    /// With no charging target the character idles. A target within attack range means attack;
    /// otherwise the character charges.
    /// </summary>
    private void KICheckAttackingState()
    {
        if (KIGetChargingTarget() != null)
        {
            if (KIGetAttackingTarget() != null)
            {
                GoAttack();
            }
            else
            {
                GoCharge();
            }
        }
        else
        {
            GoIdle();
        }
    }

    private void KIDoAttackingState()
    {
        if (actionState == ActionState.Charge)
        {
            KICharging();
        }
        else if (actionState == ActionState.Attack)
        {
            KIAttacking();
        }
    }

    /// <summary>
    /// Holds the current target while it is active, alive and closer than twice chargingDistance,
    /// which is 10 for chargingDistance 5. Losing the target zeroes the refresh timer so a new scan
    /// happens at once.
    /// </summary>
    private X_Asset KIGetChargingTarget()
    {
        float chargingDistanceFactor = 1;

        if (chargingTarget && chargingTarget.gameObject.activeInHierarchy && !chargingTarget.isDead && Vector3.Distance(transform.position, chargingTarget.transform.position) < chargingDistanceFactor * 2 * chargingDistance)  
        {
            return chargingTarget;
        }
        else if (chargingTarget)
        {
            targetRefreshTime = 0;
            chargingTarget = null;
        }
        chargingTarget = GetNearestPossibleTarget();
        return chargingTarget;
    }

    /// <summary>
    /// Melee characters attack when the bounds distance is below attackingMinOffset; projectile
    /// users attack when it is below shootingDistance.
    /// </summary>
    private X_Asset KIGetAttackingTarget()
    {
        float minBoundsDistance = anatomy.GetBoundsDistance(chargingTarget);
        if ( (projectile == null && minBoundsDistance < attackingMinOffset) || (projectile != null && minBoundsDistance < shootingDistance) ) {
            attackingTarget = chargingTarget;
        } else {
            attackingTarget = null;
        }
        return attackingTarget;
    }

    /// <summary>
    /// A set damageMaker takes priority when it is closer than twice chargingDistance, and it is
    /// consumed so it is used only once. Otherwise the full scan runs at most once every random 1
    /// to 2 s, and between scans the current chargingTarget is returned unchanged.
    /// </summary>
    private X_Asset GetNearestPossibleTarget() 
    {
        X_Asset target = null;
        if (this.damageMaker && Vector3.Distance(transform.position, damageMaker.transform.position) < chargingDistance * 2)
        {
            target = this.damageMaker;
            this.damageMaker = null;
            return target;
        }
        if (targetRefreshTime > 0)
        {
            targetRefreshTime -= Time.deltaTime;
            return chargingTarget;
        }

        UpdateTargetsList();
        float minDistance = Mathf.Infinity;
        foreach (X_Asset possibleTarget in targetsToAttack)
        {
            float distance = Vector3.Distance(transform.position, possibleTarget.transform.position);
            if (distance < minDistance)
            {
                // Idle characters only notice targets within chargingDistance, while charging or
                // attacking ones accept targets up to twice that. getAlwaysCharged targets are
                // accepted at any distance.
                if ((actionState == ActionState.Idle && distance < chargingDistance) || (actionState != ActionState.Idle && distance < (chargingDistance * 2)) || possibleTarget.getAlwaysCharged)
                {
                    // Moving both onto layer 0 takes them out of the asset-layer mask, so the line
                    // cast only reports other assets blocking the view. Both go back to the asset
                    // layer afterwards.
                    this.characterAsset.SetLayer(0, true);
                    possibleTarget.SetLayer(0, true);
                    if (!Physics.Linecast(this.characterAsset.anatomy.bodyCenter.position, possibleTarget.anatomy.bodyCenter.position, (1<<X_Assets.AssetLayer)))
                    {
                        target = possibleTarget;
                        minDistance = distance;
                    }
                    this.characterAsset.SetLayer(X_Assets.AssetLayer, true);
                    possibleTarget.SetLayer(X_Assets.AssetLayer, true);
                }
            }
        }

        targetRefreshTime = Random.Range(1.0f, 2.0f);

        return target;
    }

    /// <summary>
    /// Recreates targetsToAttack empty, then lets each X_AttackTarget power run
    /// AddIndividualTargets.
    /// </summary>
    private List<X_Asset> UpdateTargetsList()
    {
        targetsToAttack = new List<X_Asset>();
        foreach (X_Power power in powers.powers)
        {
            if (power is X_AttackTarget)
            {
                X_AttackTarget attackTarget = ((X_AttackTarget)power);
                attackTarget.AddIndividualTargets();
            }
        }
        return targetsToAttack;
    }

    /// <summary>
    /// Moves along local -Z at a quarter of currentMovementSpeed per second, times speedboost;
    /// speed 4 with boost 1 gives 1 unit per second. Near an abyss the face snaps to the escape
    /// direction instead of turning gradually.
    /// </summary>
    private void KICharging()
    {
        Vector3 movementTarget = pathfinder.GetDirectionTo(chargingTarget, true);
        if (pathfinder.IsAbyss()) {
            FaceTarget(movementTarget);
        }
        SetTargetRotation(movementTarget);
        transform.Translate(0, 0, -currentMovementSpeed * 0.25f * Time.deltaTime * speedboost);
    }

    /// <summary>
    /// While attacking, the character stays in place and snaps to the steering direction, with no
    /// abyss check.
    /// </summary>
    private void KIAttacking()
    {
        FaceTarget(pathfinder.GetDirectionTo(chargingTarget, false));
    }

    /// <summary>
    /// Turns at most 180 degrees per second, so a 90 degree turn takes half a second.
    /// </summary>
    private void UpdateTargetRotation() {
        if (face.transform.rotation == targetFaceRotation) {
            return;
        }
        face.transform.rotation = Quaternion.RotateTowards(face.transform.rotation, targetFaceRotation, Time.deltaTime * ROTATION_SPEED);
    }

    /// <summary>
    /// The target point is flattened to the face's height so only yaw changes, and the extra 180
    /// degree yaw points the local -Z front at it.
    /// </summary>
    private void SetTargetRotation(Vector3 facingTarget) {
        targetFaceRotation = Quaternion.LookRotation(new Vector3(facingTarget.x, face.position.y, facingTarget.z) - face.position) * Quaternion.Euler(0f, ROTATION_SPEED, 0f);
    }

    /// <summary>
    /// Same rotation as SetTargetRotation, but applied at once instead of eased.
    /// </summary>
    private void FaceTarget(Vector3 facingTarget)
    {
        targetFaceRotation = Quaternion.LookRotation(new Vector3(facingTarget.x, face.position.y, facingTarget.z) - face.position) * Quaternion.Euler(0f, ROTATION_SPEED, 0f);
        face.transform.rotation = targetFaceRotation;
    }

    /// <summary>
    /// Damage from the same faction is ignored entirely. Damage from another faction, or with no
    /// damageMaker, is applied and makes the character aggressive.
    /// </summary>
    public override void TakeDamage(float damage, string attackType = "none", X_CharacterAsset damageMaker = null)
    {
        if ((damageMaker && damageMaker.fraction != this.fraction) || damageMaker == null) {
            isAggressive = true;
            base.TakeDamage(damage, attackType, damageMaker);
        }
    }

    /// <summary>
    /// Each Go method returns early when already in its state, so calling it every frame does not
    /// restart the animation.
    /// </summary>
    public void GoCharge()
    {
        if (actionState == ActionState.Charge)
             return;
        actionState = ActionState.Charge;
        _animation.PlayAnimation("idle");
        // Charging reuses the idle clip and drives the Forward parameter with the movement speed.
        _animation.animator.SetFloat("Forward", currentMovementSpeed);
        _animation.LockTakeDamageAnimation(false);
    }

    public void GoAttack()
    {
        if (actionState == ActionState.Attack)
             return;
        _animation.LockTakeDamageAnimation(true);
        actionState = ActionState.Attack;
        _animation.PlayAnimation("attack");
    }

    public void GoIdle()
    {
        if (actionState == ActionState.Idle)
             return;
        _animation.LockTakeDamageAnimation(false);
        actionState = ActionState.Idle;
        _animation.PlayAnimation("idle");
        _animation.animator.SetFloat("Forward", 0);
        // Aggression set by TakeDamage lasts only until the character goes idle, when it returns
        // to the configured default.
        isAggressive = aggressive;
    }
}
