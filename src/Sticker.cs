using UnityEngine;
using System.Collections;


public class Sticker : MonoBehaviour {
	const float pinchTurnRatio = Mathf.PI / 2;
	const float minTurnAngle = 0.0f;
	const float pinchRatio = 1f;
	const float minPinchDistance = 0.0f;
	const float panRatio = 1f;
	const float minPanDistance = 0.0f;
	
	public string imagePath;
	public tk2dSprite ImageSprite;
	BoxCollider newCollider;
	public Camera viewCamera;
	private bool touching;
	private float speed;
	public GameObject Painter;
	int DeleteTimer;
	bool lockedTimer;
	float turnAngleDelta;
	float turnAngle;
	float pinchDistanceDelta;
	float pinchDistance;
	
	void Calculate()
	{
		pinchDistance = pinchDistanceDelta = 0;
		turnAngle = turnAngleDelta = 0;
		if (Input.touchCount == 2) 
		{
			Touch touch0 = Input.touches[0];
			Touch touch1 = Input.touches[1];
			if (touch0.phase == TouchPhase.Moved || touch1.phase == TouchPhase.Moved)
			{
				Ray ray = viewCamera.ScreenPointToRay(touch0.position);
				RaycastHit hit;		
				if (GetComponent<Collider>().Raycast(ray, out hit, Mathf.Infinity))
				{
					//pinch (scale) value
					pinchDistance = Vector2.Distance(touch0.position, touch1.position);
					float lastPinchDistance = Vector2.Distance(
						touch0.position - touch0.deltaPosition,
						touch1.position - touch1.deltaPosition);
					
					pinchDistanceDelta = pinchDistance - lastPinchDistance;
					if (Mathf.Abs(pinchDistanceDelta) > minPinchDistance)
					{
						pinchDistanceDelta *= pinchRatio;
					}
					else
					{
						pinchDistance = pinchDistanceDelta = 0;
					}
					
					//turn (rotate) value
					turnAngle = Angle(touch0.position, touch1.position);
					float lastTurnAngle = Angle(
						touch0.position - touch0.deltaPosition,
						touch1.position - touch1.deltaPosition);
					
					turnAngleDelta = Mathf.DeltaAngle(lastTurnAngle, turnAngle);
					if (Mathf.Abs(turnAngleDelta) > minTurnAngle)
					{
						turnAngleDelta *= pinchTurnRatio;
					}
					else
					{
						turnAngle = turnAngleDelta = 0;
					}
				}
			}
		}
	}
	
	float Angle (Vector2 pos1, Vector2 pos2) 
	{
		Vector2 from = pos2 - pos1;
		Vector2 to = new Vector2(1, 0);	
		float result = Vector2.Angle( from, to );
		Vector3 cross = Vector3.Cross(from, to);
		if (cross.z > 0)
		{
			result = 360f - result;
		}
		return result;
	}	 
	

	// Use this for initialization
	void Start () {
		speed = 50;
		touching = false;
		DeleteTimer = 3;
		lockedTimer = false;
	}
	
	private IEnumerator CounterDown() {
		if (lockedTimer == false) {
			lockedTimer = true;
			yield return new WaitForSeconds(1);
			DeleteTimer = DeleteTimer - 1;
			lockedTimer = false;
		}
        yield return 0;
    }
	
	private IEnumerator StartCounterDelete() {
		DeleteTimer = 3;
		Transform buttonDelete = gameObject.transform.FindChild("Delete");
		buttonDelete.gameObject.SetActive(true);
		yield return 0;
    }
	
	void Update ()
	{
		StartCoroutine(CounterDown());
		if (DeleteTimer <= 0) {
			Transform buttonDelete = gameObject.transform.FindChild("Delete");
			buttonDelete.gameObject.SetActive(false);
		}
		if (Input.touchCount <= 1) 
		{
			
			if (Input.multiTouchEnabled && Input.touchCount == 1) {
				
				for (int i = 0; i < Input.touchCount; i++) {
			        Touch touch = Input.GetTouch(i);
			        if (touch.phase == TouchPhase.Began && touching == false) {
						Ray ray = viewCamera.ScreenPointToRay(touch.position);
						RaycastHit hit;		
						if (GetComponent<Collider>().Raycast(ray, out hit, Mathf.Infinity)) {
							touching = true;
							StartCoroutine(HandleSlideTouchBegin(touch.fingerId));
						}
			        } else if (touch.phase == TouchPhase.Moved && touching == true) {
						Ray ray = viewCamera.ScreenPointToRay(touch.position);
						Vector3 position = new Vector3(ray.GetPoint(0).x, ray.GetPoint(0).y, transform.position.z);
						transform.position = position; 
			        } else if (touch.phase == TouchPhase.Ended && touching == true) {
						StartCoroutine(HandleSlideTouchEnd(touch.fingerId));
						touching = false;
						Debug.Log(touch.position);
					}
				}
			} else {
				if (Input.GetMouseButtonDown(0) && touching == false) {
					Ray ray = viewCamera.ScreenPointToRay(Input.mousePosition);
					RaycastHit hit;		
					if (GetComponent<Collider>().Raycast(ray, out hit, Mathf.Infinity)) {
						Debug.Log("CLICK....");
						touching = true;
						StartCoroutine(HandleSlideTouchBegin(-1));
					}
				}
				
				if (touching == true) {
					Ray ray = viewCamera.ScreenPointToRay(Input.mousePosition);
					Vector3 position = new Vector3(ray.GetPoint(0).x, ray.GetPoint(0).y, transform.position.z);
					transform.position = position; 				
				}
				if (Input.GetMouseButtonUp(0) && touching == true) {
					StartCoroutine(HandleSlideTouchEnd(-1));
					touching = false;
				}
			}	
		}
	}
	
