/*
 * Shows a draining hat power meter. HatOn sets PorpIconTip.isHat, shows both sprites at full fill
 * and restarts SliderHat, which lowers FillAmount every 0.1 s of scaled time until the count
 * reaches zero. HatOff clears the flag and hides the sprites. The sprites are not hidden when the
 * count ends.
 */
using UnityEngine;
using System.Collections;

public class xmHatPowerSlider : MonoBehaviour {

    public dfSprite hatSprite;
    public dfSprite hatBackSprite;

    void Awake()
    {
        HatOff();
    }

    public void HatOn()
    {
        PorpIconTip.isHat = true;
        hatSprite.IsVisible = true;
        hatBackSprite.IsVisible = true;
        hatSprite.FillAmount = 1f;
        StopCoroutine("SliderHat");
        StartCoroutine("SliderHat");
    }

    /// <summary>
    /// Lasts 20 s when rolesPlayerHave[7] is 7, otherwise 10.1 s. The first step subtracts before
    /// the first wait, so the fill starts at 10/10.1, about 0.99.
    /// </summary>
    IEnumerator SliderHat()
    {
        float time = 0;
        if (xmGameData.rolesPlayerHave[7] == 7)
        {
            time = 20f;
        }
        else
        { 
            time = 10f+0.1f;
        }

        while (time > 0)
        {
            time -= 0.1f;

            if(xmGameData.rolesPlayerHave[7] == 7)
            {
                hatSprite.FillAmount = time / 20f;
            }
            else
            {
                hatSprite.FillAmount = time / 10.1f;
            }

            yield return new WaitForSeconds(0.1f);
        }
    }

    public void HatOff()
    {
        PorpIconTip.isHat = false;
        hatSprite.IsVisible = false;
        hatBackSprite.IsVisible = false;
    }
    
}
