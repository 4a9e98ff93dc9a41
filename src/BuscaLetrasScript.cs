/*
 * Runs a letter-search grid. Start loads the unit 1 setup and calls getNewObjetivo. That coroutine
 * clears the grid, picks a target letter, lays out numeroCuadrados cells holding 2 or more copies
 * of the target among other letters, and advances the progress bar. Each cell reports through
 * hasAcertado or hasFallado; hasAcertado counts down numeroObjetivos and starts the next screen
 * once every copy is found. When pantallas reaches zero, the bar fills and the success screen
 * shows.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class BuscaLetrasScript : MonoBehaviour {
	public GameObject info;
	public GameObject estrella;
	public GameObject existo;
	public AudioSource acierto;
	public AudioSource fallo;
	public GameObject cuadricula;
	public GameObject prefab;
	public tk2dTextMesh objetivo;
	public tk2dClippedSprite barrita;

	//Listas
	private List<string> letras;
	private List<string> objetivos;

	/// <summary>
	/// Screens still to play; decremented after each grid is built.
	/// </summary>
	private int pantallas;
	private int numeroCuadrados;
	private int numeroObjetivos;

	void Start() {
		unidad1();
		showInfo();
		StartCoroutine(getNewObjetivo());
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

	private IEnumerator getNewObjetivo(){
		yield return new WaitForSeconds(1.5f);
		do {
			DestroyImmediate(GameObject.Find("PrefabLetra(Clone)"));
		} while (GameObject.Find("PrefabLetra(Clone)"));
		if (pantallas <= 0){
			objetivo.text = string.Empty;
			barrita.ClipRect = new Rect(new Vector2(0, 0), new Vector2(1, 1));
			estrella.transform.localPosition = new Vector3(155, estrella.transform.localPosition.y, estrella.transform.localPosition.z);
			StartCoroutine(existo.GetComponent<ExitoScript>().showExito());
		}else{
			// Each target is removed once used, so across unidad1's five screens each vowel is the
			// target once.
			int index = UnityEngine.Random.Range(0, objetivos.Count);
			string letraObjetivo = objetivos[index];
			objetivos.RemoveAt(index);
			objetivo.text = letraObjetivo;
			// Range excludes its max: with 16 cells, Range(2, 4) gives 2 or 3 copies of the
			// target.
			numeroObjetivos = UnityEngine.Random.Range(2, numeroCuadrados/4);
			List<string> letrasMostrar = new List<string>();
			for (int i = 1; i <= numeroObjetivos; i++){
				letrasMostrar.Add(letraObjetivo);
			}
			// Only non-target letters are added here, so the grid holds exactly numeroObjetivos
			// targets.
			do{
				string letraAux = letras[UnityEngine.Random.Range(0, letras.Count)];
				if (!(letraAux.Equals(letraObjetivo))){
					letrasMostrar.Add(letraAux);
				}
			}while(letrasMostrar.Count<numeroCuadrados);
			//randomizamos la lista
			for (int i = letrasMostrar.Count-1; i > 0; i--){
				//Selecciona un elemento de la lista aleatoriamente
				int rnd = UnityEngine.Random.Range (0, i + 1);
				//Los intercambia
				string temp = letrasMostrar[i];
				letrasMostrar[i] = letrasMostrar[rnd];
				letrasMostrar[rnd] = temp;
			}

			float xIni = 341;
			float yIni = 498;
			// Cells sit four per row, 113.5 apart from x=341, and every fourth cell drops the row
			// by 113, so 16 cells fill rows at y 498, 385, 272 and 159.
			for (int i = 1; i <= numeroCuadrados; i++){
				GameObject auxLetra = Instantiate(prefab) as GameObject;
				auxLetra.GetComponent<LetraBusquedaControScript>().letra.text = letrasMostrar[i-1];
				auxLetra.GetComponent<LetraBusquedaControScript>().objetivo = letraObjetivo;
				auxLetra.transform.localPosition = new Vector3(xIni, yIni, auxLetra.transform.position.z);
				xIni = xIni + 113.5f;
				auxLetra.SetActive(true);
				if (i % 4 == 0){
					xIni = 341;
					yIni = yIni - 113;
				}
			}
			//actualizamos las pantallas
			float totalPantallas = 5;
			Debug.Log("Barrita : " + ((totalPantallas - pantallas) / totalPantallas));
			// Progress is measured before the decrement: on the third screen pantallas is 3, so
			// (5-3)/5 = 0.4 and the star sits at -155 + 2×64.6 = -25.8.
			barrita.ClipRect = new Rect(new Vector2(0, 0), new Vector2(((totalPantallas - pantallas) / totalPantallas), 1));
			estrella.transform.localPosition = new Vector3(-155+((totalPantallas - pantallas)*(323/totalPantallas)), estrella.transform.localPosition.y, estrella.transform.localPosition.z);
			pantallas--;
		}
	}

	public void hasAcertado(){
		acierto.Play();
		numeroObjetivos--;
		if (numeroObjetivos <= 0){
			StartCoroutine(getNewObjetivo());
		}
	}
	
	public void hasFallado(){
		fallo.Play();
	}

	private void unidad1(){
		pantallas = 5;
		numeroCuadrados = 16;
		cuadricula.GetComponent<tk2dSprite>().SetSprite(4);
		letras = new List<string>{"A", "E", "I", "O","U"};
		objetivos = new List<string>{"A", "E", "I", "O","U"};
	}

	private void unidad2(){
		pantallas = 8;
		numeroCuadrados = 30;
		cuadricula.GetComponent<tk2dSprite>().SetSprite(9);
		letras = new List<string>{"A", "E", "I", "O", "U", "M", "P", "L", "S", "T"};
		objetivos = new List<string>{"A", "E", "I", "O","U"};
	}

	private void unidad3(){
		pantallas = 10;
		numeroCuadrados = 40;
		cuadricula.GetComponent<tk2dSprite>().SetSprite(7);
		letras = new List<string>{"A", "E", "I", "O", "U"};
		objetivos = new List<string>{"A", "E", "I", "O","U"};
	}
}
