/*
 * Lays out up to five active power-up icons in a row of fixed slots. Other code sets the static
 * mode flags. Every frame, Update first frees the slot of each mode whose flag has gone false. It
 * then gives at most one newly active mode the first free slot and moves that mode's panel there.
 * Each index field records which Stripes entry a mode holds, with -1 meaning none, and that
 * entry's ishas flag marks the slot as taken. Start builds the slots, and Unity runs Start before
 * the first Update reads them.
 */
using UnityEngine;

public class PorpIconTip : MonoBehaviour {

    /// <summary>
    /// Static, so these flags are shared by every instance and outlive scene loads; Update only
    /// reads them.
    /// </summary>
    public static bool isHulk;
    public static bool isSeath;
    public static bool isBoost;
    public static bool isHat;
    public static bool isPauseTime;

    public dfPanel BoostMode;
    public dfSprite BoostMode_1;
    public dfSprite BoostMode_2;
    public dfPanel HulkMode;
    public dfPanel SeathMode;
    public dfPanel HatMode;
    public dfPanel PauseTimeMode;

    public dfPanel topPanel;
    public dfButton pause;
    public dfPanel buttonPeanl;

    public dfPanel[] SpritesArr;


    /// <summary>
    /// Start replaces each element with a fresh slot whose ishas is false, so every slot begins
    /// free.
    /// </summary>
    public SpritesMessage[] Stripes = new SpritesMessage[5];
    public static PorpIconTip Instance=null;

    /// <summary>
    /// Slot index held by each mode, or -1 when its icon is not placed; the checks below treat any
    /// negative value as "not placed".
    /// </summary>
    public int index_Hulk = -1;
    public int index_Seath = -1;
    public int index_Boost = -1;
    public int index_Hat  = -1;
    public int index_PauseTime = -1;

    void Awake()
    {
        // Only the first instance to wake becomes Instance; later ones leave it unchanged.
        if (!Instance)
        {
            Instance = this;
        } 
    }

    // Use this for initialization
	void Start () {

        Stripes[0] = new SpritesMessage();
        Stripes[1] = new SpritesMessage();
        Stripes[2] = new SpritesMessage();
        Stripes[3] = new SpritesMessage();
        Stripes[4] = new SpritesMessage();

        // Slot positions rise in x, so a lower index sits further left and the first free slot
        // found is the leftmost.
        Stripes[0].SpriteLocaPos = new Vector3(0.44f,0,0);
        Stripes[1].SpriteLocaPos = new Vector3(0.84f, 0, 0);
        Stripes[2].SpriteLocaPos = new Vector3(1.22f, 0, 0);
        Stripes[3].SpriteLocaPos = new Vector3(1.65f, 0, 0);
        Stripes[4].SpriteLocaPos = new Vector3(2.05f, 0, 0);

	}
	
	// Update is called once per frame
	void Update () {
        
        // Freeing runs before placing, so a slot released this frame can be taken by another mode
        // in the same frame.
        if(!isPauseTime && index_PauseTime>-1)
        {
            Stripes[index_PauseTime].ishas = false;            
            index_PauseTime = -1;
        }

        if (!isBoost && index_Boost > -1)
        {
            Stripes[index_Boost].ishas = false;
            index_Boost = -1;
        }

        if(!isHat && index_Hat > -1)
        {
            Stripes[index_Hat].ishas = false;
            index_Hat = -1;
        }

        if (!isHulk && index_Hulk > -1)
        {

            Stripes[index_Hulk].ishas = false;       
            index_Hulk = -1;
        }

        if (!isSeath && index_Seath > -1)
        {
            Stripes[index_Seath].ishas = false;
            index_Seath = -1;
        }

        // With no mode active there is nothing to place, so the rest is skipped.
        if (!isBoost && !isHulk && !isSeath && !isHat && !isPauseTime)
                return;
        // The else-if chain places at most one mode per frame, in the order Boost, Hulk, Hat,
        // Seath, PauseTime. For example, if Boost and Hulk turn on together, Boost takes slot 0
        // this frame and Hulk takes slot 1 on the next. If all five slots are taken the loop finds
        // none, the index stays -1, and the search repeats each frame.
        if (isBoost && index_Boost<0)
        {
            for (int i = 0; i < 5; i++)
            {
                if (Stripes[i].ishas == false)
                {
                    
                    BoostMode.transform.localPosition = Stripes[i].SpriteLocaPos;
                    index_Boost = i;
                    Stripes[i].ishas = true;
                    break;
                }
            }
        }
        else if (isHulk && index_Hulk<0)
        {

            for (int i = 0; i < 5; i++)
            {
                if (Stripes[i].ishas == false)
                {
                    HulkMode.transform.localPosition = Stripes[i].SpriteLocaPos;
                    Stripes[i].ishas = true;
                    index_Hulk = i;
                    break;
                }
            }
        }
        else if (isHat && index_Hat < 0)
        {

            for (int i = 0; i < 5; i++)
            {
                if (Stripes[i].ishas == false)
                {
                    HatMode.transform.localPosition = Stripes[i].SpriteLocaPos;
                    Stripes[i].ishas = true;
                    index_Hat = i;
                    break;
                }
            }
        }
        else if (isSeath && index_Seath < 0)
        {

            for (int i = 0; i < 5; i++)
            {
                if (Stripes[i].ishas == false)
                {
                    SeathMode.transform.localPosition = Stripes[i].SpriteLocaPos;
                    Stripes[i].ishas = true;
                    index_Seath = i;
                    break;
                }
            }
            return;
        }

        else if (isPauseTime && index_PauseTime < 0)
        {

            for (int i = 0; i < 5; i++)
            {
                if (Stripes[i].ishas == false)
                {
                    PauseTimeMode.transform.localPosition = Stripes[i].SpriteLocaPos;
                    Stripes[i].ishas = true;
                    index_PauseTime = i;
                    break;
                }
            }
        }

	
	}


    /// <summary>
    /// Hides the top panel, pause button and button panel together; Show0UI makes the same three
    /// visible again.
    /// </summary>
    public void DisShow0UI()
    {
        topPanel.IsVisible = false;
        pause.IsVisible = false;
        buttonPeanl.IsVisible = false;
      
    
    }
    public void Show0UI()
    {
        topPanel.IsVisible = true;
        pause.IsVisible = true;
        buttonPeanl.IsVisible = true;
       
    }

   
}
public class SpritesMessage
{
    public bool ishas =false;
    public string SpriteName;
    public Vector3 SpriteLocaPos= new Vector3(0,0,0);
    public int index1;
    public int index2;
    public int index3;
}
