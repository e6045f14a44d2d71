/*
 * X_Skeleton subclass with no members, so it reuses the skeleton's death effect.
 */
using UnityEngine;
using UnityEngine.UI;
public class X_SkeletonDemon : X_Skeleton
{




}
