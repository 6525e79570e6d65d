/*
 * Runs a four-image splash on one GUITexture and then loads the Menu scene. The Start coroutine
 * steps SetSize through indices 0 to 3; each call assigns the texture and sizes it to a per-image
 * fraction of the screen width, after which a fade in runs until a fade out replaces it. The
 * second image has the shortest gaps, 2.6 and 0.6 seconds. Awake must supply the endpoint colours
 * from the logo's tint before Start begins fading.
 */
using UnityEngine;
using System.Collections;
public class LogoMM_NewSplash : MonoBehaviour
{
    public Texture[] texs;
    public GUITexture logo;
    public Vector2 size0;
    public Vector2 size1;
    public Vector2 size2;
    public Vector2 size3;


    private float SCwidth = 0;
    private float SCheight = 0;
    private float LGwidth = 0;
    private float LGheight = 0;

    private float px = 0;
    private float py = 0;
    /// <summary>
    /// f1 to f4 give the width fractions for images 0 to 3; f2 of 1 makes the second image span the
    /// full screen width.
    /// </summary>
    public float f1 = 0.8f;
    public float f2 = 1f;
    public float f3 = 0.8f;
    public float f4 = 0.45f;

    Color color = new Color(1, 1, 1, 0);
    Color color2 = new Color(1, 1, 1, 1);
    // Each Fade takes the next number; an older fade stops once a newer one has started.
    int fadeNum;

    void Awake()
    {
        color = new Color(logo.color.r, logo.color.g, logo.color.b, 0);
        color2 = new Color(logo.color.r, logo.color.g, logo.color.b, 1);
    }

    void SetSize(int index)
    {
        float aspect = 0;
        if (index == 0)
        {
            aspect = size0.x / size0.y;
        }
        else if (index == 1)
        {
            aspect = size1.x / size1.y;
        }
        else if (index == 2)
        {
            aspect = size2.x / size2.y;
        }
        else if (index == 3)
        {
            aspect = size3.x / size3.y;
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
        else if (index == 3)
        {
            LGwidth = SCwidth * f4;
        }
        // Example: screen width 1280 with f2 1 and size1 (1280, 720) gives width 1280 and height
        // 720, so the second image exactly fills a 16:9 screen.
        LGheight = LGwidth / aspect;
        px = LGwidth / 2;
        py = LGheight / 2;
        logo.pixelInset = new Rect(-px, -py, LGwidth, LGheight);
    }


    IEnumerator Start()
    {


        //1
        SetSize(0);

        StartCoroutine(Fade(color, color2, 0.01f));

        yield return new WaitForSeconds(3);

        StartCoroutine(Fade(color2, color, 0.1f));

        yield return new WaitForSeconds(2);

        //2
        SetSize(1);

        StartCoroutine(Fade(color, color2, 0.01f));

        yield return new WaitForSeconds(2.6f);

        StartCoroutine(Fade(color2, color, 0.1f));

        // Only 0.6 seconds pass before the next image is set, so this fade-out may still be
        // running when SetSize swaps the texture; the next fade-in then takes over the colour.
        yield return new WaitForSeconds(0.6f);



        //3
        SetSize(2);

        StartCoroutine(Fade(color, color2, 0.01f));

        yield return new WaitForSeconds(2);

        StartCoroutine(Fade(color2, color, 0.1f));

        yield return new WaitForSeconds(1);

        //4
        SetSize(3);

        StartCoroutine(Fade(color, color2, 0.01f));

        yield return new WaitForSeconds(2);

        StartCoroutine(Fade(color2, color, 0.1f));

        yield return new WaitForSeconds(1);

        // goto game now
        PlayMovies();
    }

    void PlayMovies()
    {
        // Branches differ only in marking the key and playing the movie first; both end by loading
        // Menu.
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
            yield return new WaitForFixedUpdate();
            if (fadeId != fadeNum) yield break;
            a = Color.Lerp(a, b, speed);
            logo.color = a;
        }
    }
}
