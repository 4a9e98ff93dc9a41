/*
 * Runs a tracing exercise. It reads the current unit's and sheet's strokes from a plist in
 * StreamingAssets, plays a hand animation along the stroke path, and loads the sheet image plus an
 * invisible overlay whose polygon collider marks where tracing counts. Update turns touch or mouse
 * input into HandleTouch calls, which enable or stop the painter through SendMessage and match
 * input against each pending TrazoObjectScript. A stroke starts when a touch inside the overlay
 * hits a stroke's start, and is removed from listaTrazos once a painting stroke's end is reached.
 * Leaving the overlay or lifting mid-stroke parks the stroke and shows ultimoPunto as the resume
 * marker, and an empty list shows exito.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class TrazosViewerScript : MonoBehaviour
{
    /// <summary>
    /// Hand object animated by example() to demonstrate the stroke, then hidden.
    /// </summary>
    public GameObject mano;
    public GameObject exito;
    public GameObject acierto;
    public ControllerPaintMenu menu;
    private PList hsPlist;
    public GameObject placeholder;
    /// <summary>
    /// Plist entry for the current sheet, holding numTrazos, trazo1 to trazoN and animacion.
    /// </summary>
    Dictionary<object, object> trazo;
    public GameObject painter;
    /// <summary>
    /// Marker for where an interrupted stroke must be resumed; it pulses through the scale tween
    /// set in Start.
    /// </summary>
    public GameObject ultimoPunto;
    /// <summary>
    /// Invisible overlay built by showTapa, whose PolygonCollider2D decides whether a point is
    /// inside the traceable area; it stays null until its image loads, which keeps HandleTouch
    /// inert.
    /// </summary>
    private GameObject tapa;
    /// <summary>
    /// Identifier of the stroke being traced, or -1 when none is in progress.
    /// </summary>
    private int trazoId;
    /// <summary>
    /// Strokes not yet completed; each finished one is removed, and an empty list means the
    /// exercise is done.
    /// </summary>
    private List<TrazoObjectScript> listaTrazos;
    /// <summary>
    /// Last input position inside the overlay, used as the resume point when the finger leaves it.
    /// </summary>
    private Vector3 ultimaPosValida;
    void Start()
    {
        // Drawing stays disabled until a touch begins on a valid stroke start.
        painter.SendMessage("stopDrawing");
        painter.SendMessage("SelectFuckingBigPen");
        Color color = new Color(0f, 0.58431375f, 0.8627451f);
        menu.selectColor(color);
        //show hand and trazo animation
        ultimaPosValida = Vector3.zero;
        trazoId = -1;
      
        // Example: unit 2 gives .../unidad2/trazos/info.plist, and sheet index 4 selects the entry
        // ficha_4.
        string tempPath = Application.streamingAssetsPath + "/unidad" 
                          +GameState.Instance.ActiveUserUnit+"/trazos/info.plist";
        hsPlist = new PList(tempPath);
        trazo = (Dictionary<object, object>)hsPlist["ficha_"+ GameState.Instance.ActiveUserAuxiliarIndex];
        int numTrazos = (int)trazo["numTrazos"];
        listaTrazos = new List<TrazoObjectScript>();
        // Entries are numbered from 1, so numTrazos 3 reads trazo1, trazo2 and trazo3, passing
        // each number to init.
        for (int x = 1; x <= numTrazos; x++)
        {
            TrazoObjectScript trazoRealObject = new TrazoObjectScript();
            trazoRealObject.init((Dictionary<object, object>)trazo["trazo" + x], x);
            this.listaTrazos.Add(trazoRealObject);
        }
        // Both coroutines run in parallel; example() also starts showTapa, so the overlay only
        // exists some 1.5 seconds after Start.
        StartCoroutine(example());
        StartCoroutine(showImage());
        // Endless ping-pong pulse between the current scale and 0.7 over one second, running even
        // while the marker is hidden.
        iTween.ScaleTo(ultimoPunto, iTween.Hash("x", 0.7f, "y", 0.7f, "z", 1f, "easetype", iTween.EaseType.linear, "time", 1f, "loopType", "pingPong"));
    }
    /// <summary>
    /// Back navigation: an ActiveUserLesson of -1 returns to TrazoSelector, any other value to
    /// VisorFichasScene.
    /// </summary>
    void atrasFicha()
    {
        if (GameState.Instance.ActiveUserLesson != -1)
        {
            Application.LoadLevel("VisorFichasScene");
        }
        else
        {
            Application.LoadLevel("TrazoSelector");
        }
    }
    /// <summary>
    /// Demo timeline: the hand appears, waits 1.5 s, glides to the start over 1.5 s, then after a
    /// further 2 s follows the whole path in 4 s and is hidden 4.5 s later.
    /// </summary>
    IEnumerator example()
    {
        mano.SetActive(true);
        Dictionary<object, object> animacion = (Dictionary<object, object>)trazo["animacion"];
        Dictionary<object, object> puntos = new Dictionary<object, object>();
        yield return new WaitForSeconds(1.5f);
        // Points are stored as "x,y" strings; z is fixed at 1.
        iTween.MoveTo(this.mano, iTween.Hash("x", float.Parse(((string)animacion["inicio"]).Split(',')[0]), "y", 
                                             float.Parse(((string)animacion["inicio"]).Split(',')[1]), "z", 1.0f, 
                                             "easetype", iTween.EaseType.linear, "time", 1.5f));
        // Starting the overlay load here ties touch input to the start of the demo movement.
        StartCoroutine(showTapa());
        yield return new WaitForSeconds(2.0f);
        // Two slots for inicio and final plus one per intermediate point; three entries in puntos
        // give five positions: start at 0, points at 1 to 3, final at 4.
        int numeroPuntos = 2;
        if (animacion.ContainsKey("puntos"))
        {
            numeroPuntos += ((Dictionary<object, object>)animacion["puntos"]).Keys.Count; 
            puntos = (Dictionary<object, object>)animacion["puntos"];
        }
        Vector3[] positions = new Vector3[numeroPuntos];
        positions[0] = new Vector3(float.Parse(((string)animacion["inicio"]).Split(',')[0]), 
                                   float.Parse(((string)animacion["inicio"]).Split(',')[1]), 1.0f);
        int index = 1;
        // Intermediate points are used in the dictionary's enumeration order.
        foreach (string key in puntos.Keys)
        {
            positions[index] = new Vector3(float.Parse(((string)puntos[key]).Split(',')[0]), 
                float.Parse(((string)puntos[key]).Split(',')[1]), 1.0f);
            index++;
        }
        // index now equals the intermediate count plus one, which is the last slot.
        positions[index] = new Vector3(float.Parse(((string)animacion["final"]).Split(',')[0]), 
                                       float.Parse(((string)animacion["final"]).Split(',')[1]), 1.0f);
        iTween.MoveTo(this.mano, iTween.Hash("path", positions, "easetype", iTween.EaseType.linear, "time", 4f));
        // Half a second longer than the 4 second path, so the hand rests at the end before it
        // hides.
        yield return new WaitForSeconds(4.5f);
        this.mano.SetActive(false);
    }
   
    /// <summary>
    /// Loads trazo_N.png for the current sheet into the placeholder; {0:0} writes the index with no
    /// decimals, so 4 gives trazo_4.png.
    /// </summary>
    IEnumerator showImage()
    {
        string path = string.Format("file://" + Application.streamingAssetsPath + "/unidad" 
                                    + GameState.Instance.ActiveUserUnit + "/trazos/trazo_{0:0}.png", 
                                     GameState.Instance.ActiveUserAuxiliarIndex);
        WWW www = new WWW(path);
        yield return www;
        SpriteRenderer spriterendererVal = placeholder.GetComponent<SpriteRenderer>();
        // Pivot at the bottom-left and one pixel per world unit, so the image spans its pixel size
        // in world units from its position.
        spriterendererVal.sprite = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0, 0), 1);
        spriterendererVal.color = new Color(1f,1f,1f,1f);
        spriterendererVal.sortingOrder = 0;
        // Same position as the overlay in showTapa, so the image and the collider line up.
        spriterendererVal.transform.position = new Vector2(-171f, 0f);
    }

    /// <summary>
    /// Builds the overlay from trazo_N_tapa.png with the same pivot, scale and position as the
    /// sheet image.
    /// </summary>
    IEnumerator showTapa()
    {
        string path = "file://" + Application.streamingAssetsPath + "/unidad" + GameState.Instance.ActiveUserUnit + "/trazos/" + string.Format("trazo_{0:0}_tapa.png", GameState.Instance.ActiveUserAuxiliarIndex); 
        WWW www = new WWW(path);
        yield return www;
        Sprite mysprite = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0, 0), 1);
        tapa = new GameObject("MySprite");
        SpriteRenderer spriterendererVal = tapa.AddComponent<SpriteRenderer>(); // Add the Sprite Renderer
        spriterendererVal.sprite = mysprite;  // Set the Sprite of the Sprite Renderer to the Sprite
        // Alpha 0 makes the overlay invisible; it is there only for its collider.
        spriterendererVal.color = new Color(1f,1f,1f,0f);
        tapa.transform.position = new Vector2(-171f, 0f);
        // Added after the sprite is assigned so Unity fits the polygon to the sprite's shape.
        tapa.AddComponent<PolygonCollider2D>();
    }


    /// <summary>
    /// Each frame either shows exito once every stroke is done or forwards input to HandleTouch.
    /// </summary>
    void Update()
    {
        if (listaTrazos.Count == 0)
        {
            if (!exito.activeSelf)
            {
                exito.SetActive(true);
            }
        }
        else
        {
            if (Input.touchCount > 0)
            {
                for(int i=0;i<Input.touchCount;i++)
                {
                    // Positions are converted to world space so they can be tested against the
                    // overlay collider and the stroke points.
                    HandleTouch(Input.GetTouch(i).fingerId, Camera.main.ScreenToWorldPoint(Input.GetTouch(i).position),Input.GetTouch(i).phase); 
                }
            }
     
            // The mouse acts as a single pointer with id 10 only when there are no touches; on the
            // press frame both Began and Moved are sent.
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
    //Handle the touch events Began, Moved and Ended/Canceled
    void HandleTouch(int touchFingerId, Vector3 touchPosition, TouchPhase touchPhase)
    {
        // Input that arrives before showTapa has finished loading is dropped.
        if (tapa == null)
        {
            return;
        }
        switch (touchPhase)
        {
            case TouchPhase.Began:
            // A touch outside the traceable area never starts drawing.
            if (tapa.GetComponent<PolygonCollider2D>().OverlapPoint(touchPosition))
            {
                // No active stroke: any stroke whose start is hit (a positive result) becomes the
                // active one.
                if (trazoId == -1)
                {
                    foreach (TrazoObjectScript objTrazo in listaTrazos)
                    {
                        int check = objTrazo.checkInitPoint(touchPosition);
                        if (check > 0)
                        {
                            trazoId = objTrazo.getIdentifier();
                            ultimaPosValida = touchPosition;
                            painter.SendMessage("canDrawDrawing");
                        }
                    }
                }
                else
                {
                    // A stroke is already active: drawing resumes only if the touch hits that same
                    // stroke's start, which also hides the resume marker.
                    foreach (TrazoObjectScript objTrazo in listaTrazos)
                    {
                        int check = objTrazo.checkInitPoint(touchPosition);
                        if (check == trazoId)
                        {
                            ultimoPunto.SetActive(false);
                            ultimaPosValida = touchPosition;
                            painter.SendMessage("canDrawDrawing");
                        }
                    }
                }
            }
            else
            {
                painter.SendMessage("stopDrawing");
            }
                break;
            case TouchPhase.Moved:
                // Inside the area: record the position as valid and check whether the active
                // stroke has reached its end.
                if (tapa.GetComponent<PolygonCollider2D>().OverlapPoint(touchPosition))
                {
                    ultimaPosValida = touchPosition;
                    if (trazoId != -1)
                    {
                        int trazorecorrido = -1;
                        int i = 0;
                        foreach (TrazoObjectScript objTrazo in listaTrazos)
                        {
                            // Only a stroke flagged painting can complete, so passing over another
                            // stroke's end has no effect.
                            bool end = objTrazo.checkEndPoint(touchPosition);
                            if(end && objTrazo.painting)
                            {
                                painter.SendMessage("stopDrawing");
                                trazoId = -1;
                                ultimoPunto.SetActive(false);
                                objTrazo.painting = false;
                                objTrazo.elimiaEsteTrazo();
                                trazorecorrido = i;
                                acierto.transform.position = new Vector3(touchPosition.x, 
                                                                         touchPosition.y,acierto.transform.position.z);
                                acierto.GetComponent<AudioSource>().Play();
                                acierto.GetComponent<ParticleSystem>().Play();
                            }
                            i++;
                        }
                        // Removal waits until after the loop because changing a List during
                        // foreach throws InvalidOperationException.
                        if (trazorecorrido > -1)
                        {
                            listaTrazos.RemoveAt(trazorecorrido);
                        }
                    }
                }
                else
                {
                    // Leaving the area cuts drawing; the active painting stroke is moved back to
                    // the last valid position, where the resume marker is then shown.
                    painter.SendMessage("stopDrawing");
                    if (trazoId != -1)
                    {
                        foreach (TrazoObjectScript objTrazo in listaTrazos)
                        {
                            if (objTrazo.getIdentifier() == trazoId)
                            {
                                if (objTrazo.painting)
                                {
                                    objTrazo.moveInitPoint(ultimaPosValida);
                                    objTrazo.painting = false;
                                    ultimoPunto.transform.position = new Vector2(ultimaPosValida.x, ultimaPosValida.y);
                                    ultimoPunto.SetActive(true);
                                }
                            }
                        }
                    }
                }

                break;
            case TouchPhase.Ended:
            case TouchPhase.Canceled:
                // Lifting always stops the painter, whether inside or outside the area.
                painter.SendMessage("stopDrawing");
                if (tapa.GetComponent<PolygonCollider2D>().OverlapPoint(touchPosition))
                {
                    if (trazoId != -1)
                    {
                        int trazorecorrido = -1;
                        int i = 0;
                        foreach (TrazoObjectScript objTrazo in listaTrazos)
                        {
                            // Same completion check as in Moved; otherwise the active stroke is
                            // parked at the release point, which becomes its new start and the
                            // marker position.
                            bool end = objTrazo.checkEndPoint(touchPosition);
                            if (end && objTrazo.painting)
                            {
                                trazoId = -1;
                                ultimoPunto.SetActive(false);
                                objTrazo.painting = false;
                                objTrazo.elimiaEsteTrazo();
                                trazorecorrido = i;
                                acierto.transform.position = new Vector3(touchPosition.x, touchPosition.y, acierto.transform.position.z); 
                                acierto.GetComponent<AudioSource>().Play();
                                acierto.GetComponent<ParticleSystem>().Play();
                            }
                            else
                            {
                                if (objTrazo.getIdentifier() == trazoId)
                                {
                                    if (objTrazo.painting)
                                    {
                                        objTrazo.moveInitPoint(touchPosition);
                                        objTrazo.painting = false;
                                        ultimoPunto.transform.position = new Vector2(touchPosition.x, touchPosition.y);
                                        ultimoPunto.SetActive(true);
                                    }
                                }
                            }
                            i++;
                        }
                        // Deferred removal, for the same reason as in Moved.
                        if (trazorecorrido > -1)
                        {
                            listaTrazos.RemoveAt(trazorecorrido);
                        }
                    }
                }
                break;
        }
    }
}
