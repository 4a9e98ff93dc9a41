/*
 * Drives one card tile. itemUpdate fills the label with the card's title in the active user
 * language, upper-cased, and sets the tile sprite from the card folder's atlas. clickCard stores
 * the parent notebook code and the card in GameState, then loadCard waits 0.1 seconds and maps the
 * card type to a scene name, which loadCardFromFadeScene loads one frame later. Card must be set
 * before itemUpdate or clickCard runs; only getCardTitle handles a null card.
 */
using System;
using UnityEngine;

using System.Collections;
using System.Collections.Generic;


/// <summary>
/// This is the card tile in a workbook page. Both the title and the scene it loads come from its
/// card.
/// </summary>
public class CardItemController : MonoBehaviour {
    private Card card;

    public tk2dTextMesh name;
    public Notebook parentNotebook;
    public tk2dSprite cardSprite;

    public Card Card
    {
        get { return this.card; }
        set { this.card = value; }
    }

    /// <summary>
    /// Reads and writes straight through to the card's FolderName, so it throws if card is null.
    /// </summary>
    public string CardName
    {
        get { return this.card.FolderName; }
        set { this.card.FolderName = value; }
    }
    /// <summary>
    /// Returns the title for GameState.Instance.ActiveUserLanguaje, or an empty string if the card
    /// is null or its Title has no entry for that language.
    /// </summary>
    private string getCardTitle()
    {
        if (card == null)
        {
            Debug.Log("***ESTO ES UN ERROR *** No se encuentra la card para extraer el titulo del infobox.");
            return string.Empty;
        }
        else
        {
            Dictionary<object, object> title = this.card.Title;
            if (title.ContainsKey(GameState.Instance.ActiveUserLanguaje))
            {
                return title[GameState.Instance.ActiveUserLanguaje].ToString();
            }
            return string.Empty;
        }

    }
    

    public IEnumerator itemUpdate()
    {
        name.text = this.getCardTitle().ToUpper();
        // Aqui es donde recogemos la foto apuntada por la card:
        if (this.card.ImageLocation.Length > 2)
        {

            // The atlas path joins notebook code and card folder, e.g. notebook "N1" and folder
            // "F2" give "N1/F2/atlas"; the sprite name is ImageLocation without its extension.
            tk2dSpriteCollectionData atlas =
            UtilitiesViewers.getAtlasFromPersistentPathFichas(GameState.Instance.CurrentNotebookCode + "/" + this.card.FolderName + "/atlas");

            cardSprite.SetSprite(atlas, Utilities.stringWithoutExtension(this.card.ImageLocation));

        }


        // Yields once so callers can run this with StartCoroutine; all the work above happens in
        // the first frame.
        yield return 0;


    }

    public void clickCard()
    {

        // GameState is filled before the load starts, so the scene that loadCard opens can read
        // the current notebook and card.
        GameState.Instance.CurrentNotebookCode = parentNotebook.NotebookID;
        GameState.Instance.CurrenCard = card;
        StartCoroutine(this.loadCard());
    }

    public IEnumerator loadCard()
    {
        Debug.Log(" Load card de tipo: " + card.Type);
		// The branches below are checked in order, and the first matching type starts the scene
		// load and ends this coroutine. "Puzzle" shares the "Arrastre" scene, and a type matching
		// none of them leaves the current scene in place.
		yield return new WaitForSeconds(0.1f);
		if (card.Type.Equals("Arrastre") && !card.HasOrder)
        {
            StartCoroutine(this.loadCardFromFadeScene("Arrastre"));
            yield break;
        }
        if (card.Type.Equals("Translation"))
        {
            StartCoroutine(this.loadCardFromFadeScene("SeleccionOrdenadoTexto"));
            yield break;
        }
        if (card.Type.Equals("Seleccion"))
        {
            StartCoroutine(this.loadCardFromFadeScene("SeleccionObjetivos"));
            yield break;
        }
        if (card.Type.Equals("Memory"))
        {
            StartCoroutine(this.loadCardFromFadeScene("Memory"));
            yield break;
        }
        if (card.Type.Equals("Difference"))
        {
            StartCoroutine(this.loadCardFromFadeScene("Differences"));
            yield break;
        }
        if (card.Type.Equals("Pintar"))
        {
            StartCoroutine(this.loadCardFromFadeScene("Paint"));
            yield break;
        }
        if (card.Type.Equals("Count"))
        {
			StartCoroutine(this.loadCardFromFadeScene("Contar"));
			yield break;
        }
        if (card.Type.Equals("Ahorcado"))
        {
			StartCoroutine(this.loadCardFromFadeScene("Ahorcado"));
			yield break;
        }
		if (card.Type.Equals("Crucigrama"))
		{
			StartCoroutine(this.loadCardFromFadeScene("Crucigrama"));
			yield break;
		}
		if (card.Type.Equals("Laberinto"))
		{
			StartCoroutine(this.loadCardFromFadeScene("Laberinto"));
			yield break;
		}
		if (card.Type.Equals("Wordsearch"))
		{
			StartCoroutine(this.loadCardFromFadeScene("SopaLetrasScene"));
			yield break;
		}
		if (card.Type.Equals("Puzzle"))
		{
			StartCoroutine(this.loadCardFromFadeScene("Arrastre"));
			yield break;
        }
        if (card.Type.Equals("Libre"))
        {
			StartCoroutine(this.loadCardFromFadeScene("Libre"));
			yield break;
        }
		if (card.Type.Equals("Trazo"))
		{
			StartCoroutine(this.loadCardFromFadeScene("Trazo"));
			yield break;
		}
		if (card.Type.Equals("SelectPaint"))
		{
			StartCoroutine(this.loadCardFromFadeScene("PintarSeleccion"));
			yield break;
		}
		// Only an ordered "Arrastre" card reaches this branch, as the first one takes the unordered
		// ones; the branches after it are never reached, because the same types already returned above.
		if ( card.Type.Equals ( "Arrastre" ) ) {
			if ( card.HasOrder ) {
				Debug.Log("Cargo la escena de seleccionArrastreOrdenado...");
				StartCoroutine(this.loadCardFromFadeScene("SeleccionArrastreOrdenadoInternacional"));
				yield break;
			}
			Debug.Log( "Cargo la escena de seleccionArrastre..." );
			StartCoroutine(this.loadCardFromFadeScene("Arrastre"));
			yield break;
        }
        if (card.Type.Equals("Memory"))
        {
            StartCoroutine(this.loadCardFromFadeScene("Memory"));
            yield break;
        }
        if (card.Type.Equals("Difference"))
        {
			StartCoroutine(this.loadCardFromFadeScene("Differences"));
			yield break;
        }
		if (card.Type.Equals("Ahorcado"))
		{
			StartCoroutine(this.loadCardFromFadeScene("Ahorcado"));
			yield break;
		}
	}

    private IEnumerator loadCardFromFadeScene(string sceneName)
    {
        // Waits one frame, then Application.LoadLevel replaces the current scene and with it this
        // tile.
        yield return 0;
        Application.LoadLevel(sceneName);
    }

}
