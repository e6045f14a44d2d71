/// <summary>
/// Three phases of an attack animation: engage, retreat and passive.
/// </summary>
public enum AttackAnimationState {
	Engage = 0,
	Retreat = 1,
	Passive = 2,
}
