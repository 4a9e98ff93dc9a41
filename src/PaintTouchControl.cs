/*
 * Creates a texture on this object's renderer, by default the size of the screen, and fills it
 * with a two-color diagonal split. On a single touch it paints the touched pixel in fillColor.
 * While the finger drags, it stores the movement as slide magnitudes given as fractions of the
 * screen size.
 */
using UnityEngine;

public class PaintTouchControl : MonoBehaviour
{
	public float slideMagnitudeX=0;
	public float slideMagnitudeY=0;
	 private Vector2 leftFingerPos = Vector2.zero;
    private Vector2 leftFingerLastPos = Vector2.zero;
    private Vector2 leftFingerMovedBy = Vector2.zero;
    
    /// <summary>
    /// Left at 0, Start takes the screen size; values set in the Inspector are kept.
    /// </summary>
    public int resWidth; 
	public int resHeight;
	public Color fillColor;
	public float tolerance;
	public int x, y;
	public Texture2D texture;
	
	// Use this for initialization
	void Start ()
	{
		if (resWidth == 0)
			resWidth = Screen.width;
		if (resHeight == 0)
			resHeight = Screen.height;
		// The diagonal pattern goes to the renderer's material, and Update writes on it.
		texture = new Texture2D(resWidth, resHeight);
		GetComponent<Renderer>().material.mainTexture = texture;

		// A pixel is white where column j is greater than row i and red otherwise; on a 4x4
		// texture, (j=2, i=1) is white, (1, 2) is red, and the diagonal is red.
		for (int i = 0; i < texture.height; i++)
		{
			for (int j = 0; j < texture.width; j++)
			{
				Color color = ((j > i) ? Color.white : Color.red);
				texture.SetPixel(j, i, color);
			}
		}
		texture.Apply();
	}

	// Update is called once per frame
	void Update ()
	{
		// Overwritten every frame, so values set in the Inspector for fillColor and tolerance do
		// not hold.
		fillColor = Color.red;
		tolerance = 50;
		if (Input.touchCount == 1)
		{
			Touch myTouch = Input.GetTouch(0);
			Debug.Log(myTouch.position);
			if (myTouch.phase == TouchPhase.Began)
			{
				leftFingerPos = Vector2.zero;
				leftFingerLastPos = Vector2.zero;
				leftFingerMovedBy = Vector2.zero;
				slideMagnitudeX = 0;
				slideMagnitudeY = 0;
				leftFingerPos=myTouch.position;
				// Touch positions are screen pixels, so they match texture pixels only when
				// resWidth and resHeight equal the screen size; Apply uploads the change.
				x = ((int)myTouch.position.x);
				y = ((int)myTouch.position.y);
				texture.SetPixel(x, y, fillColor);
				texture.Apply();
			}
			else if (myTouch.phase == TouchPhase.Moved)
			{
				// The movement is measured from the previous frame's position; for example, a 100
				// px move on a 1000 px wide screen gives slideMagnitudeX = 0.1.
				leftFingerMovedBy = (myTouch.position - leftFingerPos);
				leftFingerLastPos = leftFingerPos;
				leftFingerPos = myTouch.position;
				slideMagnitudeX = (leftFingerMovedBy.x / Screen.width);
				slideMagnitudeY = (leftFingerMovedBy.y / Screen.height);
			}
			else if (myTouch.phase == TouchPhase.Stationary)
			{
				leftFingerLastPos = leftFingerPos;
				leftFingerPos = myTouch.position;
				slideMagnitudeX = 0;
				slideMagnitudeY = 0;
			}
			else if (myTouch.phase == TouchPhase.Ended ||
			    myTouch.phase == TouchPhase.Canceled)
			{
				
				slideMagnitudeX = 0;
				slideMagnitudeY = 0;
				
			}
		}
	}
	
}
