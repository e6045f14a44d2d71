/*
 * Each frame, fades a renderer's emission colour and a light's colour together between black and
 * their bright values.
 */
using UnityEngine;

public class YRLightfont : MonoBehaviour {

	public Renderer font;
	public Light light;

        public Color fontBright;
        public Color lightBright;

        void Update () {
                // PingPong(t, 1) rises from 0 to 1 and falls back every two seconds; at t = 1.5 it
                // gives 0.5, halfway.
                Color fontColor = Color.Lerp (Color.black, fontBright, Mathf.PingPong (Time.time, 1));
                Color lightColor = Color.Lerp (Color.black, lightBright, Mathf.PingPong (Time.time, 1));

                font.material.SetColor ("_EmissionColor", fontColor);

                light.color = lightColor;
        }
}
