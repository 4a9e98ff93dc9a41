/*
 * Each time the object is enabled, it downloads the image at urlInfo, builds a one-sprite tk2d
 * collection from it for placeholder, and sizes the white background fondoBlanco to the sprite
 * plus 40 units each way. spriteData keeps that collection so the next enable can destroy it
 * first, and close only hides the object.
 */
using UnityEngine;
using System.Collections;

public class InfoScreenScript : MonoBehaviour {

	public tk2dSprite placeholder;
	public string urlInfo;
	public tk2dSlicedSprite fondoBlanco;
	private tk2dSpriteCollectionData spriteData;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

  /// <summary>
  /// OnEnable is used rather than Start, so the image is fetched again each time the screen is
  /// shown.
  /// </summary>
  void OnEnable(){
    StartCoroutine (updateImage());
  }

	public IEnumerator updateImage(){
		Debug.Log(urlInfo);
		WWW coverDownload = new WWW(urlInfo);
			yield return coverDownload; 
			if (coverDownload.error != null){
				Debug.Log("URL ERROR*********"+coverDownload.error);
				}
			else{
			
			
				Texture2D onlineTexture = coverDownload.texture;  
				
				if (onlineTexture == null) {
					Debug.Log("imagen vacia");
				}
				tk2dSpriteCollectionSize sz2 = tk2dSpriteCollectionSize.ForTk2dCamera();
				
				// The collection built on the previous enable is destroyed with its material first.
				if (spriteData != null) {
					DestroyImmediate(spriteData.material);
					DestroyImmediate(spriteData.gameObject);
				}
				spriteData = tk2dRuntime.SpriteCollectionGenerator.CreateFromTexture(
					onlineTexture, 
					sz2, 
					new Rect(0,0, onlineTexture.width, onlineTexture.height), 
					new Vector2(onlineTexture.width*0.5f, onlineTexture.height*0.5f)
					);
				
				placeholder.SetSprite(spriteData, 0);
				placeholder.scale = new Vector3(0.75f,0.75f,1);
			}
			
		
		coverDownload.Dispose();
        coverDownload = null;
		
        Resources.UnloadUnusedAssets();			
		
		// A BoxCollider added to the sprite fits its mesh bounds, which gives the size for the
		// background; it is removed straight after.
		placeholder.gameObject.AddComponent<BoxCollider>();
		fondoBlanco.dimensions = new Vector2(placeholder.gameObject.GetComponent<BoxCollider>().size.x+40,placeholder.gameObject.GetComponent<BoxCollider>().size.y+40);
		DestroyImmediate(placeholder.gameObject.GetComponent<BoxCollider>());
    }

	void close(){
		this.gameObject.SetActive (false);
	}
}
