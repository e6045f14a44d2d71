/*
 * Finds the object named _Game on Start and caches its Game component; Pressed has an empty body.
 */
using UnityEngine;

public class BlueprintToggle : MonoBehaviour
{
    private Game game;
    
    private void Start() 
    {
        game = GameObject.Find("_Game").GetComponent<Game>();
    }
    
    public void Pressed()
    {
    }
}
