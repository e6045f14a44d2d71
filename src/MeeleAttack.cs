/*
 * Adds nothing to Attack; X_Attack checks for it to choose its lunge animation.
 */
using UnityEngine;

public class MeeleAttack : Attack {

}
