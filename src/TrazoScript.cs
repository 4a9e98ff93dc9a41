/*
 * Runs a stroke-tracing exercise: touch or mouse input is turned into world points and checked
 * against the start, touch and end cells of the strokes in the page matrix. A press picks the
 * stroke whose start cells contain it. Moves must stay within that stroke's cells, and the release
 * must land on an end cell; any miss marks the stroke failed. On release, a failed stroke is
 * undone on the painter with a fail sound. A correct one advances counters that finish a group
 * once all its strokes pass and end the game once every group is done. Start loads the card and
 * pages, draws the background and statics, hides the counter and shows the info box.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TrazoScript : ViewerController
{   
    /// <summary>
    /// Drawing surface whose last stroke is undone by failAction when a traced stroke fails.
    /// </summary>
    public TrazoController painter;
    public tk2dSprite sprBackground;
    private int zOrder;
    public GameObject celdaBase;

    private bool shouldPreview;

    /// <summary>
    /// Per-stroke flags, cleared on each press by resetStroke; tappedFail is set by any point off
    /// the expected cells and is judged only once endCompleted is set on release.
    /// </summary>
    private bool tappedFail;
    private bool endCompleted;
    private int fails;

    /// <summary>
    /// strokesSuccess counts correct strokes in the current group and goes back to 0 when the group
    /// completes; groupsSuccess counts finished groups on the page.
    /// </summary>
    private int groupsSuccess;
    private int strokesSuccess;

    private int maxFailsFor3Stars;

    void Start()
    {
        initCard();
        initPages();

        showElements();
   
        counterPrefab.SetActive(false);

        showInfoBox();
    }

    void Update()
    {
        // While the success splash is shown, all input is ignored and base.Update is skipped too.
        if (SuccessSplashShowing == true)
        {
            return;
        }

        base.Update();

        // Only the first touch is tracked. Mouse input is a fallback, used only when there are no
        // touches and the info box is hidden, with a fixed id of 10. On the press frame both Began
        // and Moved are sent, because GetMouseButton is also true then.
        if (Input.touchCount > 0)
        {
            HandleTouch(Input.touches[0].fingerId, Camera.main.ScreenToWorldPoint(Input.touches[0].position), Input.touches[0].phase);
        }
        else if (infoBoxPrefab.activeInHierarchy == false)
        {
            if (Input.touchCount == 0)
            {
                if (Input.GetMouseButtonDown(0))
                {
                    HandleTouch(10, Camera.main.ScreenToWorldPoint(Input.mousePosition), TouchPhase.Began);
                }

                if (Input.GetMouseButton(0))
                {
                    HandleTouch(10, Camera.main.ScreenToWorldPoint(Input.mousePosition), TouchPhase.Moved);
                }
                if (Input.GetMouseButtonUp(0))
                {
                    HandleTouch(10, Camera.main.ScreenToWorldPoint(Input.mousePosition), TouchPhase.Ended);
                }

            }
        }
    }

    private void HandleTouch(int touchFingerId, Vector3 touchPosition, TouchPhase touchPhase)
    {
        // z is fixed at -1; the cell checks compare only x and y.
        Vector3 point = new Vector3(touchPosition.x, touchPosition.y, -1);
        switch (touchPhase)
        {
            case TouchPhase.Began:

                // With no current group, every group is searched for a stroke whose start cells
                // hold the point. Once a group is active, only its strokes are searched, so a
                // started group must be finished before another can be picked. If nothing matches,
                // the selection is left as it was.
                if ( currentPage.Matrix.CurrentGroup == null )
                {
                    loadGroupTapped(point);
                }
                else
                {
                    loadStrokeTappedForGroup(currentPage.Matrix.CurrentGroup, point);
                }

                resetStroke();
                // Runs after selection, so a press on a selected start cell passes; a press
                // elsewhere fails the stroke, as does any press while no group is selected.
                if (!checkStartPoint(point))
                {
                    tappedFail = true;
                }
                break;
			case TouchPhase.Moved:
				
				if (!checkMovedPoint (point)) {
					tappedFail = true;
				}
				break;
            case TouchPhase.Ended:
                endCompleted = true;
                if (!checkEndPoint(point))
                {
                    tappedFail = true;
                }
                break;
            default:
                break;
        }

        // Points inside the pencil container's collider are not judged, so a release there neither
        // fails nor counts the stroke.
        if ((GameObject.Find("containerPencil").GetComponent<BoxCollider2D>().bounds.Contains(point) == true))
        {
            return;
        }

        if (tappedFail && endCompleted)
        {
            failAction();
        }
        else if (endCompleted)
        {
            strokeCorrect();
        }
        
    }

    /// <summary>
    /// Picks the first stroke, in dictionary enumeration order, whose start cells contain the point
    /// and makes it and its group current; returns without change when none match.
    /// </summary>
    private void loadStrokeTappedForGroup(MatrixGroupScript newGroup, Vector3 touchPoint)
    {
        foreach (string keyStroke in newGroup.Strokes.Keys)
        {
            MatrixStrokeScript stroke = newGroup.Strokes[keyStroke];
            List<ElementMatrixCell> startElements = stroke.StartElements;
            bool isTouchingStartCell = checkElementForType(startElements, touchPoint);
            if (isTouchingStartCell)
            {
                currentPage.Matrix.CurrentGroup = newGroup;
                currentPage.Matrix.CurrentGroup.CurrentStroke = stroke;
                return;
            }
        }
    }

    /// <summary>
    /// The loop does not stop at a match, so when the point lies in start cells of several groups,
    /// the last matching group enumerated stays selected.
    /// </summary>
    private void loadGroupTapped(Vector3 touchPoint)
    {
        foreach (string keyGroup in currentPage.Matrix.Groups.Keys)
        {
            MatrixGroupScript newGroup = currentPage.Matrix.Groups[keyGroup];
            this.loadStrokeTappedForGroup(newGroup, touchPoint);
            
        }
    }

    /// <summary>
    /// The success counters are left unchanged.
    /// </summary>
    private void failAction()
    {
        painter.UnDo();
        playAudioFail();
    }

    /// <summary>
    /// Example: on a page with two groups of three strokes each, the third correct stroke of a
    /// group sets groupsSuccess to 1, resets strokesSuccess and clears the current group, so the
    /// next press searches all groups; the sixth correct stroke makes groupsSuccess 2 and sets game
    /// over.
    /// </summary>
    private void strokeCorrect()
    {
        strokesSuccess++;
        if (strokesSuccess == currentPage.Matrix.CurrentGroup.Strokes.Count)
        {
            groupsSuccess++;
            strokesSuccess = 0;
            currentPage.Matrix.CurrentGroup = null;
        }

        if (groupsSuccess == currentPage.Matrix.Groups.Count)
        {
            GameState.Instance.setGameOver(true);
        }
    }

    /// <summary>
    /// Puzzle cards count the page's container prefabs; Arrastre cards count draggables linked to
    /// at least one container; any other card type gives 0.
    /// </summary>
    public int getNumGoals(PageGeneralItem itemPagina)
    {
        int numGoals = 0;
        if (card.Type.Equals("Puzzle"))
        {
            numGoals = currentPage.ListContainersPrefabs.Count;
        }
        if (card.Type.Equals("Arrastre"))
        {
            foreach (UnityEngine.GameObject draggableObject in itemPagina.ListDraggables)
            {
                DraggableScript draggableScript = draggableObject.GetComponent<DraggableScript>();
                if (draggableScript.Draggable.ListContainersIds.Count > 0)
                {
                    numGoals += 1;
                }
            }
        }

        return numGoals;
    }

    protected override void showElements()
    {
        showBackground();

        // The preview reads the current group's current stroke, so a group must already be
        // selected.
        if (shouldPreview)
        {
            previewStroke();
        }

        foreach (UnityEngine.GameObject elementObject in currentPage.ListStaticsPrefabs)
        {
            elementObject.GetComponent<FreeStaticPrefabScript>().MainController = controller;
            elementObject.GetComponent<FreeStaticPrefabScript>().showStatics();
        }
    }

    private void showBackground()
    {
        // An empty background name leaves the sprite as it is; otherwise the sprite is set from
        // the name without its extension and drawn at sorting order -1, below sprites at order 0
        // or higher.
        if (card.ImageBackGround.Length > 0)
        {
            sprBackground.SetSprite(spriteCollectionData, Utilities.stringWithoutExtension(card.ImageBackGround));
            sprBackground.SortingOrder = -1;
            sprBackground.GetComponent<MeshRenderer>().enabled = true;
        }
    }

    private void previewStroke()
    {
        // Instantiates one marker per start, touch and end cell of the current stroke, colored by
        // the cell's own type.
        foreach (ElementMatrixCell celda in currentPage.Matrix.CurrentGroup.CurrentStroke.StartElements)
        {
            previewFromCell(celda);
        }

        foreach (ElementMatrixCell celda in currentPage.Matrix.CurrentGroup.CurrentStroke.TouchElements)
        {
            previewFromCell(celda);
        }

        foreach (ElementMatrixCell celda in currentPage.Matrix.CurrentGroup.CurrentStroke.EndElements)
        {
            previewFromCell(celda);
        }

    }

    private void previewFromCell(ElementMatrixCell celda)
    {
        GameObject groupPrefab = (GameObject)Instantiate(celdaBase);
        groupPrefab.transform.position = new Vector3(celda.PosX, celda.PosY, -1);
        groupPrefab.GetComponent<tk2dSprite>().scale = new Vector3(50, 50, -1);
        groupPrefab.GetComponent<tk2dSprite>().color = this.getColorForType(celda.Type) ;
    }

    /// <summary>
    /// Unknown types get Color.clear, so their markers are transparent.
    /// </summary>
    private Color getColorForType(String type)
    {
        if (type.Equals("start"))
        {
            return Color.blue;
        }
        if (type.Equals("touch"))
        {
            return Color.green;
        }
        if (type.Equals("forced"))
        {
            return Color.red;
        }
        if (type.Equals("end"))
        {
            return Color.yellow;
        }
        return Color.clear;

    }

    private void resetStroke()
    {
        tappedFail = false;
        endCompleted = false;
    }

    private bool checkStartPoint(Vector3 point)
    {
        if (currentPage.Matrix.CurrentGroup == null)
        {
            return false;
        }
        return checkElementForType(currentPage.Matrix.CurrentGroup.CurrentStroke.StartElements, point);
    }

    private bool checkEndPoint(Vector3 point)
    {
        if (currentPage.Matrix.CurrentGroup == null)
        {
            return false;
        }
        return checkElementForType(currentPage.Matrix.CurrentGroup.CurrentStroke.EndElements, point);
    }

    /// <summary>
    /// A moved point passes if it lies in any start, touch or end cell of the current stroke, so
    /// going back over start cells is allowed.
    /// </summary>
    private bool checkMovedPoint(Vector3 point)
    {
        if (currentPage.Matrix.CurrentGroup == null)
        {
            return false;
        }

        if (checkElementForType(currentPage.Matrix.CurrentGroup.CurrentStroke.StartElements, point) == true)
        {
            return true;
        }

        if (checkElementForType(currentPage.Matrix.CurrentGroup.CurrentStroke.TouchElements, point) == true)
        {
            return true;
        }

        if (checkElementForType(currentPage.Matrix.CurrentGroup.CurrentStroke.EndElements, point) == true)
        {
            return true;
        }
        return false;
    }

    private bool checkElementForType(List<ElementMatrixCell> elements, Vector3 point)
    {
        foreach (ElementMatrixCell cell in elements)
        {

            if (checkPointForElement(point, cell))
            {
                return true;
            }
        }
        return false;
    }

    private bool checkPointForElement(Vector3 point, ElementMatrixCell element)
    {
        // A cell spans PosX to PosX + CellSize in x and PosY to PosY + CellSize in y, edges
        // included. With PosX 100, PosY 200 and CellSize 50, the point (120, 250) is inside and
        // (151, 220) is outside.
        if (point.x >= element.PosX && point.x <= element.PosX + card.CellSize && point.y >= element.PosY && point.y <= element.PosY + card.CellSize)
        {
            return true;
        }
        return false;
    }

    protected override void showExitoSplash()
    {
        // Shows the success splash after 1.5 seconds with the star count from calculateStars.
        StartCoroutine(showExitoSplashWithStarsAndDelay(calculateStars(), 1.5f));
    }

    /// <summary>
    /// Always awards 3 stars and stores them in the inherited stars field; the fail count is not
    /// consulted.
    /// </summary>
    private int calculateStars()
    {

        stars = 3;
        return stars;
    }


    /// <summary>
    /// Hiding the info box lets mouse input through again in Update.
    /// </summary>
    public void clickInfoBox(tk2dUIItem item)
    {
        hideInfoBox();
    }

    public void goBack()
    {
        StartCoroutine(goBackWithLoadingScene());
    }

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

    /// <summary>
    /// Exposes the fail counter; nothing in this class changes it.
    /// </summary>
    public int Fails
    {
        get { return this.fails; }
        set { this.fails = value; }
    }
}
