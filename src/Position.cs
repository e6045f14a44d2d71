/// <summary>
/// Three placement values: middle and two bottom variants, numbered zero to two.
/// </summary>
public enum Position {
	Middle = 0,
	Bottom = 1,
	Bottom02 = 2,
}
