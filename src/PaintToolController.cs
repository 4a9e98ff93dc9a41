/*
 * A finger-painting canvas over the Lienzo texture, whose pixels live in colors32Draw. Update
 * turns the first touch into canvas units, and Draw converts them to pixels, joins them to the
 * previous point with Bresenham steps and stamps the SetBrush mask at each step with DrawPoint,
 * then uploads the array to the texture. The tool, colour and draw-switch methods only change the
 * brush state that these read. There is one undo level: colorsUndo is copied from the canvas as
 * each stroke starts, and UnDoTexture copies it back.
 */
using UnityEngine;
using System.Collections;
using iTextSharp.text.pdf;
using System.Collections.Generic;
using System;

public class PaintToolController : MonoBehaviour {

	public Transform Brush;
	public Transform Lienzo;

	private Texture2D texLienzo;

	/// <summary>
	/// Working copy of the canvas pixels in GetPixels32 order, left to right from the bottom row,
	/// so pixel (x, y) is at y * texWidth + x; drawing writes here, and ShowDraw or Draw upload it.
	/// </summary>
	private Color32[] colors32Draw;
	private int texWidth;
	private int texHeight;
	/// <summary>
	/// While hasPrevious is set, Draw joins the new point to previousPoint; it is cleared when the
	/// touch ends or drawing is blocked, so a new stroke starts with a lone stamp.
	/// </summary>
	private bool hasPrevious;
	/// <summary>
	/// Stays true for the rest of a stroke; its change from false to true is when the undo copy is
	/// taken.
	/// </summary>
	private bool touching;

	/** Tamaño del pincel*/
	public int brushSize = 4;

	public Color brushColor = Color.green;
	public Color backgroundColor = Color.white;

	/// <summary>
	/// Brush mask of brushSize * brushSize colours; DrawPoint reads column posX and row posFill as
	/// fill[posFill * brushSize + posX] and paints only the cells equal to brushColor.
	/// </summary>
	private List<Color> fill = new List<Color> ();
	private Vector2 previousPoint = Vector2.zero;

	// The colour chosen last; the erasers paint backgroundColor instead.
	private Color drawColor = Color.green;
	private bool wax;
	/// <summary>
	/// none blocks drawing until the next SetBrush; wax makes the mask a checkerboard.
	/// </summary>
	private bool none;
	private bool shouldDraw = true;
	private Color32[] colorsUndo;
	// Set when a touch begins on a button or UI item: that touch neither draws nor takes the undo copy.
	private bool onButton;

	private Camera viewCamera;

	private List<Vector3> TouchedPoints;
	// Awake, so that the canvas is ready for the messages other scripts send from their Start.
	void Awake () {

		this.touching = false;
		Debug.Log ("---------------- Cargando textura lienzo.");
		// The main texture must be a readable Texture2D; its size sets texWidth and texHeight, on
		// which every colors32Draw index depends.
		this.texLienzo = (Texture2D)Lienzo.GetComponent<Renderer> ().material.mainTexture;
		this.texWidth = texLienzo.width;
		this.texHeight = texLienzo.height;

		this.colors32Draw = (Lienzo.GetComponent<Renderer> ().material.mainTexture as Texture2D).GetPixels32 ();
		this.colorsUndo = (Color32[])colors32Draw.Clone ();
		Debug.Log ("---------------- Cargando textura lienzo.OK.");

		this.viewCamera = tk2dCamera.Instance.GetComponent<Camera> ();
		if (this.viewCamera == null) {
			Debug.Log ("No hay camara.");
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Only the first touch is followed; mouse input is not read.
		if (Input.touchCount < 1)
						return;
		Touch touch = Input.GetTouch (0);
		
		Ray rayTouch = viewCamera.ScreenPointToRay (touch.position);
		// The button test runs once, at Began, casting the touch ray against every collider in the
		// scene; its result holds for the whole touch, even when the finger moves off the button.
		if (touch.phase == TouchPhase.Began)
			onButton = Array.Exists (FindObjectsOfType<Collider> (), c => c.Raycast (rayTouch, out RaycastHit hit, float.MaxValue)
				&& Array.Exists (c.gameObject.GetComponents<MonoBehaviour> (), b => (b is tk2dButton || b is tk2dUIItem) && b.enabled));
		// Ending the touch resets the stroke state, so the next touch neither joins the old line
		// nor skips its undo copy.
		if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
			touching = false;
			hasPrevious = false;
		} else if (!shouldDraw || none || onButton) {
			hasPrevious = false;
		} else {
			// The canvas as it was before the stroke is kept for UnDoTexture.
			if (!touching)
				colorsUndo = (Color32[])colors32Draw.Clone ();
			touching = true;
			// The canvas is a quad of one unit scaled to its size, and Draw takes the point from its
			// lower-left corner; DrawPoint leaves out what falls off the canvas.
			Draw (rayTouch.GetPoint (0) - Lienzo.position + Lienzo.localScale / 2);
		}
	}

