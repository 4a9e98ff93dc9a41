/*
 * Holds a tool box reference and logs a line when its click method is called.
 */
using UnityEngine;

public class Paint_Sticker_item_Script : MonoBehaviour
{
	public GameObject painToolBox;
	
	public void click()
	{
		Debug.Log("Click en sticker...");  
	}
}
