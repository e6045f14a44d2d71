/*
 * Pulses the emission colour of the material on a renderer under sphereInside, from black to grey
 * and back, every two seconds.
 */
using UnityEngine;


//--------------------
public class X_Barrel_Explosive : X_Asset {
    //--------------------
    
    private Material material;
    public Transform sphereInside;
    
    //--------------------
    public X_Barrel_Explosive(){
    }
    //--------------------
    override protected void InitializationChild(){
        material = sphereInside.GetComponentInChildren<Renderer>().material;
        
    }

    //--------------------
    override protected void UpdateChild(){
        // PingPong climbs from 0 to 1 and falls back; at time 1.5 it gives 0.5.
        var lerp = Mathf.PingPong(Time.time, 1);
        Color color = Color.grey * Mathf.LinearToGammaSpace(lerp);
        material.SetColor("_EmissionColor", color);
    }

}
