/*
 * Fades this sprite in and out in an endless cycle that starts startFadeTime seconds after Start.
 * FadingLoop starts FADEIN, waits FadeOut_delay, then starts FADEOUT; FADEOUT waits FadeIn_delay
 * and starts FadingLoop again. The BoxCollider2D is on from the start of each fade-in until the
 * fade-out ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Fading : MonoBehaviour {
    
    public float FadeIn_delay = 5.0f;
    public float FadeOut_delay = 5.0f;

    private WaitForSeconds fadeOutWait;
    private WaitForSeconds fadeInWait;

    [Space(3)]
    public float startFadeTime;

    /// <summary>
    /// Both fades reuse this one cached wait.
    /// </summary>
    private readonly WaitForSeconds smallWait = new WaitForSeconds(0.02f);

    // Use this for initialization
    void Start () {
        fadeInWait = new WaitForSeconds(FadeIn_delay);
        fadeOutWait = new WaitForSeconds(FadeOut_delay);
        Invoke("StartFading", startFadeTime);
    }
	
    void StartFading()
    {
        StartCoroutine(FadingLoop());
    }

    IEnumerator FadingLoop()
    {
        StartCoroutine(FADEIN());
        yield return fadeOutWait;
        StartCoroutine(FADEOUT());
    }

    IEnumerator FADEOUT()
    {
        // About 51 steps with 0.02 s waits, so the fade-out takes roughly one second. The -0.01
        // bound lets a value near zero from float drift still run, so the sprite ends fully
        // transparent.
        for( float f = 1.0f; f >= -0.01; f -= 0.02f)
        {
            Color c = GetComponent<SpriteRenderer>().color;
            c.a = f;
            GetComponent<SpriteRenderer>().color = c;
            yield return smallWait;
        }

        // The collider is turned off only once the sprite is transparent, and the next FADEIN
        // turns it back on.
        GetComponent<BoxCollider2D>().enabled = false;
        yield return fadeInWait;
        StartCoroutine(FadingLoop());
    }

    IEnumerator FADEIN()
    {
        GetComponent<BoxCollider2D>().enabled = true;
        // Steps of 0.01 make about 100 waits of 0.02 s, so the fade-in takes about twice as long
        // as the fade-out.
        for (float f = 0.0f; f <= 1.0f; f += 0.01f)
        {
            Color c = GetComponent<SpriteRenderer>().color;
            c.a = f;
            GetComponent<SpriteRenderer>().color = c;
            yield return smallWait;
        }
    }
}
