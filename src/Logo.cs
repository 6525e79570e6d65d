/*
 * Shows two splash images in turn on one GUITexture and then loads the Menu scene. Start runs as a
 * coroutine: SetSize swaps in each texture and sizes it from screen width, then Fade coroutines
 * raise and lower alpha while Start waits fixed times. Awake has to run first, since it copies the
 * logo's RGB into the transparent and opaque endpoint colours that every fade uses.
 */
using UnityEngine;
using System.Collections;
public class Logo : MonoBehaviour
{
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

    private Color color = new Color(1, 1, 1, 0);
    private Color color2 = new Color(1, 1, 1, 1);
    // Each Fade takes the next number; an older fade stops once a newer one has started.
    int fadeNum;
    /// <summary>
    /// Fraction of screen width for image 0; f2 covers every other index.
    /// </summary>
    public float f1 = 0.8f;
    public float f2 = 0.45f;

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

        logo.texture = texs[index];
        logo.color = logo.color;    //reSet

        //size
        SCwidth = Screen.width;
        SCheight = Screen.height;

        if (index == 0)
        {
            LGwidth = SCwidth * f1;
        }
        else
        {
            LGwidth = SCwidth * f2;
        }
        // Height keeps the image's aspect: with screen width 1000, f1 0.8 and size0 (400, 200),
        // width is 800, aspect 2, height 400, and the inset is (-400, -200, 800, 400), centred on
        // the GUITexture's position.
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

        // Starting the fade-out also ends the fade-in, whether or not it has reached full alpha.
        StartCoroutine(Fade(color2, color, 0.1f));

        yield return new WaitForSeconds(2);

        //2
        SetSize(1);      

        StartCoroutine(Fade(color, color2, 0.01f));

        yield return new WaitForSeconds(3);

        StartCoroutine(Fade(color2, color, 0.1f));

        yield return new WaitForSeconds(1);

        // goto game now
        PlayMovies();

    }

    void PlayMovies()
    {       
        // The key is set before the movie plays, so only the first launch shows it; later launches
        // go straight to Menu.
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


    void Update()
    {
    }
}