	/// <summary>
	/// Sets tool, colour and size, and fills the brush mask: every cell of the colour, or every
	/// other one for wax.
	/// </summary>
	void SetBrush (bool waxTool, Color color, int size) {
		none = false;
		wax = waxTool;
		brushColor = color;
		brushSize = size;
		fill.Clear ();
		// For wax with size 4, i = 1 is row 0, column 1, sum 1, so it is clear; i = 5 is row 1,
		// column 1, sum 2, so it is coloured.
		for (int i = 0; i < size * size; i++)
			fill.Add (wax && (i / size + i % size) % 2 == 1 ? Color.clear : brushColor);
	}

	void SelectBrush () { SetBrush (false, drawColor, brushSize); }
	void SelectPencil () { SetBrush (false, drawColor, 2); }
	void SelectWax () { SetBrush (true, drawColor, brushSize); }
	void SelectNone () { none = true; }
	void SelectEraser () { SetBrush (false, backgroundColor, brushSize); }
	/// <summary>
	/// The tip sizes keep the current tool and brushColor, so they also resize a wax brush or an
	/// eraser.
	/// </summary>
	void SelectSmallTip () { SetBrush (wax, brushColor, 4); }
	void SelectMediumTip () { SetBrush (wax, brushColor, 8); }
	void SelectBigTip () { SetBrush (wax, brushColor, 16); }
	void SelectSmallPencil () { SetBrush (false, drawColor, 2); }
	void SelectMediumPencil () { SetBrush (false, drawColor, 4); }
	void SelectBigPencil () { SetBrush (false, drawColor, 6); }
	void SelectSmallWax () { SetBrush (true, drawColor, 8); }
	void SelectMediumWax () { SetBrush (true, drawColor, 12); }
	void SelectBigWax () { SetBrush (true, drawColor, 16); }
	void SelectBigEraser () { SetBrush (false, backgroundColor, 50); }
	void SelectSmallEraser () { SetBrush (false, backgroundColor, 20); }
	void SelectFuckingBigPen () { SetBrush (false, drawColor, 30); }

	/// <summary>
	/// Keeps the tool and size; because brushColor is replaced, choosing a colour after an eraser
	/// paints with that colour again.
	/// </summary>
	void SetColor (Color color) {
		drawColor = color;
		SetBrush (wax, color, brushSize);
	}

	void SetShouldDraw (bool value) { shouldDraw = value; }
	void stopDrawing () { shouldDraw = false; }
	void canDrawDrawing () { shouldDraw = true; }

	void ShowDraw () {
		texLienzo.SetPixels32 (colors32Draw);
		texLienzo.Apply ();
	}

	/// <summary>
	/// One level only: it restores the copy from the latest stroke start, so a second call gives
	/// the same canvas.
	/// </summary>
	void UnDoTexture () {
		colorsUndo.CopyTo (colors32Draw, 0);
		ShowDraw ();
	}

	/// <summary>
	/// Fills the canvas with backgroundColor at alpha 0 and takes no undo copy, so UnDoTexture
	/// afterwards brings back the canvas as the last stroke began.
	/// </summary>
	void ResetBackground () {
		for (int i = 0; i < colors32Draw.Length; i++)
			colors32Draw [i] = new Color32((byte)(backgroundColor.r*255),(byte)(backgroundColor.g*255),(byte)(backgroundColor.b*255),(byte)(0));
		ShowDraw ();
	}


	private void gotoBack(){
		Application.LoadLevel("MainMenu_scene");
	}



