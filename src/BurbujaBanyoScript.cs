/*
 * A bubble that drifts around the screen and shows its letra as a sprite. When pressed, it asks
 * its parent BanyoLetrasScript whether it was a hit, then either pops or plays a miss sound.
 */
using UnityEngine;
using System;
using System.Collections;

public class BurbujaBanyoScript : MonoBehaviour {
	public string letra;
	public GameObject letraSprite;
	public GameObject burbujaExplotada;
	public AudioSource aciertoAudio;
	public AudioSource falloAudio;
	[HideInInspector]
	public BanyoLetrasScript parent;
	

	void Start() {
		move();
	}

	private void move(){
		// oncomplete calls move again, so the bubble keeps gliding to new random points, and each
		// leg takes 3–14 seconds.
		iTween.MoveTo(gameObject, iTween.Hash("x", UnityEngine.Random.Range(91, 933), "y", UnityEngine.Random.Range(91, 677), "time", UnityEngine.Random.Range(3, 15), "easetype", "linear", "oncomplete", "move")); 
	}

	public void updateLetra(){
		Debug.Log("letra.ToString(): " + letra.ToString());
		int spriteId = letraSprite.GetComponent<tk2dSprite>().GetSpriteIdByName(letra.ToString());
		letraSprite.GetComponent<tk2dSprite>().spriteId = spriteId;
	}

	/// <summary>
	/// On a hit, the popped sprite shows for 0.15 s before the sound plays and the bubble hides; a
	/// miss leaves the bubble in play.
	/// </summary>
	private IEnumerator pressed(){
		if (parent.checkBubble(letra)){
			burbujaExplotada.SetActive(true);
			this.GetComponent<tk2dSprite>().scale = new Vector3(0, 0, 0);
			yield return new WaitForSeconds(0.15f);
			aciertoAudio.Play();
			this.gameObject.SetActive(false);
		}else{
			falloAudio.Play();
		}
	}
}
