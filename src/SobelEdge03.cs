/*
 * Space toggles this object's camera between the SobelEdge03 replacement shader, loaded once in
 * Awake, and its usual rendering; effectOn starts off.
 */
using UnityEngine;

public class SobelEdge03 : MonoBehaviour
{
private Shader shader;
private bool effectOn=false;

    void Awake ()
    {
        shader = Shader.Find("Aubergine/Replacement/SobelEdge03");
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
