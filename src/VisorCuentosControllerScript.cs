using System.Collections;
using UnityEngine;

/// <summary>
/// Script que muestra los cuentos y/o cortes de cuento de la enciclopedia de video.
/// </summary>
public class VisorCuentosControllerScript : MonoBehaviour {

	public tk2dSprite placeholder;
	public GameObject adelanteButton;
	public GameObject atrasButton;
	public GameObject putoMarcoVelsarix;
	public GameObject botonImprimir;

	private tk2dSpriteCollectionData spriteData;

	private int indexEnciclopedia;
	private int maxPagesEnciclopedia;
	
	/// <summary>
	/// Inicializacion de variables.
	/// </summary>
	void Start(){

		// Pages run from 1 to 9, so the first picture read is "1.jpg" and the last is "9.jpg" in
		// the unit's cuento folder.
		indexEnciclopedia = 1;
		maxPagesEnciclopedia = 9;

		StartCoroutine(showImage());

		botonImprimir.SetActive (true);
		
	}
	
	/// <summary>
	/// Muestra la siguiente imagen de la enciclopedia, verificando los topes de las imagenes.
	/// </summary>
	void adelante(){
		if (indexEnciclopedia < maxPagesEnciclopedia) {
			indexEnciclopedia++;
			StartCoroutine(showImage());
		}
		if (indexEnciclopedia == maxPagesEnciclopedia || indexEnciclopedia > maxPagesEnciclopedia ) {
			adelanteButton.SetActive (false);
		}
		atrasButton.SetActive (true);
	}

	/// <summary>
	/// Muestra la imagen anterior de la enciclopedia, verificando los topes de las imagenes.
	/// </summary>
	void atras(){
		
		if (indexEnciclopedia > 1) {
			indexEnciclopedia--;
			StartCoroutine(showImage());
		}
		if (indexEnciclopedia == 1 || indexEnciclopedia < 1) {
			atrasButton.SetActive (false);
		}
		adelanteButton.SetActive (true);
	}
	
	/// <summary>
	/// Descarga la imagen del directorio local y crea una tk2dSpriteCollection para cargar el objeto tk2dSprite.
	/// </summary>
	IEnumerator showImage(){
		
		WWW coverDownload=new WWW("file://"+ Application.streamingAssetsPath +"/unidad" + GameState.Instance.ActiveUserUnit + "/cuento/"+string.Format("{0:0}", indexEnciclopedia)+".jpg");
		
		yield return coverDownload;
		
		if(coverDownload.error != null){
			Debug.Log("URL ERROR*********"+coverDownload.error);
		}
		else{
			
			Texture2D onlineTexture = coverDownload.texture;
			
			if (onlineTexture == null){
				Debug.Log("imagen vacia");
			}
			
			tk2dSpriteCollectionSize sz2 = tk2dSpriteCollectionSize.ForTk2dCamera();
			
			// The previous generated collection and its scene object are destroyed before a new
			// one is built, so that paging does not pile up one collection per picture.
			DestroyImmediate (spriteData);
			DestroyImmediate( GameObject.Find("SpriteCollection"));
			
			spriteData = tk2dRuntime.SpriteCollectionGenerator.CreateFromTexture(onlineTexture, sz2, new Rect(0, 0, onlineTexture.width, onlineTexture.height), new Vector2(onlineTexture.width * 0.5f, onlineTexture.height * 0.5f));
			
			placeholder.SetSprite (spriteData, 0);
			
			// The first and last pages get a narrower frame (524 wide) than the inner pages (1034
			// wide); the height stays 494.
			if (indexEnciclopedia == 1 || indexEnciclopedia == maxPagesEnciclopedia) {
				putoMarcoVelsarix.GetComponent<tk2dTiledSprite>().scale = new Vector3(524, 494, 1);
			}
			else{
				putoMarcoVelsarix.GetComponent<tk2dTiledSprite>().scale = new Vector3(1034, 494, 1);
			}

			placeholder.scale = new Vector3(1, 1, 1);
		}
		// The download is disposed and unused assets are unloaded on both the error and success
		// paths, to free the texture of the previous page.
		coverDownload.Dispose();
		coverDownload = null;
		Resources.UnloadUnusedAssets();
		
	}
	
	/// <summary>
	/// Abre el video del cuento y sus respectivos cortes.
	/// </summary>
	void goToVideo(){
		
		string nombreVideo = "Cuento_"+GameState.Instance.ActiveUserUnit;
		
		GameState.Instance.CurrentVideoSelected = nombreVideo;
		// The ".mp4" extension is only appended when it is not already present, so the name never
		// ends up with it twice.
		if ( !GameState.Instance.CurrentVideoSelected.Contains(".mp4") ) {
			GameState.Instance.CurrentVideoSelected += ".mp4";
		}
		
		nombreVideo = "file:///" + Application.streamingAssetsPath + "/videos/" + GameState.Instance.CurrentVideoSelected;
		// Spaces are escaped as "%20" so that the file URL opens with the device's default player.
		nombreVideo = nombreVideo.Replace(" " , "%20");
		Debug.Log("nombreVideo: " + nombreVideo );

		Application.OpenURL(nombreVideo);
	}
}
