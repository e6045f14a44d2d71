/// <summary>
/// Web view screen orientation, and the screen edge a transition slides in from, where None means
/// no edge.
/// </summary>
public enum UniWebViewOrientation {
	Portrait = 0,
	LandScape = 1,
}

public enum UniWebViewTransitionEdge {
	None = 0,
	Top = 1,
	Left = 2,
	Bottom = 3,
	Right = 4,
}
