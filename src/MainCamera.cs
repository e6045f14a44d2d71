/*
 * Camera subclass that adds a volume value; its Update does nothing.
 */
using UnityEngine;

public class MainCamera : TalnovoCamera {

    public float volume = 1f;


    void Update()
    {
    }
}
