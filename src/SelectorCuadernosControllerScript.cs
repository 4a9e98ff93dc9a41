/*
 * Notebook card selector. Start clears the active lesson, loads the notebook list once if
 * NotebooksController has none, picks the notebook matching GameState's code or else the first,
 * and shows its title in the user's language. loadMinis then lays out one CardItemController
 * placeholder per card in a four-column grid inside the scrollable area. It waits for each item to
 * update before showing it and grows the area's content length as cards are added.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SelectorCuadernosControllerScript: MonoBehaviour
{
  public GameObject placeholder;

  public tk2dTextMesh title;
  public List<GameObject>placeholderArray;

  private PList notebookPlist;
  private PList cardPlist;
  private string plistNotebookName;
  private Notebook currentNotebook;

  //Scrollbar
  public tk2dUIScrollableArea manualScrollableArea;

  void Start ()
  {
    // -1 marks that no lesson is active, the value AtrasSelectorScript's back handlers branch on.
    GameState.Instance.ActiveUserLesson = -1;

    //Load notebook
    if (NotebooksController.notebookList == null)
    {
      NotebooksController.readNotebooks();
    }
    //Current notebook
    foreach (Notebook notebook in NotebooksController.notebookList)
    {
      if (notebook.NotebookID.Equals(GameState.Instance.CurrentNotebookCode))
      {
        currentNotebook = notebook;
        GameState.Instance.CurrentNotebookCode = notebook.NotebookID;
      }
    }
    // When none matches CurrentNotebookCode (no notebook chosen yet), the first one.
    if (currentNotebook == null)
    {
      currentNotebook = NotebooksController.notebookList[0];
      GameState.Instance.CurrentNotebookCode = currentNotebook.NotebookID;
    }

    placeholderArray = new List<GameObject>();
    title.text = currentNotebook.getTitleForLanguage(GameState.Instance.ActiveUserLanguaje);
    StartCoroutine(loadMinis());
  }

  private IEnumerator loadMinis ()
  {
    // Scrolling stays off until all items are placed; yield return 0 waits one frame first.
    manualScrollableArea.enabled = false;
    yield return 0;

    int x = 190;
    float y = 571;
    
    int i = 1;
    foreach (Card cardAux in NotebooksController.notebooksInWorkbooks(currentNotebook))
    {
      GameObject placeholdeAux = (GameObject)Instantiate(this.placeholder);
      placeholdeAux.transform.position = new Vector3(x, y, -2.0f);
      placeholdeAux.GetComponent<CardItemController>().Card = cardAux;
      placeholdeAux.GetComponent<CardItemController>().parentNotebook = currentNotebook;
      placeholdeAux.transform.parent = this.manualScrollableArea.contentContainer.transform;
      yield return StartCoroutine(placeholdeAux.GetComponent<CardItemController>().itemUpdate());
      placeholdeAux.SetActive(true);
      
      x+= 216;
      float sizeY = 250;
      
      // Cards step 216 units right within a row; after every fourth card x returns to 190 and y
      // drops by that card's sprite height, using the placeholder's own sprite when the card has
      // no image location.
      if (i % 4f == 0)
      {
        x = 190;
        Bounds tamano;
        if (cardAux.ImageLocation.Equals(string.Empty))
        {
          tamano = placeholdeAux.GetComponent<tk2dSprite>().GetUntrimmedBounds();
        }
        else
        {
          tamano = placeholdeAux.GetComponent<CardItemController>().cardSprite.GetUntrimmedBounds();
        }
        sizeY = tamano.size.y;
        y -=tamano.size.y;
      }
      
      placeholderArray.Add(placeholdeAux);
      i++;
      // The content length is (i / 4 + 1) rows of sizeY, where i has already moved on to the next
      // card, so after 4 cards i is 5 and the length is 2.25 rows. sizeY is 250 except on
      // row-ending cards, where it is that card's height.
      this.manualScrollableArea.ContentLength = (((i/4f)+1)*sizeY);
    }

    manualScrollableArea.enabled = true;
  }

  private void atras()
  {
    Application.LoadLevel("AgeSelector");
  }
}
