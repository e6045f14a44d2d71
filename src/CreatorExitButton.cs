/*
 * Exit calls Application.Quit, which the Unity editor ignores.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreatorExitButton : MonoBehaviour 
{
	public void Exit()
	{
		Application.Quit();
	}
}
