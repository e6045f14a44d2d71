/*
 * Shows frames per second in the sibling Text, averaged over the most recent frame times.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class FPSDisplay : MonoBehaviour
{
    [HideInInspector]
    public Game game;
    private Text text;
    private List<float> times;

    public void Initialization(Game game)
    {
        this.game = game;
    }

    private void Start()
    {
        this.text = GetComponent<Text>();
        this.times = new List<float>();
    }
    private void Update()
    {
        this.times.Add(Time.deltaTime);

        // Add more samples to keep the average more stable
        if (this.times.Count > 200)
        {
            // Caps the window at 200 samples by dropping the oldest one.
            this.times.RemoveAt(0);
        }

        float averagedTime = 0.0f;
        foreach (float time in this.times)
        {
            averagedTime += time;
        }

        // FPS is the inverse of the mean frame time: a mean of 0.02 s shows 50.
        this.text.text = (1f / (averagedTime / this.times.Count)).ToString();
    }
}
