/*
 * Shows and hides a panel by playing its optional "show" and "hide" Animation clips. It advances
 * them by hand with unscaled time, so they keep running when Time.timeScale is zero. The static
 * uiAnimation counts clips in progress: it goes up when a clip starts and down when one finishes.
 * A hide clip deactivates the object only when it ends.
 */
using System;
using UnityEngine;

public class CPanel : MonoBehaviour {

    public string hide;
    public string show;
    private string currentClip = String.Empty;

    public static int uiAnimation = 0;

    public void SetActive(bool active) {
        // Asking for the state the object is already in does nothing and starts no clip.
        if (gameObject.activeSelf == active)
        {
            return;
        }

        currentClip = String.Empty;
        if (!active)
        {
            // With no hide clip the panel disappears at once and the counter is left unchanged.
            if (hide != String.Empty)
            {
                currentClip = hide;
            }
            else
            {
                gameObject.SetActive(false);
                return;
            }
        }

        if (active)
        {
            // The object is activated before its show clip is sampled so that the first frame is
            // drawn on a live object.
            gameObject.SetActive(true);
            if (show != String.Empty)
            {
                currentClip = show;
            }
            else
            {
                return;
            }
            // Samples the clip once at once, before it is restarted from time zero below.
            Update();
        }

        if (currentClip == String.Empty)
            return;

        GetComponent<Animation>().Play(currentClip);
        GetComponent<Animation>()[currentClip].time = 0;
        uiAnimation++;
    }

    void Update ()
    {
        if (currentClip == String.Empty)
            return;

        // The step is capped at Time.maximumDeltaTime, so a long frame hitch cannot skip most of a
        // short clip.
        GetComponent<Animation>()[currentClip].time += Mathf.Min(Time.unscaledDeltaTime, Time.maximumDeltaTime);
        GetComponent<Animation>()[currentClip].enabled = true;
        GetComponent<Animation>().Sample();
        GetComponent<Animation>()[currentClip].enabled = false;

        // When a hide clip ends the panel is deactivated; either way the clip is cleared and the
        // counter is decremented to match the increment in SetActive.
        if (GetComponent<Animation>()[currentClip].time >= GetComponent<Animation>()[currentClip].length)
        {
            if (currentClip == hide)
            {
                gameObject.SetActive(false);
            }
            currentClip = String.Empty;
            uiAnimation--;
        }
    }
}