	IEnumerator PaintBrush ()
	{
		if (TouchedPoints.Count <= 1) {
						Vector3 lastPoint = TouchedPoints [TouchedPoints.Count - 1];

						Transform Print = (Transform)Instantiate (Brush, new Vector3 (lastPoint.x, lastPoint.y, -1.0f), Quaternion.identity);
						Print.gameObject.SetActive (true);
						Debug.Log (">>>>>>> Poniendo punto unico.");
				} else {
						Vector3 lastPoint = TouchedPoints [TouchedPoints.Count - 1];
						Vector3 prevPoint = TouchedPoints [TouchedPoints.Count - 2];
				
						float desp = 0.05f;
				
						for (int i=0; i<20; ++i) {
								Vector3 interPoint = Vector3.Lerp (prevPoint, lastPoint, desp);

								Transform Print = (Transform)Instantiate (Brush, new Vector3 (interPoint.x, interPoint.y, -1.0f), Quaternion.identity);
								Print.gameObject.SetActive (true);
									
								desp += 0.1f;
						}
				
				}
		
		yield return 0;
	}

	private IEnumerator PaintPixel(){
		Texture2D texture = (Texture2D)Lienzo.GetComponent<Renderer> ().material.mainTexture;
		Color c = new Color (0, 0, 255, 1);
		if (TouchedPoints.Count <= 1) {
						Vector3 lastPoint = TouchedPoints [TouchedPoints.Count - 1];
						// SetPixel takes (x, y).
						texture.SetPixel ((int)lastPoint.x, (int)lastPoint.y, c);
						texture.SetPixel ((int)lastPoint.x - 1, (int)lastPoint.y - 1, c);
						texture.SetPixel ((int)lastPoint.x + 1, (int)lastPoint.y + 1, c);
						texture.SetPixel ((int)lastPoint.x + 1, (int)lastPoint.y, c);
						texture.SetPixel ((int)lastPoint.x, (int)lastPoint.y + 1, c);
						texture.SetPixel ((int)lastPoint.x, (int)lastPoint.y - 1, c);
						texture.SetPixel ((int)lastPoint.x - 1, (int)lastPoint.y, c);
						texture.Apply();
				} else {
						
						Vector3 lastPoint = TouchedPoints [TouchedPoints.Count - 1];
						Vector3 prevPoint = TouchedPoints [TouchedPoints.Count - 2];
						
						float desp = 0.05f;
						
						for (int i=0; i<20; ++i) {
								Vector3 interPoint = Vector3.Lerp (prevPoint, lastPoint, desp);
				texture.SetPixel ((int)interPoint.x, (int)interPoint.y, c);
				texture.Apply();

								desp += 0.1f;
						}
						
				}
				
		yield return 0;
	}

	/// <summary>
	/// Copies the canvas into a temporary RenderTexture, draws the brush texture as a 10-wide
	/// square centred on the last touched point, and reads the result back into the canvas texture
	/// before releasing the render texture.
	/// </summary>
	private IEnumerator PaintRenderTexture(){

		Texture2D texLienzo = (Texture2D)Lienzo.GetComponent<Renderer> ().material.mainTexture;		
		Texture2D texBrush = (Texture2D)Brush.GetComponent<Renderer> ().material.mainTexture;	
		//WRITING IN LIENZO

		Vector3 lastPoint = TouchedPoints [TouchedPoints.Count - 1];

		float brushSizePixels = 10.0f;
		int width = texLienzo.width;
		int height = texLienzo.height;
		RenderTexture rt = RenderTexture.GetTemporary (width, height);
		Graphics.Blit (texLienzo, rt);
		RenderTexture.active = rt;
		
		//DRAWING
		float bs2 = brushSizePixels / 2.0f;
		Graphics.DrawTexture (new Rect (lastPoint.x - bs2, lastPoint.y - bs2, brushSizePixels, brushSizePixels), texBrush);
		
		texLienzo.ReadPixels (new Rect (0, 0, width, height), 0, 0, true);
		texLienzo.Apply (true);
		RenderTexture.active = null;
		RenderTexture.ReleaseTemporary (rt);
		yield return 0;
	}

	IEnumerator Paint32(Vector2 point){
		Debug.Log ("-------------> Pintando.");
		Debug.Log ("-------------> Pintando.OK");
		yield return 0;
	}



