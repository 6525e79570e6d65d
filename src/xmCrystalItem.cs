/*
 * Fills a gem shop entry's name and price labels from fixed tables by id. id must be 0 to 3, the
 * range of the price table.
 */
using UnityEngine;

public class xmCrystalItem : MonoBehaviour {
    public int id;
    public dfLabel ItemName;
    public dfLabel ItemStateLabel;
    private string[] itemNames = { string.Empty,"100宝石", "600宝石", "1500宝石", string.Empty };
    private string[] itemPrices = { "0", "2", "10", "20" };

	void Awake () {
        ItemName.Text = itemNames[id];
        ItemStateLabel.Text = itemPrices[id] + "元";
	}
	
}
