using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the card viewers: the current card and its pages, the info box, the sounds and the success splash.
/// </summary>
public class ViewerController : MonoBehaviour
{
	protected Card card;
	protected List<Page> listPages = new List<Page>();
	protected Page currentPage;
	public GameObject controller;
	protected tk2dSpriteCollectionData spriteCollectionData;

	public GameObject counterPrefab;
	public GameObject infoBoxPrefab;
	public AudioSource audioSourceSuccess;
	public AudioSource audioSourceFail;
	public AudioSource audioSourceBounce;

	protected int stars;
	private bool successSplashShowing;

	public bool SuccessSplashShowing
	{
		get { return this.successSplashShowing; }
		set { this.successSplashShowing = value; }
	}

	protected void initCard()
	{
		card = GameState.Instance.CurrenCard;
	}

	protected void initPages()
	{
	}

	protected virtual void showElements()
	{
	}

	protected virtual void showExitoSplash()
	{
	}

	protected void Update()
	{
	}

	protected void showInfoBox()
	{
		infoBoxPrefab.SetActive(true);
	}

	protected void hideInfoBox()
	{
		infoBoxPrefab.SetActive(false);
	}

	protected IEnumerator showExitoSplashWithStarsAndDelay(int numStars, float delay)
	{
		yield return new WaitForSeconds(delay);
	}

	protected IEnumerator goBackWithLoadingScene()
	{
		yield return 0;
	}
}
