/*
 * Unity component with empty start, update and sticker menu item hooks.
 */
using UnityEngine;
public class StickersScroll : MonoBehaviour {
	void Start(){
	}
	
	void Update () {
	
	}
	
	//Create menu item
	void CreateStickerMenuItem(Sticker_MenuItem item, string path){
	}
}
