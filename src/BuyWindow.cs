/*
 * Each frame, copies the name and price of the shop's selected item into two texts of the purchase
 * confirmation window, reading the section and item index that Shop keeps as shared state.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyWindow : MonoBehaviour 
{
	public Text[] Elements;

	private void Update () 
	{
		// Section 0 shows a skin. Section 1 shows a skill priced at its current level. Any other
		// section leaves the texts as they were.
		if (Shop.instance.SectionNumber == 0)
		{
			Elements[1].text = string.Empty + Shop.instance.skins[Shop.instance.SetNumber].name;
			Elements[0].text = string.Empty + Shop.instance.skins[Shop.instance.SetNumber].price;
		}
		if (Shop.instance.SectionNumber == 1)
		{
			Elements[1].text = string.Empty + Shop.instance.skills[Shop.instance.SetNumber].name;
			Elements[0].text = string.Empty + Shop.instance.skills[Shop.instance.SetNumber].lvlInf[Shop.instance.skills[Shop.instance.SetNumber].skillLvl].price;
		}
	}
}
