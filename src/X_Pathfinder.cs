/*
 * Steers a character toward a target around other assets and away from drops, returning a point
 * one unit ahead in the chosen horizontal direction. The direction is cached and recomputed only
 * on the frame UpdateTime resets its timer, about every half second. A collision reported through
 * notifyCollision, or an asset found in the way by rays cast from the character's bounds, turns
 * the direction 30 degrees per recompute. The side to turn is picked once per obstacle. The owner
 * must call ResetCollision after each frame's use.
 */
using UnityEngine;

public class X_Pathfinder
{
    private X_CharacterAsset characterAsset;
    private Vector3 currentDirection;
    private GameObject currentObstacle;
    private LayerMask assetLayerMask;
    private LayerMask assetAndGroundLayerMask;
    /// <summary>
    /// Ray reach for obstacle checks: twice the largest bound, fixed at construction.
    /// </summary>
    private float detectionDistance;
    /// <summary>
    /// Downward reach for the ground check: five times the height bound, fixed at construction.
    /// </summary>
    private float abyssDistance;
    /// <summary>
    /// The side to turn around the current obstacle. It is kept until a different obstacle is met,
    /// so the character does not flip back and forth.
    /// </summary>
    private bool isTurningRight;

    private bool isColliding;
    private bool isAbyss;

    private Vector3 collisionNormal;
    private GameObject collidingObj;

    /// <summary>
    /// The four corners and the centre of the bounds face that points along a direction, filled by
    /// ReloadBoundPoints.
    /// </summary>
    private Vector3[] boundPoints;

    private float updateTimer;
    private const float UPDATE_INTERVAL = 0.5f;
    private const float DIR_CHANGE = 30;

    public X_Pathfinder(X_CharacterAsset characterAsset)
    {
        this.characterAsset = characterAsset;
        assetLayerMask = 1 << X_Assets.AssetLayer;
        int groundLayerMask = (1 << X_Assets.GroundLayer);

        assetAndGroundLayerMask =  assetLayerMask | groundLayerMask;
        detectionDistance = 2 * characterAsset.anatomy.GetMaxBounds();
        abyssDistance = 5 * characterAsset.anatomy.GetHeightBounds();

        currentObstacle = null;
        isColliding = false;
        isAbyss = false;

        boundPoints = new Vector3[5];

        updateTimer = 0;
    }

    /// <summary>
    /// Picks the bounds face on the larger horizontal axis of dir, inset by 0.1 so rays start just
    /// inside it, and lifts the bottom corners 0.1 off the floor. For dir (1, 0, 0.5), x dominates
    /// and all points use max.x - 0.1.
    /// </summary>
    private void ReloadBoundPoints(Vector3 dir) {
        Vector3 min = characterAsset._collider.bounds.min;
        Vector3 max = characterAsset._collider.bounds.max;
        Vector3 center = 0.5f * (min + max);
        min.y += 0.1f;

        if (Mathf.Abs(dir.x) > Mathf.Abs(dir.z)) {
            float x = (dir.x > 0) ? (max.x - 0.1f) : (min.x + 0.1f);
            boundPoints[0] = new Vector3(x, min.y, min.z);
            boundPoints[1] = new Vector3(x, min.y, max.z);
            boundPoints[2] = new Vector3(x, max.y, min.z);
            boundPoints[3] = new Vector3(x, max.y, max.z);
            boundPoints[4] = new Vector3(x, center.y, center.z);
        } else {
            float z = (dir.z > 0) ? (max.z - 0.1f) : (min.z + 0.1f);
            boundPoints[0] = new Vector3(min.x, min.y, z);
            boundPoints[1] = new Vector3(max.x, min.y, z);
            boundPoints[2] = new Vector3(min.x, max.y, z);
            boundPoints[3] = new Vector3(max.x, max.y, z);
            boundPoints[4] = new Vector3(center.x, center.y, z);
        }
    }

