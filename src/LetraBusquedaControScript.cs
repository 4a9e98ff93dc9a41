using UnityEngine;
using System;

public class LetraBusquedaControScript : MonoBehaviour {
	public tk2dTextMesh letra;
	public string objetivo;
	public BuscaLetrasScript parent;

	/// <summary>
	/// Grid cell; compares its letter to the target and tints it on a hit.
	/// </summary>
	private void checkLetra(){
		if (letra.text.Equals(objetivo)){
			parent.hasAcertado();
			gameObject.GetComponent<tk2dSprite>().color = new Color(241/255f, 190/255f, 69/255f, 255/255f);
			// With its collider disabled, a found cell can't count again.
			gameObject.GetComponent<BoxCollider>().enabled = false;
		}else{
			parent.hasFallado();
		}
	}
}
