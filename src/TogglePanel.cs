using UnityEngine;

/// <summary>
/// Panel that is switched on and off with Toggle, Show and Hide.
/// </summary>
public class TogglePanel : Panel
{
}
