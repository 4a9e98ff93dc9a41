/*
 * Builds the pictogram grid for the active unit from picto/info.plist in StreamingAssets, and
 * shows one pictogram enlarged with its text and, optionally, its audio. Start reads the plist,
 * then paint places NumHistorias tiles, six per row, waiting for each tile's image before creating
 * the next. A tile's openImage runs showImage here, which reads the caption and the audio name
 * from the plist by the image's key. soundActive, switched by toogleSound, decides whether the
 * audio plays.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PictogramasScript : MonoBehaviour {

	public GameObject prefabPicto;
	public List<GameObject> prefabLetrPicto;
	
	public AudioSource sonido;
	public SpriteRenderer mostrarLetraImagen;
	public tk2dTextMesh mostrarLetraTexto;
	public GameObject mostrarLetra;
	public tk2dSprite soundButton;
	
	private PList hsPlist;
	
	private bool soundActive = true;
	
	// Use this for initialization
	void Start () {
		Debug.Log ("tura: " + Application.streamingAssetsPath + "/unidad" + GameState.Instance.ActiveUserUnit + "/picto/info.plist");
		string path =  Application.streamingAssetsPath + "/unidad" + GameState.Instance.ActiveUserUnit + "/picto/info.plist";
		hsPlist = new PList(path);
	
		StartCoroutine (paint ());
	}

	private IEnumerator paint(){

		// Tiles step 123 units right, and after every sixth tile the row moves 123 down; tile 1
		// sits at (170, 529), and tile 7 at (170, 406).
		int increaseX = 123;
		int increaseY = 123;
		
		float originX = 170;
		float originY = 529;
		
		float x = 0;
		float y = 0;
		
		int numHistorias = (int)hsPlist["NumHistorias"];

		for (int i=1; i<=numHistorias;i++) {
			GameObject layout = (GameObject) Instantiate (this.prefabPicto);
			layout.transform.localPosition = new Vector3 (x+originX,y+originY, 0);
			layout.SetActive(true);
			layout.GetComponent<PictoImageScript>().parent = this;
			// The number is padded to two digits, so tile 3 is named picto_03, and tile 100 is
			// picto_100.
			layout.GetComponent<PictoImageScript>().imageName = string.Format("picto_{00:00}", i);
		
			yield return StartCoroutine(layout.GetComponent<PictoImageScript>().showImage());

			
			x+= increaseX;
			
			if (i%6 == 0) {
				y-=increaseY;
				x = 0;
			}
			this.prefabLetrPicto.Add(layout);
		}
				       
	}
	
	private void toogleSound(){
		if (soundActive) {
			// The sprite shows the state after the switch: 30 when sound goes off, 23 when it
			// comes back on.
			soundButton.SetSprite(30);
		} else {
			soundButton.SetSprite(23);
		}
		soundActive = !soundActive;


	}
	
	/// <summary>
	/// Closing the view also stops any audio that is still playing.
	/// </summary>
	private void closeImage(){
		mostrarLetra.SetActive(false);
		sonido.Stop();
	}
	
	public IEnumerator showImage(string imageName){
		mostrarLetra.SetActive(true);
		mostrarLetraImagen.gameObject.SetActive(false);
		// The plist key is the image name itself, for example picto_03, and its value is the
		// caption text.
		mostrarLetraTexto.text = (string)hsPlist[string.Format(imageName)];
		string path =  "file:///" + Application.streamingAssetsPath + "/unidad" + GameState.Instance.ActiveUserUnit + "/picto/" + imageName +".png";
		WWW coverDownload = new WWW(path);
		yield return coverDownload; 

		Sprite mysprite = Sprite.Create(coverDownload.texture, new Rect(0, 0, coverDownload.texture.width, coverDownload.texture.height), new Vector2(0f, 0f), 1f);
		
		mostrarLetraImagen.sprite = mysprite;

		coverDownload.Dispose();
		coverDownload = null;
		Resources.UnloadUnusedAssets();
		
		mostrarLetraImagen.gameObject.SetActive(true);
		
		// Half a second passes between the image appearing and the audio starting.
		yield return new WaitForSeconds(0.5f);

		
		if (soundActive) {
			// The audio key swaps picto for audio in the name, so picto_03 becomes audio_03; the
			// value gets .ogg added when it lacks it, and spaces become %20 in the file URL.
			string audioName = hsPlist[string.Format(imageName.Replace("picto", "audio"))].ToString();
			Debug.Log ("audioName: " + audioName);
			if (!audioName.Contains(".ogg")) {
				audioName += ".ogg";
			}
			
			
			WWW www = new WWW(("file:///" + Application.streamingAssetsPath + "/unidad" + GameState.Instance.ActiveUserUnit + "/picto/" + audioName).Replace(" ", "%20"));
		
			Debug.Log (("file:///" + Application.streamingAssetsPath + "/unidad" + GameState.Instance.ActiveUserUnit + "/picto/" + audioName).Replace(" ", "%20"));
			sonido.clip = www.audioClip;
			
			// Waits one frame at a time until the clip has finished loading, or has failed, before
			// playing it.
			while (sonido.clip.loadState != AudioDataLoadState.Loaded && sonido.clip.loadState != AudioDataLoadState.Failed) { yield return null; }
			
			sonido.Play();
			www.Dispose();

		}
	}
}
