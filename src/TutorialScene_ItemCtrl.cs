/*
 * Sets which parts of one item button show, based on the loaded scene index and this button's id.
 * A shown item is either usable, with its count label and background visible, or shows the lack
 * button with the count hidden. From scene 4 to 8 the number of counted items grows by one per
 * scene: ids 1 through (scene - 3) are counted. For example, scene 6 counts ids 1, 2 and 3 and
 * marks every other id as lacking.
 */
using UnityEngine;

public class TutorialScene_ItemCtrl : MonoBehaviour {

    public int id;
    public dfButton useItem;
    public dfButton lackItem;

    public dfLabel itemCount_Lab;
    public dfSprite itemCountbg_Spr;

	// Use this for initialization
	void Start () {

        // Past scene 8 every item is usable with its count shown, whatever the id; the return
        // skips the per-scene rules below.
        if(Application.loadedLevel>8)
        {
            useItem.IsVisible = true;
            lackItem.IsVisible = false;

            itemCount_Lab.IsVisible = true;
            itemCountbg_Spr.IsVisible = true;

            return;
        }

        // In scene 3 no id is counted, so every item shows the lack button. Scene indices below 3
        // match no branch and keep their inspector visibility.
        if (Application.loadedLevel == 3)
        {
            useItem.IsVisible = true;
            lackItem.IsVisible = true;
            itemCount_Lab.IsVisible = false;
            itemCountbg_Spr.IsVisible = false;
        }
        if (Application.loadedLevel == 4)
        {
            if(id == 1)
            {
                useItem.IsVisible = true;
                itemCount_Lab.IsVisible = true;
                itemCountbg_Spr.IsVisible = true;
                lackItem.IsVisible = false;
            }
            else
            {
                useItem.IsVisible = true;
                lackItem.IsVisible = true;
                itemCount_Lab.IsVisible = false;
                itemCountbg_Spr.IsVisible = false;
            }
        }
        if (Application.loadedLevel == 5)
        {
            if (id == 1 || id == 2)
            {
                useItem.IsVisible = true;
                itemCount_Lab.IsVisible = true;
                itemCountbg_Spr.IsVisible = true;
                lackItem.IsVisible = false;
            }
            else
            {
                useItem.IsVisible = true;
                lackItem.IsVisible = true;
                itemCount_Lab.IsVisible = false;
                itemCountbg_Spr.IsVisible = false;
            }

        }
        if (Application.loadedLevel == 6)
        {
            if (id == 1 || id == 2 || id == 3)
            {
                useItem.IsVisible = true;
                itemCount_Lab.IsVisible = true;
                itemCountbg_Spr.IsVisible = true;
                lackItem.IsVisible = false;
            }
            else
            {
                useItem.IsVisible = true;
                lackItem.IsVisible = true;
                itemCount_Lab.IsVisible = false;
                itemCountbg_Spr.IsVisible = false;
            }

        }
        if (Application.loadedLevel == 7)
        {
            if (id == 1 || id == 2 || id == 3 || id == 4)
            {
                useItem.IsVisible = true;
                itemCount_Lab.IsVisible = true;
                itemCountbg_Spr.IsVisible = true;
                lackItem.IsVisible = false;
            }
            else
            {
                useItem.IsVisible = true;
                lackItem.IsVisible = true;
                itemCount_Lab.IsVisible = false;
                itemCountbg_Spr.IsVisible = false;
            }

        }
        if (Application.loadedLevel == 8)
        {
            if (id == 1 || id == 2 || id == 3 || id == 4 || id == 5)
            {
                useItem.IsVisible = true;
                itemCount_Lab.IsVisible = true;
                itemCountbg_Spr.IsVisible = true;
                lackItem.IsVisible = false;
            }
            else
            {
                useItem.IsVisible = true;
                lackItem.IsVisible = true;
                itemCount_Lab.IsVisible = false;
                itemCountbg_Spr.IsVisible = false;
            }

        }
	}
}
