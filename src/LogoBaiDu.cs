/*
 * Shows three splash images in sequence on a single GUITexture, then opens the Menu scene. The
 * Start coroutine calls SetSize for indices 0, 1 and 2 in order, each shown with a fade in that
 * runs for 3 seconds before a fade out replaces it. SetSize reads the screen width each time, so a
 * resize between images is picked up. Awake captures the logo's tint into the two endpoint colours
 * before Start uses them.
 */
using UnityEngine;
using System.Collections;
public class LogoBaiDu : MonoBehaviour {

    public Texture[] texs;
    public GUITexture logo;
    public Vector2 size0;
    public Vector2 size1;
    public Vector2 size2;

    private float SCwidth = 0;
    private float SCheight = 0;
    private float LGwidth = 0;
    private float LGheight = 0;

    private float px = 0;
    private float py = 0;
    public float f1 = 0.8f;
    /// <summary>
    /// f1, f2 and f3 are the width fractions for images 0, 1 and 2; equal f1 and f2 give the first
    /// two images the same width.
    /// </summary>
    public float f2 = 0.8f;
    public float f3 = 0.45f;
    Color color = new Color(1, 1, 1, 0);
    Color color2 = new Color(1, 1, 1, 1);
    // Each Fade takes the next number; an older fade stops once a newer one has started.
    int fadeNum;

    void Awake() {
        color = new Color(logo.color.r, logo.color.g, logo.color.b, 0);
        color2 = new Color(logo.color.r, logo.color.g, logo.color.b, 1);
    }

    void SetSize(int index) {
        float aspect = 0;
        if (index == 0)
        {
            aspect = size0.x / size0.y;
        }
        else if (index == 1) {
            aspect = size1.x / size1.y;
        }
        else if (index == 2) {
            aspect = size2.x / size2.y;
        }
        logo.texture = texs[index];
        logo.color = logo.color;	//reSet

        //size
        SCwidth = Screen.width;
        SCheight = Screen.height;

        if (index == 0)
        {
            LGwidth = SCwidth * f1;
        }
        else if (index == 1)
        {
            LGwidth = SCwidth * f2;
        }
        else if (index == 2)
        {
            LGwidth = SCwidth * f3;
        }
        // Height follows from width and the per-image aspect: at screen width 720 with f3 0.45 and
        // size2 (300, 100), width is 324 and height 108.
        LGheight = LGwidth / aspect;
        px = LGwidth / 2;
        py = LGheight / 2;
        logo.pixelInset = new Rect(-px, -py, LGwidth, LGheight);

       
    }


    IEnumerator Start() {


        //1
        SetSize(0);

        StartCoroutine(Fade(color, color2, 0.01f));

        yield return new WaitForSeconds(3);

        StartCoroutine(Fade(color2, color, 0.1f));

        yield return new WaitForSeconds(2);

        //2
        SetSize(1);

        StartCoroutine(Fade(color, color2, 0.01f));

        yield return new WaitForSeconds(3);

        StartCoroutine(Fade(color2, color, 0.1f));

        yield return new WaitForSeconds(1);



        //3
        SetSize(2);

        StartCoroutine(Fade(color, color2, 0.01f));

        yield return new WaitForSeconds(3);

        StartCoroutine(Fade(color2, color, 0.1f));

        yield return new WaitForSeconds(2);


        // goto game now
        PlayMovies();

    }

    void PlayMovies()
    {
        // Only the first launch, when the key is absent, plays the movie before loading Menu.
        if (!PlayerPrefs.HasKey("isStartPlay"))
        {
            PlayerPrefs.SetInt("isStartPlay", 2);
            Handheld.PlayFullScreenMovie("movies.mp4", Color.black, FullScreenMovieControlMode.Full);
            Application.LoadLevel("Menu");
        }
        else
        { 
            Application.LoadLevel("Menu"); 
        }
    }

    IEnumerator Fade(Color a, Color b, float speed)
    {
        int fadeId = ++fadeNum;
        while (a != b)
        {
            // Lerp closes speed of the remaining gap per step: fading out at 0.1 takes alpha from
            // 1 to 0.9, then 0.81.
            yield return new WaitForFixedUpdate();
            if (fadeId != fadeNum) yield break;
            a = Color.Lerp(a, b, speed);
            logo.color = a;
        }
    }


	void  Update (){
	    
	}
}
