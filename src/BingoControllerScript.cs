/*
 * Drives a letter bingo. A drum spins continuously, and each muestraLetra run draws a random
 * letter from the current list. It loads the letter's audio, animates a ball, shows the letter in
 * upper and lower case, plays the sound and removes the letter from the list. soloAbc and soloAei
 * switch between the full alphabet and the five vowels, and they mark the active mode through the
 * abc and aei sprite ids, which muestraLetra reads when the list runs out.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class BingoControllerScript : MonoBehaviour {
	public GameObject info;
	public GameObject bombo;
	public GameObject bola;
	public tk2dTextMesh letraMay;
	public tk2dTextMesh letraMin;
	public tk2dTextMesh letraBola;
	public tk2dSprite abc;
	public tk2dSprite aei;
	
	public AudioSource letra;

	private List<string> letras;
	private bool bloqueada;

	void Start(){
		// RotateBy takes z in full turns, so the drum makes one turn every 5 seconds, looping.
		iTween.RotateBy(bombo, iTween.Hash("z", 1f, "time", 5f, "easetype", "linear", "looptype", iTween.LoopType.loop));
		soloAbc();
		showInfo();
	}
	
	private void showInfo(){
		info.SetActive(true);
		info.GetComponent<InfoBoxScript>().showInfoBox();
	}
	
	private void hideInfo(){
		StartCoroutine(info.GetComponent<InfoBoxScript>().hide());
	}

	private void goToAlumnos(){
		Application.LoadLevel("AlumnosScene");
	}
	private void goAtras(){
		Application.LoadLevel("JuegosSelectorScene");
	}

	private IEnumerator muestraLetra(){
		// An emptied list is refilled in its current mode: only soloAei sets id 2 on abc, and only
		// soloAbc sets id 8 on aei.
		if (letras.Count <= 0  && abc.spriteId==2){
			soloAei();
		}
		if (letras.Count <= 0  && aei.spriteId==8){
			soloAbc();
		}
		// bloqueada stops a second draw from starting while one is still animating; such a call
		// does nothing and ends.
		if (!bloqueada){
			bloqueada = true;
			int indiceLetra;
			indiceLetra = UnityEngine.Random.Range(0, letras.Count);
			// For example, the letter Ñ loads StreamingAssets/audios/Ñ.ogg; spaces in the path are
			// escaped as %20 for the file URL.
			WWW www = new WWW(("file:///" + Application.streamingAssetsPath + "/audios/" + letras[indiceLetra].ToUpper() + ".ogg").Replace(" ", "%20"));
			letra.clip = www.audioClip;
			// Waits a frame at a time until the clip has loaded or failed; a failed clip still
			// reaches Play.
			while (letra.clip.loadState != AudioDataLoadState.Loaded && letra.clip.loadState != AudioDataLoadState.Failed) { yield return null; }
			www.Dispose();
			bola.SetActive(true);
			iTween.MoveBy(bola, iTween.Hash("y", -100f, "time", 1.5f, "easetype", "linear"));
			iTween.ScaleTo(bola, iTween.Hash("x", 1f, "y", 1f, "time", 1.5f, "easetype", "linear"));
			yield return new WaitForSeconds(0.5f);
			letraBola.text = letras[indiceLetra].ToUpper();
			yield return new WaitForSeconds(1.5f);
			letraMay.text = letras[indiceLetra].ToUpper();
			letraMin.text = letras[indiceLetra].ToLower();
			letra.Play();
			yield return new WaitForSeconds(0.15f);
			bola.transform.localScale = new Vector3(0, 0, 0);
			iTween.MoveBy(bola, iTween.Hash("y", 100f, "time", 0.1f, "easetype", "linear"));
			letraBola.text = string.Empty;
			yield return new WaitForSeconds(0.15f);
			bola.SetActive(false);
			letras.RemoveAt(indiceLetra);
			bloqueada = false;
		}
		yield return 0;
	}

	private void soloAei(){
		abc.SetSprite(2);
		aei.SetSprite(1);
		letraMay.text = string.Empty;
		letraMin.text = string.Empty;
		letras = new List<string>{"A", "E", "I", "O", "U",};
	}

	private void soloAbc(){
		abc.SetSprite(4);
		aei.SetSprite(8);
		letraMay.text = string.Empty;
		letraMin.text = string.Empty;
		letras = new List<string>{"A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "Ñ", "O", "P", "Q", "R", "S", "T", "U", "V", "W", "X", "Y", "Z",};
	}

}
