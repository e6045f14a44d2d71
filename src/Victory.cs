using UnityEngine;

/// <summary>
/// Win screen, the twin of Failure; all behaviour comes from GameStatus.
/// </summary>
public class Victory : GameStatus
{
}
