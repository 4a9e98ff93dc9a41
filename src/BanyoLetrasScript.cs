/*
 * Runs a bubble-popping number game. Start picks the digit set for the active user's unit and
 * shuffles it. showNewTarget then shows one digit and spawns ten drifting bubbles, some of which
 * carry that digit. Each bubble reports a tap through checkBubble, which counts hits against
 * numNumeros. Once every target bubble is popped, checkBubble advances index and starts either the
 * next round or, after the last round, callSplash.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class BanyoLetrasScript : MonoBehaviour {
	public GameObject burbujaPrefab;
	public GameObject letraAmostrar;
	public GameObject info;
	public GameObject existo;
	public GameObject estrella;
	public tk2dClippedSprite barrita;

	private string[] abcdario;
	private string[] listaEjercicio;

	/// <summary>
	/// Position of the current target in the shuffled abcdario, and also the number of finished
	/// rounds that the progress bar uses.
	/// </summary>
	private int index;
	/// <summary>
	/// Hits on the current target; checkBubble compares this with numNumeros, the number of target
	/// bubbles spawned.
	/// </summary>
	private int aciertos;
	private int numNumeros;

	void Start() {
		showInfo();
		index=0;
		// Only units 1–3 fill abcdario: unit 1 gets 3 digits, unit 2 gets 6 and unit 3 gets 10.
		switch(GameState.Instance.ActiveUserUnit){
		case 1:
			abcdario = new string[]{"1", "2", "3"};
			break;
		case 2:
			abcdario = new string[]{"1", "2", "3", "4", "5", "6"};
			break;
		case 3:
			abcdario = new string[]{"0","1", "2", "3", "4", "5", "6", "7", "8", "9"};
			break;
		}
		// Shuffles in place by swapping each slot with a random slot at or after it.
		for (int i = 0; i < abcdario .Length; i++){
			//Selecciona un elemento de la lista aleatoriamente
			string tmp = abcdario [i];
			int r = UnityEngine.Random.Range(i , abcdario .Length);
			abcdario [i] = abcdario [r];
			abcdario [r] = tmp;
		}
		Debug.Log("abcdario: " + abcdario.ToString());
		StartCoroutine(showNewTarget());
	}

	private IEnumerator showNewTarget(){
		yield return new WaitForSeconds(0.5f);
		aciertos = 0;
		deleteAllBubbles();
		int spriteID = letraAmostrar.GetComponent<tk2dSprite>().GetSpriteIdByName(abcdario[index].ToString()); 
		letraAmostrar.GetComponent<tk2dSprite>().spriteId = spriteID;
		letraAmostrar.SetActive(true);
		// The int Range excludes its max, so this gives 2–7 target bubbles; the second loop adds
		// 10 minus that many distractors, so there are always ten bubbles in all.
		numNumeros = UnityEngine.Random.Range(2, 8);
		for(int i = 0; i < numNumeros; i++){
			GameObject burAux = Instantiate(burbujaPrefab)as GameObject;
			burAux.transform.position = new Vector3(UnityEngine.Random.Range(91, 933), UnityEngine.Random.Range(91, 677), -5);
			burAux.GetComponent<BurbujaBanyoScript>().parent = this;
			burAux.GetComponent<BurbujaBanyoScript>().letra = abcdario[index].ToString();
			burAux.GetComponent<BurbujaBanyoScript>().updateLetra();
			burAux.SetActive(true);
		}
		for(int i = 0; i < 10-numNumeros; i++){
			GameObject burAux = Instantiate(burbujaPrefab)as GameObject;
			burAux.SetActive(true);
			burAux.transform.position = new Vector3(UnityEngine.Random.Range(91, 933), UnityEngine.Random.Range(91, 677), -5);
			burAux.GetComponent<BurbujaBanyoScript>().parent = this;
			int randomitem;
			// Redraws until the index differs from the target's; the digits are distinct, so a
			// distractor never shows the target digit.
			do {
				randomitem = UnityEngine.Random.Range(0, abcdario.Length);
			}while (randomitem == index);
			burAux.GetComponent<BurbujaBanyoScript>().letra = abcdario[randomitem].ToString();
			burAux.GetComponent<BurbujaBanyoScript>().updateLetra();
			burAux.SetActive(true);
		}

		float totalPantallas = 6;
		if (GameState.Instance.ActiveUserUnit == 1) {
			totalPantallas = 3;
		}
		// index is an int and totalPantallas a float, so the width is fractional: unit 2 at index
		// 2 gives 2/6 ≈ 0.33, and the star moves to -155 + 2×53.83 ≈ -47.3.
		barrita.ClipRect = new Rect(new Vector2(0, 0), new Vector2((index / totalPantallas), 1));
		estrella.transform.localPosition = new Vector3(-155+(index*(323/totalPantallas)), estrella.transform.localPosition.y, estrella.transform.localPosition.z);
		
	}

	public bool checkBubble(string letraBub){
		// A bubble left over once the screen's targets are all popped is a miss, as index has moved on.
		if (aciertos < numNumeros && letraBub.Equals(abcdario[index].ToString())){
			aciertos++;
			if(numNumeros == aciertos){
				index++;
				// Unit 1 ends after 3 rounds and units 2 and 3 after 6.
				if(index==3 && GameState.Instance.ActiveUserUnit==1 ||
				   index==6 && GameState.Instance.ActiveUserUnit==3 || index==6 && GameState.Instance.ActiveUserUnit==2){
					StartCoroutine(callSplash());
				}else{
					StartCoroutine(showNewTarget());
				}
			}
			return true;
		}else{
			return false;
		}
	}

	private IEnumerator callSplash(){
		yield return new WaitForSeconds(0.75f);
		deleteAllBubbles();
		float totalPantallas = 6;
		if (GameState.Instance.ActiveUserUnit == 1) {
			totalPantallas = 3;
		}
		// Redraws the bar at the final index so that it reaches full width (6/6 = 1, star at -155
		// + 323 = 168) before the success screen.
		barrita.ClipRect = new Rect(new Vector2(0, 0), new Vector2((index / totalPantallas), 1));
		estrella.transform.localPosition = new Vector3(-155+(index*(323/totalPantallas)), estrella.transform.localPosition.y, estrella.transform.localPosition.z);
		StartCoroutine(existo.GetComponent<ExitoScript>().showExito());
	}

	/// <summary>
	/// Destroys objects named burbuja(Clone), the name Instantiate gives copies of the prefab, one
	/// per pass until Find returns none.
	/// </summary>
	private void deleteAllBubbles(){
		do {
			DestroyImmediate(GameObject.Find("burbuja(Clone)"));
		} while (GameObject.Find("burbuja(Clone)"));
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
