/*
 * Switches between two brush objects, turning both off before turning one on, and forwards brush
 * or eraser selection to Painter. Its methods are private, so other objects can reach them only by
 * name through messages such as SendMessage.
 */
using UnityEngine;

public class PaintController : MonoBehaviour {
	
	public GameObject WaxBrush;
	public GameObject EraserBrush;
	public GameObject Painter;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void disableAllBrushes()
	{
		EraserBrush.SetActive(false);
		WaxBrush.SetActive(false);
	}

	void enableWaxBrush()
	{
		disableAllBrushes();
		WaxBrush.SetActive(true);
	}

	void enableEraserBrush()
	{
		disableAllBrushes();
		EraserBrush.SetActive(true);
	}

    void SetPainterToBrush()
    {
        Painter.SendMessage("SelectBrush");
    }

    void SetPainterToEraser()
    {
        Painter.SendMessage("SelectEraser");
    }

}
