/*
 * Shows a small picture-in-picture view from the scene camera named "Camera_missile" that follows
 * a target. initMissileCam must run first; it sizes the view and its frame and leaves both
 * disabled. turnOnCamTracking and setTrackingTarget change state that missileCamTrackingOperation,
 * called repeatedly, turns into enabling and positioning the view. It switches the view back off
 * once the target has been missing until endtimer completes.
 */
using UnityEngine;

public class missileCamTracking
{
    private Camera missileCam;
    private bool isCamOn;
    private bool chg_isCamOn;
    
    private bool startCamTimer;
    
    private Vector3 defaultPos ;
    
    private GameObject TrackTarget;

    private timer endtimer;
    
    private GUITexture trackingFrame;

    public void initMissileCam(GUITexture aframe)
    {
        // If several cameras share the name, the last one found is used.
        Camera[] cams = Object.FindObjectsOfType(typeof(Camera)) as Camera[];
        foreach(Camera c in cams)
        {
            if(c.name == "Camera_missile")
            {
                missileCam = c;
            }
        }
        
        trackingFrame = aframe;

        defaultPos = new Vector3(0, 0, 0);

        isCamOn = false;
        chg_isCamOn = false;
        
        // Example on a 1000 by 800 screen: the view is 250 by 200 at (270, 560). The frame is 5
        // percent wider and 10 percent taller, 262.5 by 220, and is shifted by half the extra to
        // (263.75, 550) so it borders the view evenly.
        float xpos = Screen.width * 0.27f;
        float ypos = Screen.height*0.7f;
        float width = Screen.width * 0.25f;
        float height = Screen.height * 0.25f;
        missileCam.pixelRect = new Rect(xpos,ypos,width, height);
        missileCam.enabled = false;
        
        float frameWidth = width * 1.05f;
        float frameHeight = height * 1.1f;
        
        float frameDiffW = frameWidth - width;
        float frameDiffH = frameHeight - height;
        
        float frame_xpos = xpos - (frameDiffW*0.5f);
        float frame_ypos = ypos - (frameDiffH*0.5f);
        
        trackingFrame.pixelInset = new Rect(frame_xpos, frame_ypos, frameWidth, frameHeight);
        trackingFrame.enabled = false;
        endtimer = new timer();
        endtimer.initTime(2.0f);
    }

    public void missileCamTrackingOperation()
    {
        // Enabling and disabling happen only when isCamOn changes; switching off also returns the
        // camera to the origin.
        if(chg_isCamOn != isCamOn)
        {
            chg_isCamOn = isCamOn;

            switch (isCamOn)
            {
                case false:
                    missileCam.enabled = false;
                    trackingFrame.enabled = false;
                    missileCam.transform.position = defaultPos;
                    break;
                case true:
                    missileCam.enabled = true;
                    trackingFrame.enabled = true;
                    break;
            }
        }

        if (isCamOn)
        {
            if (TrackTarget != null)
            {
                missileCam.transform.LookAt(TrackTarget.transform);

                float xpos = TrackTarget.transform.position.x - 150;
                float ypos = TrackTarget.transform.position.y + 100;
                float zpos = TrackTarget.transform.position.z - 350;

                missileCam.transform.position = new Vector3(xpos, ypos, zpos);
                // A live target cancels a shutdown timer started while it was missing.
                startCamTimer = false;
                endtimer.resetTimer();
            }
            else
            {
                // A missing target, whether never set or destroyed, keeps endtimer counting; when
                // it completes, isCamOn goes false and the next call disables the view.
                startCamTimer = true;
            }
        }

        if(startCamTimer)
        {
            if (endtimer.DoneTImeCounting() == false)
            {
                endtimer.TickTock();
            }
            else
            {
                endtimer.resetTimer();
                isCamOn = false;
                startCamTimer = false;
            }
        }
    }

    public void turnOnCamTracking()
    {
        isCamOn = true;
    }

    public void setStartingPos(Vector3 pos)
    {
        float xpos = pos.x - 150;
        float ypos = pos.y;
        float zpos = pos.z - 1000;

        missileCam.transform.position = new Vector3(xpos, ypos, zpos);

    }

    public void setTrackingTarget(GameObject atarget)
    {
        TrackTarget = atarget;
    }

    public bool IsTrackingCameraOn()
    {
        return isCamOn;
    }
}
