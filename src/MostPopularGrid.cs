/*
 * Subclass with no members, so it behaves exactly as SavegamesGrid does.
 */
using UnityEngine;

public class MostPopularGrid : SavegamesGrid {
}
