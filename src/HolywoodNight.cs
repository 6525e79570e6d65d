/*
 * Each space press toggles the HolywoodNight replacement shader on this object's camera; effectOn
 * remembers whether it is on between frames.
 */
using UnityEngine;

public class HolywoodNight : MonoBehaviour
{
private Shader shader;
private bool effectOn=false;

    void Awake ()
    {
        shader = Shader.Find("Aubergine/Replacement/HolywoodNight");
    }
   
    void Update ()
    {
        if (Input.GetKeyDown("space")){
       effectOn=!effectOn;
        if (effectOn)
            transform.camera.SetReplacementShader(shader, null);
        else
            transform.camera.ResetReplacementShader();
       }
    }
}
