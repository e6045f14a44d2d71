using UnityEngine;

/// <summary>
/// This class is meant to be extended so it can listen to Orientation change events!
/// </summary>
public class OrientationChangeListener : MonoBehaviour {

    protected Game game;
    bool isPortrait;

    protected virtual void Awake () {
        game = GameObject.Find("_Game").GetComponent<Game>();
    }

    void Update()
    {
        if (isPortrait != game.IsPortrait ()) 
        {
            isPortrait = game.IsPortrait();
            OnOrientationChange();   
        }
    }

    protected virtual void OnOrientationChange(){
    
    }
}
