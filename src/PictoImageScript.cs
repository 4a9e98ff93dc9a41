/*
 * One pictogram tile: showImage loads imageName.png from the active unit's picto folder under
 * StreamingAssets into its sprite, and openImage starts the parent PictogramasScript's enlarged
 * view as a coroutine on this tile.
 */
using UnityEngine;
using System.Collections;
using System;

public class PictoImageScript : MonoBehaviour {

	public PictogramasScript parent;
	public String imageName;
	public SpriteRenderer imagen;


	private void openImage(){
		StartCoroutine (parent.showImage (imageName));
	}
	

	public IEnumerator showImage(){
		WWW coverDownload = new WWW("file://" + Application.streamingAssetsPath + "/unidad" + GameState.Instance.ActiveUserUnit + "/picto/" + imageName + ".png");
		yield return coverDownload; 
		
		Sprite mysprite = Sprite.Create(coverDownload.texture, new Rect(0, 0, coverDownload.texture.width, coverDownload.texture.height), new Vector2(0f, 0f), 1f);
		
		imagen.sprite = mysprite;
		
		coverDownload.Dispose();
		coverDownload = null;
		Resources.UnloadUnusedAssets();
	}
}
