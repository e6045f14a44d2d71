using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A Panel subclass that adds no members of its own.
/// </summary>
public class InviteAFriendPanel : Panel
{
}
