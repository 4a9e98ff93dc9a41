/*
 * Runs a counting game. Start picks digits for the active unit and shuffles them. showNewTarget
 * then hides the digit, chooses one picture and places that many copies in distinct cells of a 3×3
 * grid. objetoTocado counts taps and marks and disables each tapped copy. When the count matches
 * the digit, it reveals the digit and starts either the next round or, after the last round,
 * callSplash.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class CantidadesScript : MonoBehaviour {
	public tk2dClippedSprite barrita;
	public GameObject numeroAMostrar;
	public GameObject info;
	public GameObject existo;
	public GameObject estrella;
	public GameObject prefab;
	public AudioSource click;
	public AudioSource acierto;

	private int index;
	private int tocados;
	private string imagenUsada;
	private string[] abcdario;
	private string[] imagenes;
	
	
	void Start() {
		showInfo();
		imagenes = new string[]{"disco", "estrella", "llave", "manzana", "nube", "paraguas", "polo", "reloj", "sol"};
		index = 0;
		// Units 1, 2 and 3 use 3, 6 and 9 digits; the loop below shuffles them in place by
		// swapping each slot with a random slot at or after it.
		switch(GameState.Instance.ActiveUserUnit){
		case 1:
			abcdario = new string[]{"1", "2", "3"};
			break;
		case 2:
			abcdario = new string[]{"1", "2", "3", "4", "5", "6"};
			break;
		case 3:
			abcdario = new string[]{"1", "2", "3", "4", "5", "6", "7", "8", "9"};
			break;
		}
		for (int i = 0; i < abcdario .Length; i++){
			//Selecciona un elemento de la lista aleatoriamente
			string tmp = abcdario [i];
			int r = UnityEngine.Random.Range(i , abcdario .Length);
			abcdario [i] = abcdario [r];
			abcdario [r] = tmp;
		}
		StartCoroutine(showNewTarget());
	}

	private IEnumerator showNewTarget(){
		// tocados is reset before the delay, and the previous round's copies stay on screen for
		// those 2.25 seconds.
		tocados = 0;
		yield return new WaitForSeconds(2.25f);
		do {
			DestroyImmediate(GameObject.Find("prefab(Clone)"));
		} while (GameObject.Find("prefab(Clone)"));
		int numeroEjemplo = Int32.Parse(abcdario[index]);
		// The digit stays hidden at zero scale until the count is reached, when objetoTocado
		// scales it back to 1.
		numeroAMostrar.transform.localScale = new Vector3(0,0,0);
		numeroAMostrar.SetActive(false);
		numeroAMostrar.GetComponent<tk2dSprite>().SetSprite(numeroEjemplo.ToString());
		int randomIndex = UnityEngine.Random.Range(0, imagenes.Length);
		imagenUsada = imagenes[randomIndex];

		List<Vector3> posiciones = new List<Vector3>();
		posiciones.Add(new Vector3(158,585,1));
		posiciones.Add(new Vector3(378,585,1));
		posiciones.Add(new Vector3(600,585,1));
		posiciones.Add(new Vector3(158,397,1));
		posiciones.Add(new Vector3(378,397,1));
		posiciones.Add(new Vector3(600,397,1));
		posiciones.Add(new Vector3(158,209,1));
		posiciones.Add(new Vector3(378,209,1));
		posiciones.Add(new Vector3(600,209,1));

		// Nine objects take all nine slots.
		for (int i = 0; i < numeroEjemplo; i++){
			GameObject prefabAux = Instantiate(prefab)as GameObject;
			prefabAux.GetComponent<tk2dSprite>().SetSprite(imagenUsada);
			int indexPos = UnityEngine.Random.Range(0, posiciones.Count-1);
			prefabAux.transform.position = posiciones[indexPos];
			// Removing each used slot keeps two copies from sharing a cell.
			posiciones.RemoveAt(indexPos);
			prefabAux.SetActive(true);
		}
		float totalPantallas = 6;
		if (GameState.Instance.ActiveUserUnit == 1) {
			totalPantallas = 3;
		}
		barrita.ClipRect = new Rect(new Vector2(0, 0), new Vector2((index / totalPantallas), 1));
		estrella.transform.localPosition = new Vector3(-155+(index*(323/totalPantallas)), estrella.transform.localPosition.y, estrella.transform.localPosition.z);
		
	}

	private void objetoTocado (tk2dUIItem item) {
		tocados++;
		click.Play();
		// The _act sprite marks the copy as counted, and disabling its tk2dUIItem stops a second
		// tap from counting it again.
		item.gameObject.GetComponent<tk2dSprite>().SetSprite(imagenUsada+"_act");
		item.gameObject.GetComponent<tk2dUIItem>().enabled = false;
		// Completion when taps equal the shown digit.
		if (tocados == Int32.Parse(abcdario[index].ToString())){
			index++;
			// Unit 1 ends after 3 rounds and units 2 and 3 after 6.
			if(index==3 && GameState.Instance.ActiveUserUnit==1 ||
			   index==6 && GameState.Instance.ActiveUserUnit==3 || index==6 && GameState.Instance.ActiveUserUnit==2){
				acierto.Play();
				numeroAMostrar.SetActive(true);
				iTween.ScaleTo(numeroAMostrar, iTween.Hash("x", 1f, "y", 1f, "z", 1f, "easetype", iTween.EaseType.easeOutElastic, "time", 0.15f));
				StartCoroutine(callSplash());
			}else{
				acierto.Play();
				numeroAMostrar.SetActive(true);
				iTween.ScaleTo(numeroAMostrar, iTween.Hash("x", 1f, "y", 1f, "z", 1f, "easetype", iTween.EaseType.easeOutElastic, "time", 0.15f));
				StartCoroutine(showNewTarget());
			}
		}
	}

	private IEnumerator callSplash(){
		yield return new WaitForSeconds(0.75f);
		float totalPantallas = 6;
		if (GameState.Instance.ActiveUserUnit == 1) {
			totalPantallas = 3;
		}
		// At the final index the bar fills: 6/6 = 1, and the star reaches -155 + 323 = 168.
		barrita.ClipRect = new Rect(new Vector2(0, 0), new Vector2((index / totalPantallas), 1));
		estrella.transform.localPosition = new Vector3(-155+(index*(323/totalPantallas)), estrella.transform.localPosition.y, estrella.transform.localPosition.z);
		StartCoroutine(existo.GetComponent<ExitoScript>().showExito());
	}

	private void goBack()
	{
		Application.LoadLevel("JuegosSelectorScene");
	}

	private void showInfo(){
		info.SetActive(true);
		info.GetComponent<InfoBoxScript>().showInfoBox();
	}

	private void hideInfo(){
		StartCoroutine(info.GetComponent<InfoBoxScript>().hide());
	}
}
