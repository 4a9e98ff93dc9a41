/*
 * A card thumbnail whose number label numero sets both the image, fichas/NN_min.jpg in the active
 * unit's StreamingAssets folder, and the lesson that goToFicha stores in GameState before it opens
 * the card viewer.
 */
using UnityEngine;
using System.Collections;

public class PlaceHolderScripd : MonoBehaviour {

	public tk2dTextMesh numero;
	public tk2dSprite favorite;
	public SpriteRenderer imgen;

	// Use this for initialization
	void Start () {
		StartCoroutine (showImage ());
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public IEnumerator showImage (){

		// numero.text must parse as an integer; 5 gives /fichas/05_min.jpg.
		string path = "file://" + Application.streamingAssetsPath + "/unidad" + GameState.Instance.ActiveUserUnit +string.Format("/fichas/{00:00}_min.jpg", int.Parse(numero.text));

		WWW www = new WWW(path);
		yield return www;

		Sprite mysprite = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0f, 0f), 1f);

		imgen.sprite = mysprite;
	}

	private void goToFicha(){
		GameState.Instance.ActiveUserLesson = int.Parse(numero.text);

		Application.LoadLevel("VisorFichasScene");
	}
}
