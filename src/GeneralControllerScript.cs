/*
 * Game controller built on ViewerController that keeps a fail count, the containers used and
 * initial positions. It routes info box, back and sound events to members of the base class.
 */
using System.Collections.Generic;
using UnityEngine;

public class GeneralControllerScript : ViewerController
{
    protected int jg = 0;
    public tk2dSprite sprBackground;
    private int fails;
    private int maxFailsFor3Stars = 0 ;

    protected List<Vector3>  listInitialPositions = new List<Vector3>(); // Posiciones iniciales de los Static & ActiveElements
    
    private List<GameObject> listContainersUsed     = new List<GameObject>();
    private List<GameObject> listPlaceHoldersSprites= new List<GameObject>();
    #region INIT METHODS
    
    /// <summary>
    /// For each page, adds a fifth of its SuccessGoals rounded down, raised to 1 when that is 0 and
    /// the page has more than three draggables. So 12 goals give 2, and 4 goals with 5 draggables
    /// give 1. The total is added to the field's current value rather than assigned, so each call
    /// adds it again.
    /// </summary>
    private void calculateMaxFails()
    {
        int t = 0;
        foreach (Page page in listPages)
        {
            t = (int) (page.SuccessGoals * 0.2f);
            if (t == 0 && page.ListDraggablesPrefabs.Count > 3)
            {
                t = 1;
            }
            this.maxFailsFor3Stars = this.maxFailsFor3Stars + t;
        }
    }

    protected override void showExitoSplash()
    {
    }
    #endregion


    
    #region GET list    
    public List<GameObject> getListContainersUsed()
    {
        return this.listContainersUsed;
    }
    
    
    #endregion
    
        
    #region EVENTS
    public void clickInfoBox(tk2dUIItem item)
    {
        this.hideInfoBox();
    }

    public void goBack()
    {
        StartCoroutine(goBackWithLoadingScene());       
    }
    #endregion
    
    #region SOUND    
    public void playAudioSuccess()
    {
        audioSourceSuccess.Play();
    }
    
    public void playAudioFail()
    {
        audioSourceFail.Play();
    }
    
    public void playAudioBounce()
    {
        audioSourceBounce.Play();
    }
    #endregion
    
    #region GET SET
    public int Fails
    {
        get 
        { 
            return this.fails; 
        }
        set
        { 
            this.fails = value; 
        }
    }
    #endregion
}