	/// <summary>
	/// Stamps the brush at a pixel point into colors32Draw, skipping pixels outside the texture.
	/// Below size 3 it fills the brushSize square whose lower-left corner is the point, without the
	/// mask. Otherwise the square starts at point minus brushSize / 2: for example, size 4 at x 10
	/// covers 8 to 11, because the breaks at brushSize drop the fifth column and row.
	/// </summary>
	void DrawPoint(Vector2 point)
	{
		int middlePosX = (int)point.x;
		int middlePosY = (int)point.y;
		int midSize = brushSize / 2;


		int posX = 0;
		int posFill = 0;
		if (brushSize < 3) {
			for (int middlePosX2=middlePosX; middlePosX2<middlePosX+brushSize; middlePosX2 ++) {
				for (int middlePosY2=middlePosY; middlePosY2<middlePosY+brushSize; middlePosY2 ++) {
					if (middlePosX2 >= 0 && middlePosX2 < this.texWidth && middlePosY2 >= 0 && middlePosY2 < this.texHeight)
						colors32Draw [middlePosY2 * this.texWidth + middlePosX2] = brushColor;
				}
			}

		} else {
			for (int middlePosX2=middlePosX-midSize; middlePosX2<=middlePosX + midSize; middlePosX2 ++) {
				posFill = 0;
				for (int middlePosY2=middlePosY-midSize; middlePosY2<=middlePosY + midSize; middlePosY2 ++) {
					if (middlePosX2 >= 0 && middlePosX2 < this.texWidth && middlePosY2 >= 0 && middlePosY2 < this.texHeight){
						// Cells that differ from brushColor, such as wax's clear ones, leave the
						// pixel as it was.
						if (brushColor.Equals( fill[posFill* brushSize + posX ])){
							// Painting with the background colour, as the erasers do, writes it
							// with alpha 0, which matches ResetBackground.
							if (brushColor != backgroundColor) {
								colors32Draw [middlePosY2 * this.texWidth + middlePosX2] = brushColor;
							}
							else{
								colors32Draw [middlePosY2 * this.texWidth + middlePosX2] = new Color32((byte)(backgroundColor.r*255),(byte)(backgroundColor.g*255),(byte)(backgroundColor.b*255),(byte)(0));
							}
						}
					}
					posFill ++;
					if (posFill == brushSize) break;
				}
				posX ++;
				if (posX == brushSize) break;
			}

		}
	}

	/// <summary>
	/// Maps a canvas-local point, 0 to localScale on each axis, to pixels: with localScale.x 10,
	/// texture width 1024 and x 2.5, pX is 2.5 / 10 * 1024 = 256.
	/// </summary>
	void Draw(Vector2 point)
	{
		float pX = (point.x / Lienzo.transform.localScale.x);

		pX *= texLienzo.width;

		int posX = (int)(pX);

		
		float pY = (point.y / Lienzo.transform.localScale.y);

		pY *= texLienzo.height;
		
		int posY = (int)(pY);
		point = new Vector2(posX, posY);
		Debug.Log("Punto dibujando: " + posX +", "+posY);
		if (hasPrevious) {
						int x0 = (int)previousPoint.x;
						int y0 = (int)previousPoint.y;
						int dx = (int)Mathf.Abs(point.x - x0);
						int dy = (int)Mathf.Abs(point.y - y0);
						int sx = -1;
						if (x0 < point.x)
								sx = 1;
		
						int sy = -1;
						if (y0 < point.y)
								sy = 1;
		
						// Brushes over 40 step brushSize / 10 pixels at a time, for example 5 for
						// size 50, so fewer stamps are made; the clamps keep x0 and y0 from
						// passing the end point, where the loop stops.
						if (brushSize > 40) {
								sx *= brushSize / 10;
								sy *= brushSize / 10;
						}
						int err = dx - dy;

						while (true) {


								DrawPoint (new Vector2 (x0, y0));

								if (x0 == (int)point.x && y0 == (int)point.y)
										break;
				int e2 = 2 * err;
				if (e2 > -dy) {
					err = err - dy;
					x0 = x0 + sx;
					if ((sx > 0 && x0 > (int)(point.x)) || (sx < 0 && x0 < (int)(point.x))){
						x0 = (int)(point.x);
					}
				}
				if (e2 < dx) {
					err = err + dx;
					y0 = y0 + sy;
					if ((sy > 0 && y0 > (int)(point.y)) || (sy < 0 && y0 < (int)(point.y))){
						y0 = (int)(point.y);
					}
				}
						}
				} else {
						DrawPoint (point);
				}
		// The whole array is uploaded on each call, which is once per touch frame.
		Texture2D texture = (Texture2D)Lienzo.GetComponent<Renderer> ().material.mainTexture;
		texture.SetPixels32(this.colors32Draw);
		texture.Apply();
		
		
		
		hasPrevious = true;
		previousPoint = point;
	}


}
