/*
 * Measures frame rate as the mean of timeScale/deltaTime over windows of updateInterval seconds,
 * publishing it in the static fps and displayFPS before resetting the window.
 */
using System;
using UnityEngine;

public class HUDFPS : MonoBehaviour
{
    public float updateInterval = 0.5f;

    private float accum;
    private int frames;
    private float timeleft;
    public static float fps;
    public static string displayFPS;
    // Use this for initialization
    void Start()
    {
        timeleft = updateInterval;
    }

    // Update is called once per frame
    void Update()
    {
        timeleft -= Time.deltaTime;
        accum += Time.timeScale / Time.deltaTime;
        ++frames;

        if (timeleft <= 0.0)
        {
            // Example: 30 frames at 1/60 s with timeScale 1 give accum 1800, so fps is 60.
            fps = accum / frames;
            displayFPS = System.String.Format("{0:F2} FPS", fps);
            timeleft = updateInterval;
            accum = 0.0f;
            frames = 0;
        }
    }

    void OnGUI ()
    {
    }
}
