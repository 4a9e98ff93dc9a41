using UnityEngine;

/// <summary>
/// Flip book of five strips, each cycling through ten images independently.
/// </summary>
public class LibroMovilScript : MonoBehaviour
{
	public GameObject img1;
	public GameObject img2;
	public GameObject img3;
	public GameObject img4;
	public GameObject img5;

	private int siceIndex1;
	private int siceIndex2;
	private int siceIndex3;
	private int siceIndex4;
	private int siceIndex5;
	/// <summary>
	/// Highest index, not a count: indices 0..9 map to sprites "_01".."_10".
	/// </summary>
	private int sizeArray = 9;
	// Use this for initialization
	void Start ()
    {
		siceIndex1 = 0;
		siceIndex2 = 0;
		siceIndex3 = 0;
		siceIndex4 = 0;
		siceIndex5 = 0;
	}

	private void up1()
	{
		siceIndex1++;
		if (siceIndex1 > sizeArray) {
			siceIndex1 = 0;
		}
		// "{00:00}" pads to two digits, so index 0 of strip 1 gives "01_01" and index 9 gives
		// "01_10".
		img1.GetComponent<tk2dSprite> ().SetSprite ("01_" + string.Format ("{00:00}", siceIndex1+1));
	}

	private void down1()
	{
		siceIndex1--;
		// Stepping down from the first image wraps around to the tenth.
		if (siceIndex1 < 0) {
			siceIndex1 = sizeArray;
		}
		img1.GetComponent<tk2dSprite> ().SetSprite ("01_" + string.Format ("{00:00}", siceIndex1+1));
	}

	private void up2()
	{
		siceIndex2++;
		if (siceIndex2 > sizeArray) {
			siceIndex2 = 0;
		}
		img2.GetComponent<tk2dSprite> ().SetSprite ("02_" + string.Format ("{00:00}", siceIndex2+1));
	}
	
	private void down2()
	{
		siceIndex2--;
		if (siceIndex2 < 0) {
			siceIndex2 = sizeArray;
		}
		img2.GetComponent<tk2dSprite> ().SetSprite ("02_" + string.Format ("{00:00}", siceIndex2+1));
	}

	private void up3()
	{
		siceIndex3++;
		if (siceIndex3 > sizeArray) {
			siceIndex3 = 0;
		}
		img3.GetComponent<tk2dSprite> ().SetSprite ("03_" + string.Format ("{00:00}", siceIndex3+1));
	}
	
	private void down3()
	{
		siceIndex3--;
		if (siceIndex3 < 0) {
			siceIndex3 = sizeArray;
		}
		img3.GetComponent<tk2dSprite> ().SetSprite ("03_" + string.Format ("{00:00}", siceIndex3+1));
	}

	private void up4()
	{
		siceIndex4++;
		if (siceIndex4 > sizeArray) {
			siceIndex4 = 0;
		}
		img4.GetComponent<tk2dSprite> ().SetSprite ("04_" + string.Format ("{00:00}", siceIndex4+1));
	}
	
	private void down4()
	{
		siceIndex4--;
		if (siceIndex4 < 0) {
			siceIndex4 = sizeArray;
		}
		img4.GetComponent<tk2dSprite> ().SetSprite ("04_" + string.Format ("{00:00}", siceIndex4+1));
	}

	private void up5()
	{
		siceIndex5++;
		if (siceIndex5 > sizeArray) {
			siceIndex5 = 0;
		}
		img5.GetComponent<tk2dSprite> ().SetSprite ("05_" + string.Format ("{00:00}", siceIndex5+1));
	}
	
	private void down5()
	{
		siceIndex5--;
		if (siceIndex5 < 0) {
			siceIndex5 = sizeArray;
		}
		img5.GetComponent<tk2dSprite> ().SetSprite ("05_" + string.Format ("{00:00}", siceIndex5+1));
	}

}
