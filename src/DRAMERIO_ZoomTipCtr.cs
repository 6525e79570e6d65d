/*
 * Checks twice a second whether this object stands inside level-specific rectangles on the x-z
 * plane and raises static tip flags for other code to read. These flags are only set to true here,
 * apart from isdispaly_TipCtrlCam, which is cleared in Start. In Level23 the check instead pauses
 * the game and opens the tip page directly, at most once per component.
 */
using UnityEngine;

public class DRAMERIO_ZoomTipCtr : MonoBehaviour
{
    private Transform Trans;
    public static bool hasDisplay;
    public static bool isdispaly;
    public static bool isdispaly_TipCtrlCam;
    public static bool hasDisplay_TipCtrlCam;
    public static bool isDispaly_TipUseLG;
    private float lastCheckTime;
    private int countDisplay;
    // Use this for initialization
    void Start()
    {
        Trans = transform;
        isdispaly_TipCtrlCam = false;
        lastCheckTime = Time.time;
    }

    // Update is called once per frame
    private void Update()
    {
        // Time.time is scaled time. Example: with the last check at 2.8 s, at 3.2 s the sum 3.3
        // exceeds 3.2, so nothing runs; at 3.3 s the check runs.
        if (lastCheckTime + 0.5f <= Time.time)
        {
            lastCheckTime = Time.time;
            if (Application.loadedLevelName == "Level124")
            {
                // The bounds are strict: x must be between -43 and -35 and z between -88 and -77,
                // both ends excluded.
                if (Trans.position.x > -43f)
                {
                    if (Trans.position.x < -35f)
                    {
                        if (Trans.position.z > -88f)
                        {
                            if (Trans.position.z < -77f)
                            {
                                isdispaly = true;
                            }
                        }
                    }
                }
            }
            if (Application.loadedLevelName == "Level10")
            {
                if (Trans.position.x > -101f)
                {
                    if (Trans.position.x < -95f)
                    {
                        if (Trans.position.z > -72f)
                        {
                            if (Trans.position.z < -65f)
                            {
                                isDispaly_TipUseLG = true;
                            }
                        }
                    }
                }
            }

            // countDisplay stops the pause and the page switch from repeating every half second
            // while the object stays inside the area.
            if (Application.loadedLevelName == "Level23" && countDisplay == 0)
            {
                if (Trans.position.x > -90f)
                {
                    if (Trans.position.x < -82f)
                    {
                        if (Trans.position.z > -80f)
                        {
                            if (Trans.position.z < -75f)
                            {
                                // Pausing freezes Time.time, so no further checks run until
                                // something restores timeScale.
                                Time.timeScale = 0f;
                                xmGameUI.instance.ToPage(xmGameUI.GameUIType.tipLevel_23);
                                countDisplay++;
                            }
                        }
                    }
                }
            }

            // This is a second area in Level124, x from -79 to -72 and z from -86 to -70; both
            // Level124 areas are tested on every check.
            if (Application.loadedLevelName == "Level124")
            {
              
              
                    if (Trans.position.x > -79f)
                    {
                        if (Trans.position.x < -72f)
                        {
                            if (Trans.position.z > -86f)
                            {
                                if (Trans.position.z < -70f)
                                {
                             
                                    isdispaly_TipCtrlCam = true;
                                }
                            }
                        }
                }
            }
        }           
    }
}
