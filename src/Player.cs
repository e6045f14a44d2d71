/*
 * Serializable player record of name, object, items, stats and spells.
 */
using UnityEngine;

[System.Serializable]
public class Player {
	
	public string name;
	public GameObject obj;
	public string[] items;
	public int life;
	public float damage;
	public int level;
	public MagicSpell[] spells;
}
