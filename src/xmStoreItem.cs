/*
 * Fills a store item's name and sell-count labels on wake, using id as an index into the parallel
 * name and count arrays, which cover ids 0 to 5.
 */
using UnityEngine;

//物品ID
//0:无功能
//1:加速
//2:隐身
//3：糖果
//4：超人
//5：暂停

public class xmStoreItem : MonoBehaviour 
{
	public int id;
	
	public dfLabel ItemName;
	public dfLabel ItemSellNum;
	
	public dfLabel ItemStateLabel;
	public dfLabel ButtonStateLabel;
	
	private string[] units = {"","金币","金币","宝石","宝石"};
	private string[] itemNames = {"","加速","隐身","糖果","超人","暂停"};
	private string[] itemSellNums = {"0","5","5","3","2","0"};

	
	void Awake()
	{
		
		ItemName.Text=itemNames[id];
		ItemSellNum.Text=itemSellNums[id];

	}
}