    public Vector3 GetDirectionTo(X_Asset targetAsset, bool checkAbyss)
    {
        Vector3 targetPosition = targetAsset.anatomy.bodyCenter.position;
        Vector3 assetPosition = characterAsset.transform.position;
        Vector3 attackerPosition = characterAsset.anatomy.bodyCenter.position;

        // A zero direction, as on first use, starts pointing straight at the target on the
        // horizontal plane.
        if (currentDirection.magnitude == 0) {
            currentDirection = Vector3.Normalize(new Vector3(targetPosition.x - assetPosition.x, 0, targetPosition.z - assetPosition.z));
        }

        // The timer equals UPDATE_INTERVAL only on the frame UpdateTime reset it, so all other
        // frames reuse the cached direction.
        if (updateTimer < UPDATE_INTERVAL)  {
            return assetPosition + new Vector3(currentDirection.x, 0, currentDirection.z);
        }
        
        if (isColliding) {    
            if (currentObstacle != collidingObj) {
                currentObstacle = collidingObj;
                // coll.x * dir.z - coll.y * dir.x is the 2D cross term and the dot product the
                // cosine. A negative Atan2 angle therefore selects a turn of -30 degrees about the
                // up axis.
                Vector2 coll = Vector3.Normalize(new Vector2(collisionNormal.x, collisionNormal.z));
                float positiveVectorScaling = Vector3.Dot(coll, new Vector2(currentDirection.x, currentDirection.z));
                float oppositeVectorScaling = (coll.x * currentDirection.z) - (coll.y * currentDirection.x);
                float turningAngle = Mathf.Atan2(oppositeVectorScaling, positiveVectorScaling);
                isTurningRight = (turningAngle < 0);
            }
            
            currentDirection = Vector3.Normalize(Quaternion.AngleAxis(isTurningRight ? -DIR_CHANGE : DIR_CHANGE, Vector3.up) * currentDirection);
        }
        else {
            // Layer 0 removes the mover and the target from the asset mask, so rays can only hit
            // other assets.
            this.characterAsset.SetLayer(0, true);
            targetAsset.SetLayer(0, true);
            
            bool targetHit = false;
            RaycastHit hitToTarget = new RaycastHit();    

            ReloadBoundPoints(targetPosition - assetPosition);
            if (checkAbyss) {
                // When there is no ground or asset below the point ahead within abyssDistance, the
                // direction reverses, and layers are restored before the early return.
                CheckAbyss(attackerPosition, hitToTarget);
                if (isAbyss) {
                    currentDirection = -currentDirection;
                    this.characterAsset.SetLayer(X_Assets.AssetLayer, true);
                    targetAsset.SetLayer(X_Assets.AssetLayer, true);
                    return assetPosition + new Vector3(currentDirection.x, 0, currentDirection.z);
                }
                isAbyss = false;
            }

            // Checking direction to target:
            foreach (Vector3 positionToCheck in boundPoints) {
                Vector3 dirToTarget = Vector3.Normalize(targetPosition - positionToCheck);
                Debug.DrawRay(positionToCheck, dirToTarget * detectionDistance, Color.green, 0.1f, false);
                // A hit means another asset lies within detectionDistance between a bound point
                // and the target; one hit is enough.
                targetHit = Physics.Raycast(positionToCheck, dirToTarget, out hitToTarget, detectionDistance, assetLayerMask);
                if (targetHit) {
                    break;
                }
            }

            bool obstacleFound = false;
            RaycastHit hitToObstacle = new RaycastHit();   

            // Checking current direction:
            ReloadBoundPoints(currentDirection);
            // The current heading is checked only when the way to the target is blocked; if the
            // heading is clear, it is kept.
            if (targetHit) {
                foreach (Vector3 positionToCheck in boundPoints) {
                    Debug.DrawRay(positionToCheck, currentDirection * detectionDistance, Color.red, 0.1f, false);
                    obstacleFound = Physics.Raycast(positionToCheck, currentDirection, out hitToObstacle, detectionDistance, assetLayerMask);
                    if (obstacleFound) {
                        break;
                    }
                }
            }

            // Layers must be restored on every path, so this happens before the direction is
            // updated.
            this.characterAsset.SetLayer(X_Assets.AssetLayer, true);
            targetAsset.SetLayer(X_Assets.AssetLayer, true);

            // If target not found, set new direction towards target:
            if (!targetHit) {
                currentDirection = Vector3.Normalize(new Vector3(targetPosition.x - assetPosition.x, 0, targetPosition.z - assetPosition.z));
            }            
            // If obstacle was found, set new direction depending of the obstacle and the direction to target:
            else if (obstacleFound) {
                // Uses the same side choice as the contact branch, but with the ray hit's normal.
                if (currentObstacle != hitToObstacle.collider.gameObject) {
                    currentObstacle = hitToObstacle.collider.gameObject;
                    Vector2 coll = Vector3.Normalize(new Vector2(hitToObstacle.normal.x, hitToObstacle.normal.z));
                    float positiveVectorScaling = Vector3.Dot(coll, new Vector2(currentDirection.x, currentDirection.z));
                    float oppositeVectorScaling = (coll.x * currentDirection.z) - (coll.y * currentDirection.x);
                    float turningAngle = Mathf.Atan2(oppositeVectorScaling, positiveVectorScaling);
                    isTurningRight = (turningAngle < 0);
                }
                
                currentDirection = Vector3.Normalize(Quaternion.AngleAxis(isTurningRight ? -DIR_CHANGE : DIR_CHANGE, Vector3.up) * currentDirection);
            }
        }
        return assetPosition + new Vector3(currentDirection.x, 0, currentDirection.z);
    }

    /// <summary>
    /// Looks ahead along local -Z, the direction of travel, by half a second of charge speed plus
    /// the widest bound. Speed 4 with boost 1 gives 0.5 plus the width.
    /// </summary>
    private void CheckAbyss(Vector3 bodyCenter, RaycastHit targetHit) {
        float movementSpeed = characterAsset.currentMovementSpeed * 0.25f * 0.5f * characterAsset.speedboost;
        Vector3 nextPosition = bodyCenter + -characterAsset.transform.forward * (movementSpeed + characterAsset.anatomy.GetMaxWidthBounds());
        Debug.DrawRay(nextPosition, Vector3.down * abyssDistance , Color.yellow, 0.1f, false);
        isAbyss = (!Physics.Raycast(nextPosition, Vector3.down, out targetHit, abyssDistance, assetAndGroundLayerMask));
    }

    /// <summary>
    /// Counts down and wraps to UPDATE_INTERVAL once it reaches zero, so 0.02 minus a 0.03 frame
    /// gives -0.01 and is reset to 0.5. Starting from 0, the first call resets it, so the first
    /// direction is computed at once.
    /// </summary>
    public void UpdateTime() {
        updateTimer -= Time.deltaTime;
        if (updateTimer <= 0) {
            updateTimer = UPDATE_INTERVAL;
        }
    }

    /// <summary>
    /// Called after each frame's steering, so only contacts reported since then count.
    /// </summary>
    public void ResetCollision() {
        isColliding = false;
    }

    /// <summary>
    /// Keeps only the first contact's normal and the latest colliding object.
    /// </summary>
    public void notifyCollision(Collision coll) {
        isColliding = true;
        collisionNormal = coll.contacts[0].normal;
        collidingObj = coll.collider.gameObject;
    }

    public bool IsAbyss() {
        return isAbyss;
    }
}