	void LateUpdate()
	{		
		float scale = 0;
		Quaternion rotation = transform.rotation;
		
		Calculate();
		
		//scalling
		if (Mathf.Abs(pinchDistanceDelta) > 0)
		{
			scale = pinchDistanceDelta;
		}
		
		//rotation
		if (Mathf.Abs(turnAngleDelta) > 0)
		{
			Vector3 rotationDeg = Vector3.zero;
			rotationDeg.z = turnAngleDelta;
			
			rotation *= Quaternion.Euler(rotationDeg);
		}
		
		//Assign stuff to carriers
		transform.rotation = rotation;
		float escalado = scale * 0.01f;
		Vector3 result = transform.localScale + new Vector3(escalado,escalado,0);
		
		if (result.x >= 2.0f) {
			transform.localScale = new Vector3(2.0f, 2.0f, 1.0f);
		}
		if (result.x <= 0.5f) {
			transform.localScale = new Vector3(0.5f, 0.5f, 1.0f);
		}
		if (result.x < 2.0f && result.x > 0.5f) {
			transform.localScale = result;
		}
	}
	
	private IEnumerator HandleSlideTouchBegin(int fingerId) {
		Debug.Log("Sticker TOCADO!!! ");
		
		Painter.SendMessage("SelectNone");
		
		StartCoroutine(StartCounterDelete());
		yield return 0;
	}
	
	private IEnumerator HandleSlideTouchMove(int fingerId) {
		yield return 0;
	}
	
	private IEnumerator HandleSlideTouchEnd(int fingerId) {
		Painter.SendMessage("SelectBrush");
		Debug.Log("Sticker LIBERADO!!! ");
		yield return 0;
	}
	
	public IEnumerator updateImage() {
		
		#if UNITY_EDITOR
			Debug.Log("IMAGEN: " + imagePath);
		#endif

		float scaleWidth = 1.0f; float scaleHeight = 1.0f;
			
		if (tk2dSystem.CurrentPlatform.Equals("2x")) {
			imagePath = HDfilename(imagePath);
			scaleWidth = 0.5f; scaleHeight = 0.5f;
		}
		WWW coverFile = new WWW(imagePath);
		yield return coverFile;
		
		if (coverFile.error != null)
		{
			Debug.Log("URL ERROR*********" + coverFile.error);
		} else {
			gameObject.SetActive(true);
			Texture2D newCoverTexture = coverFile.texture;
			if (newCoverTexture == null) {
				Debug.Log("imagen vacia");
			} else {				
				tk2dSpriteCollectionSize sz2 = tk2dSpriteCollectionSize.ForTk2dCamera();
								
				newCoverTexture.filterMode = FilterMode.Point;
				tk2dSpriteCollectionData spriteData = tk2dRuntime.SpriteCollectionGenerator.CreateFromTexture(newCoverTexture, sz2, 
					new Rect(0, 0, newCoverTexture.width, newCoverTexture.height), new Vector2(newCoverTexture.width * 0.5f, newCoverTexture.height * 0.5f));
				
				spriteData.premultipliedAlpha = true;
				spriteData.material = new Material(Shader.Find("tk2d/PremulVertexColor"));
   				spriteData.materials[0] = spriteData.material;
				
				ImageSprite.SetSprite(spriteData, 0);
				ImageSprite.scale = new Vector3(scaleWidth, scaleHeight, 1);
				
				if (GetComponent<Collider>() == null) {
					newCollider = gameObject.AddComponent<BoxCollider>();
					Vector3 colliderExtents = newCollider.extents;
					colliderExtents.z = 11f;
					newCollider.extents = colliderExtents;				
				}
				
				Transform buttonDelete = gameObject.transform.FindChild("Delete");
				
				buttonDelete.gameObject.SetActive(false);
				
				Vector3 posDelete = buttonDelete.position;
				buttonDelete.position = new Vector3(posDelete.x - ((newCoverTexture.width * 0.5f) * scaleWidth), posDelete.y + ( (newCoverTexture.height * 0.5f) * scaleHeight), posDelete.z);
				
			}
		}		
		coverFile.Dispose();
		coverFile = null;
		Resources.UnloadUnusedAssets();
	}
	
	private string HDfilename(string FileName)
	{
		int i = FileName.Length;
		
		string ExtractLast = FileName.Substring(i - 4, 4);
		string FileNameHD = FileName.Substring(0, i - 4);
		string hdSuffix = "-ipadhd";
		return FileNameHD + hdSuffix + ExtractLast;
	}
	
	private void DeleteSticker()
	{
		Destroy(gameObject);
	}
}
