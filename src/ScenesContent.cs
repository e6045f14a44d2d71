/*
 * Panel subtype with no members of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScenesContent : Panel
{
}
