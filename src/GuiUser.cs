/*
 * Holds Inspector references to a login panel and a register panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUIUser : Panel
{
	public Login			login;
	public Register			register;
}
