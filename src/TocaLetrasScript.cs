/*
 * Shows the info box on start, and when a letter tile is tapped, flips the case of the letter in
 * its child text mesh.
 */
using UnityEngine;
using System;

public class TocaLetrasScript : MonoBehaviour {
	public GameObject info;
	
	void Start(){
		showInfo();
	}
	
	private void showInfo(){
		info.SetActive(true);
		info.GetComponent<InfoBoxScript>().showInfoBox();
	}
	
	private void hideInfo(){
		StartCoroutine(info.GetComponent<InfoBoxScript>().hide());
	}

	private void goAtras(){
		Application.LoadLevel("JuegosSelectorScene");
	}

	private void letraTocada (tk2dUIItem item) {
		// Convert.ToChar throws unless the text is exactly one character; a non-letter is not
		// lower case, so it takes the ToLower branch and stays unchanged.
		if (Char.IsLower(Convert.ToChar(item.gameObject.GetComponentInChildren<tk2dTextMesh>().text))){
			item.gameObject.GetComponentInChildren<tk2dTextMesh>().text = item.gameObject.GetComponentInChildren<tk2dTextMesh>().text.ToUpper();
		}else{
			item.gameObject.GetComponentInChildren<tk2dTextMesh>().text = item.gameObject.GetComponentInChildren<tk2dTextMesh>().text.ToLower();
		}
		Debug.Log("tocado: " + item.gameObject.GetComponentInChildren<tk2dTextMesh>().text + ", ascii: " + Char.IsLower(Convert.ToChar(item.gameObject.GetComponentInChildren<tk2dTextMesh>().text)));
	}

}
