/*
 * Drives one character slot in the store UI from the shared xmGameData.rolesPlayerHave array,
 * where this code treats 0 as locked, 5 as owned and 7 as in use. Awake registers the first slot
 * to wake as the static Instance and paints the slot, and Update repaints every 0.2 seconds so
 * changes made by other slots show up. UseCharacter moves the in-use mark to this slot and saves.
 */
using UnityEngine;

public class xmStoreCharacterItem : MonoBehaviour 
{
	/// <summary>
	/// Only the first slot to wake is stored; later slots leave it unchanged.
	/// </summary>
	public static xmStoreCharacterItem Instance;
	
	/// <summary>
	/// Index of this slot in xmGameData.rolesPlayerHave.
	/// </summary>
	public int id;
	
	public dfLabel ItemName;
	public dfLabel ItemInfor;
	public dfLabel ItemStateLabel;
	public dfLabel ButtonStateLabel;
	
	public dfSprite ItemBg;
	public dfSprite LockBg;
	public dfSprite CharacterIcon;

	public dfButton btnBuy;
	public dfButton btnUse;
	
	public dfLabel labUsing;
	public dfSprite sprLock;
	
	private float time;
	private float gapTime=0.2f;
	
	private string[] itemNames = {"","麦咭","天天","亮长今","石头","老郭","韩庚","大东",
		                            "小燕子"};
	private string[] itemPrice = {"0","","888","188","888","188"};
	private string[] itemPriceUnit = {"0","","金币","宝石","金币","宝石"};
	private string[] itemInfor = {"","疯狂的麦咭","不容易被敌人发现","和科学家是好朋友","移动速度增加20%",
		"不会掉进淤泥","","",""};			
	private string danwei="";

	void Awake()
	{
		if(Instance == null)
		{
			Instance=this;
		}
		
		UpdateContent();
		
		time=Time.time;
	}
	// Use this for initialization
	void Start () 
	{
	}
	
	public void UpdateContent()
	{
		// The slot named Item0 has no locked branch, so a value of 0 leaves its widgets as they
		// were.
		if(name=="Item0")
		{	
			if(xmGameData.rolesPlayerHave[id]==5)
			{
				//已拥有
				ItemStateLabel.Text="已解锁";
				ButtonStateLabel.Text="使用";
				ItemBg.Color=Color.white;
				LockBg.IsVisible=false;
			
				btnBuy.IsVisible=false;
				btnUse.IsVisible=true;
				labUsing.IsVisible=false;
			}
			else if(xmGameData.rolesPlayerHave[id]==7)
			{
				//正在使用
				ItemStateLabel.Text="已解锁";
				ButtonStateLabel.Text="使用中";
				ItemBg.Color=Color.white;
				LockBg.IsVisible=false;
				
				btnBuy.IsVisible=false;
				btnUse.IsVisible=false;
				
				labUsing.IsVisible=true;
			}
		}
		else
		{
			// Any value other than 0, 5 or 7 changes nothing.
			if(xmGameData.rolesPlayerHave[id] == 0)
			{
				//没拥有
				ButtonStateLabel.Text="解锁";
				LockBg.IsVisible=true;
				ItemBg.Color=new Color(0.9f,0.9f,0.9f,1f);
		
				btnBuy.IsVisible=true;
				btnUse.IsVisible=false;
			}
			else if(xmGameData.rolesPlayerHave[id]==5)
			{
				//已拥有
				ItemStateLabel.Text="已解锁";
				ButtonStateLabel.Text="使用";
				ItemBg.Color=Color.white;
				LockBg.IsVisible=false;
			
				btnBuy.IsVisible=false;
				btnUse.IsVisible=true;
				labUsing.IsVisible=false;
			}
			else if(xmGameData.rolesPlayerHave[id]==7)
			{
				//正在使用
				ItemStateLabel.Text="已解锁";
				ButtonStateLabel.Text="使用中";
				ItemBg.Color=Color.white;
				LockBg.IsVisible=false;
				
				btnBuy.IsVisible=false;
				btnUse.IsVisible=false;
				
				labUsing.IsVisible=true;
			}
		}
		
	}

	/// <summary>
	/// btnUse: this character goes into use (7), the one in use before goes back to owned (5).
	/// </summary>
	public void UseCharacter()
	{
		// The order matters: when this slot is already the selected one, the second write sets it
		// back to 7.
		xmGameData.rolesPlayerHave[xmGameData.selectPlayerId] = 5;
		xmGameData.rolesPlayerHave[id] = 7;
		xmGameData.SaveLevelData();
	}

	// Update is called once per frame
	void Update () 
	{
		// Throttles repaints to one per gap; with time at 10.0, frames before 10.2 skip the
		// refresh.
		if(Time.time>time+gapTime)
		{
			
			
			time=Time.time;
			UpdateContent();
		}
		
		
	}
}
