/*
 * Serializable pair of a spell name and a target Unity object.
 */
using UnityEngine;

[System.Serializable]
public class MagicSpell {
	
	public string name;
	public Object target;
}
