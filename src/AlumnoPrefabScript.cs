/*
 * Holds one pupil tile for the controller, which fills its name, photo path, identifier and user
 * record and then runs drawPhoto. drawPhoto loads the photo from disk into a sprite fitted to 161
 * by 70. Clicks toggle the deleteImage mark only while modoSeleccionarActivo is set, and modificar
 * hands the tile's data back to the controller.
 */
using UnityEngine;
using System.Collections;

public class AlumnoPrefabScript : MonoBehaviour {
	
	public GameObject addButton, deleteImage;
	public tk2dTextMesh nombre;

	public string imagenURL;
	public int puedeAnyadir, identifier;
	public Vector3 position;
	public AlumnosControllerScript parent;
	public ActiveUser usuario;
	public SpriteRenderer imgen;
	
	public bool seleccionado, modoSeleccionarActivo;

		
	public IEnumerator drawPhoto(){
		deseleccionar();
		string path =  "file:///"+ imagenURL;
		WWW www = new WWW(path);
		yield return www;
		Sprite mysprite = Sprite.Create(www.texture,new Rect(0,0,www.texture.width,www.texture.height),new Vector2(0,0),1);
		imgen.sprite = mysprite;
		Vector2 yourSizeInPixels = new Vector2(161,70);
		Vector2 nativeSize = new Vector2(www.texture.width, www.texture.height);
		Vector2 scaleFinal;
		
		// Uses the smaller ratio so the whole image fits the box. Example: a 322 by 70 texture
		// gives ratios 0.5 and 1, so both axes scale by 0.5 to 161 by 35.
		if (yourSizeInPixels.x/nativeSize.x < yourSizeInPixels.y/nativeSize.y) {
			scaleFinal = new Vector2(yourSizeInPixels.x/nativeSize.x,yourSizeInPixels.x/nativeSize.x);
		}
		else{
			scaleFinal = new Vector2(yourSizeInPixels.y/nativeSize.y,yourSizeInPixels.y/nativeSize.y);
		}
		imgen.gameObject.transform.localScale=new Vector3(scaleFinal.x,scaleFinal.y,1);
		Debug.Log("ANchura px: "+ www.texture.width*scaleFinal.x);
		// With the sprite pivot at 0,0, moving left by half the scaled width centres the photo
		// horizontally on the tile.
		imgen.transform.localPosition = new Vector3(-(www.texture.width*scaleFinal.x*0.5f),imgen.transform.localPosition.y,imgen.transform.localPosition.z);
		imgen.sortingOrder =2;
		www.Dispose();
	}
	
	void modificar(){
		parent.modifyJugador(identifier,nombre.text,imagenURL);
	}

	public void deseleccionar(){
		seleccionado = false;
		deleteImage.SetActive(seleccionado);
	}

	void seleccionar(){
		
		if (!modoSeleccionarActivo) {
			return;
		}

		if (seleccionado) {
			seleccionado = false;
			
			deleteImage.SetActive(seleccionado);
		}else{
			seleccionado = true;
			deleteImage.SetActive(seleccionado);
		}
	}
}
