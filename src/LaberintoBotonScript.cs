/*
 * Handles a tap on one maze tile: a solution tile whose order equals the parent's nextIndex plays
 * the success sound, takes the round's colour, stops taking taps and advances the parent's
 * counter; any other tap plays the fail sound.
 */
using UnityEngine;

public class LaberintoBotonScript : MonoBehaviour {
	public int orden;
	public bool correcto;
	public AudioSource acierto;
	public AudioSource fallo;
	public LaberintoScript parent;

	private void tocado()
	{
		Debug.Log ("Orden: " + orden);
		if (correcto && parent.nextIndex == orden) {
			acierto.Play();
			Color color = new Color();
			switch(parent.page)
			{
			case 1:
				color = new Color(40.0f/255.0f,136.0f/255.0f,180.0f/255.0f,1f);
				break;
			case 2:
				color = new Color(232.0f/255.0f,80.0f/255.0f,14.0f/255.0f,1f);
				break;
			case 3:
				color = new Color(16.0f/255.0f,147.0f/255.0f,117.0f/255.0f,1f);
				break;
			}
			gameObject.GetComponent<tk2dSprite>().color = color;
			gameObject.GetComponent<BoxCollider>().enabled = false;
			parent.nextIndex++;
			parent.checkpage();

		} else {
            fallo.Play();
        }
    }
}
