/*
 * Subclass with no members, so it behaves exactly as SavegamesHolder does.
 */
using UnityEngine;

public class MostPopularHolder : SavegamesHolder{
}
