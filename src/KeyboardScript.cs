/*
 * On-screen keyboard that slides its layer up by offset to show and down to hide. It reports key
 * presses and the show and hide stages through static events. A moving flag blocks new slides
 * until iTween calls the completion method named in the tween.
 */
using UnityEngine;
using System.Collections.Generic;

public class KeyboardScript : MonoBehaviour 
{
	public GameObject layer;
    public AudioSource audioSourceKeyboard;
    public AudioClip clipKeyPressed;
	public delegate void Keyboard_key_Pressed( string letter );
	public static event Keyboard_key_Pressed onKeyPressed;

	public delegate void Keyboard_onShow();
	public static event Keyboard_onShow onShow;
	public delegate void Keyboard_onHide();
	public static event Keyboard_onHide onHide;

	public delegate void Keyboard_onCompleteShow();
	public static event Keyboard_onCompleteShow onCompleteShow;

	public delegate void Keyboard_onCompleteHide();
	public static event Keyboard_onCompleteHide onCompleteHide;

	public List<GameObject> listKeys = new List<GameObject>();

	public CrucigramaScript crucigramaController; 

	private float offset = 800f;
	private bool showing;
	private bool moving;
	private bool typing;

	private Keyboard_Key_Script keyController;

	void Start () 
	{
		foreach (GameObject key in listKeys)
		{
			// Each key's collider is sized to its sprite bounds, then disabled and enabled again.
			key.GetComponent<BoxCollider>().size = key.GetComponent<tk2dSprite>().GetBounds().size;
			key.GetComponent<BoxCollider>().enabled = false;
			key.GetComponent<BoxCollider>().enabled = true;

		}
	}
	
	void Update () 
	{
	
	}

	public void show()
	{
		if(moving)
			return;

		// moving is only cleared in completedShow, which iTween finds by this name, so renaming
		// that method leaves the keyboard stuck.
		iTween.MoveBy(layer, iTween.Hash("x", 0f, "y", offset, "z", 0f, "easetype", iTween.EaseType.easeInSine, "time", 0.2f, "oncompletetarget",gameObject, "oncomplete", "completedShow"));
		moving = true;

		if(onShow != null)
			onShow();
	}

	public void hide()
	{
		if(moving)
			return;

		iTween.MoveBy(layer, iTween.Hash("x", 0f, "y", offset*-1.0, "z", 0f, "easetype", iTween.EaseType.easeInSine, "time", 0.2f, "oncompletetarget",gameObject, "oncomplete", "completedHide"));
		moving = true;

		if(onHide != null)
			onHide();
	}

	private void completedShow()
	{
		showing = true;
		moving = false;

		if(onCompleteShow != null)
			onCompleteShow();
	}

	private void completedHide()
	{
		showing = false;
		moving = false;

		if(onCompleteHide != null)
			onCompleteHide();
	}

	/// <summary>
	/// Blocked keys and keys still in their click effect are ignored. The key clears pressed itself
	/// when its effect ends.
	/// </summary>
	public void keyPressed(tk2dUIItem item)
	{
		if(item.transform.GetComponent<Keyboard_Key_Script>().blocked 
		   || item.transform.GetComponent<Keyboard_Key_Script>().pressed)
			return;

        playAudioKey();
		keyController = item.GetComponent<Keyboard_Key_Script>();
		keyController.pressed = true;
		keyController.efectoClick();

		if(onKeyPressed != null)
			onKeyPressed(keyController.getLetter());
	}

	public void backgroundClick()
	{
		typing = true;
	}

	/// <summary>
	/// The first layerClick after backgroundClick only clears typing and does not toggle the
	/// keyboard. Otherwise it hides the keyboard when shown and shows it when hidden.
	/// </summary>
	public void layerClick()
	{
		if(moving)
			return;

		if(typing)
		{
			typing = false;
			return;
		}

		if(showing)
			hide();
		else
			show();
	}

    private void playAudioKey()
    {
        audioSourceKeyboard.clip = clipKeyPressed;
        audioSourceKeyboard.Play();
    }

	public bool isMoving()
	{
		return moving;
	}
}
