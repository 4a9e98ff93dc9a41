/*
 * One keyboard key holding its letter and a short press animation.
 */
using UnityEngine;

public class Keyboard_Key_Script : MonoBehaviour 
{
	public tk2dTextMesh txtLetter;
	public KeyboardScript keyboardController;
	public string letter;

	[HideInInspector]
	public bool blocked;
	[HideInInspector]
	public bool pressed;

	private float timePressed = 0.05f;
	private float timeReleased = 0.05f;

	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}

	/// <summary>
	/// Grows to 1.1 over 0.05 s, then after that delay shrinks back over 0.05 s. Only then is
	/// pressed cleared, so KeyboardScript ignores the key for about 0.1 s.
	/// </summary>
	public void efectoClick()
	{
		iTween.ScaleTo(gameObject, iTween.Hash("x", 1.1f, "y", 1.1f, "z", 1f, "easetype", iTween.EaseType.easeInSine, "time", timePressed));				
		iTween.ScaleTo(gameObject, iTween.Hash("x", 1f, "y", 1f, "z", 1f, "easetype", iTween.EaseType.easeInSine, "time", timeReleased, "delay", timePressed,  "oncompletetarget", gameObject, "oncomplete", "onCompleteEfectoClick"));				

	}

	private void onCompleteEfectoClick()
	{
		pressed = false;
	}

	public string getLetter()
	{
		return letter;
	}
}
