/*
 * Replays this object's animation about 1.5 seconds after blink is called. blink starts a one-shot
 * System.Timers.Timer and stores the material's current _Color. Elapsed is raised on a thread-pool
 * thread, so its handler only sets isStart, and the next Update clears the flag and restarts the
 * animation. stopBlink halts the animation and restores the stored color.
 */
using UnityEngine;
using System.Timers;

public class SignBlink : MonoBehaviour {
    Color col;
    bool isStart;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (isStart)
        {
            isStart = false;
            startBlink();
        }
    }

    public void blink()
    {
        Timer t = new Timer(1500);
        t.Elapsed += new ElapsedEventHandler(timeUp);
        t.AutoReset = false;
        t.Enabled = true;
        col = renderer.material.GetColor("_Color");
    }

    private void timeUp(object source, ElapsedEventArgs e)
    {
        isStart = true;
    }

    void startBlink()
    {
        animation.enabled = true;
        animation.Stop();
        animation.Play();
    }

    void stopBlink()
    {
        animation.Stop();
        animation.enabled = false;
        renderer.material.SetColor("_Color", col);
    }
}
