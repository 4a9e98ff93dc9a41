/*
 * On click, it switches the assigned background sprite to spriteID within that sprite's current
 * collection.
 */
using UnityEngine;

public class Paint_bg_item_Script : MonoBehaviour {
	public GameObject paintToolBox;
	public tk2dSprite backgroundSprite;
	public int spriteID;
	public int spriteMiniID;
	
	public void click()
	{
		backgroundSprite.SetSprite(spriteID);		
	}
}
