/*
 * Component with no members, so it adds no behaviour to its GameObject.
 */
using UnityEngine;

public class Score : MonoBehaviour
{
	
}
