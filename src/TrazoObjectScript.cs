/*
 * Holds one stroke's start and end hit zones as separate circle-collider objects built from "x,y"
 * strings, and tracks whether the stroke is being painted. init must run first, because the check,
 * move and delete methods use the objects it creates. A start hit sets painting and returns the
 * stroke's identifier, and the start zone can be moved so a paused stroke resumes elsewhere.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrazoObjectScript : MonoBehaviour {
	private int identificador;
	private bool iniciado = false;
	private bool finalizado = false;
	public bool painting = false;
	
	GameObject inicio,fin;
	
	public void init(Dictionary<object,object> trazo,int identifier){
		iniciado = false;
		finalizado = false;
		painting = false;
		identificador = identifier;
		inicio = new GameObject("TrazoInicio" + identifier);		
		// Coordinates are parsed with the invariant culture, so a dot is the decimal separator;
		// the start zone has radius 20, the end zone 16.
		inicio.transform.position = new Vector3(float.Parse(((string)trazo["inicio"]).Split(new char[]{','})[0], System.Globalization.CultureInfo.InvariantCulture),float.Parse(((string)trazo["inicio"]).Split(new char[]{','})[1], System.Globalization.CultureInfo.InvariantCulture), 1);
		CircleCollider2D c = inicio.AddComponent<CircleCollider2D>();
		c.radius = 20;

		fin = new GameObject("TrazoFin" + identifier);		
		fin.transform.position = new Vector3(float.Parse(((string)trazo["final"]).Split(new char[]{','})[0], System.Globalization.CultureInfo.InvariantCulture),float.Parse(((string)trazo["final"]).Split(new char[]{','})[1], System.Globalization.CultureInfo.InvariantCulture), 1);
		 c = fin.AddComponent<CircleCollider2D>();
		c.radius = 16;
	}
	
	/// <summary>
	/// Returns -1 on a miss, otherwise the identifier, and only a hit sets painting.
	/// </summary>
	public int checkInitPoint(Vector3 touchPosition){
		int returnValue = -1;
		if(inicio.GetComponent<CircleCollider2D>().OverlapPoint(touchPosition)){
			painting = true;
			
			returnValue = identificador;
		}
		return returnValue;
	}
	
	public bool checkEndPoint(Vector3 touchPosition){
		bool returnValue = false;
		if(fin.GetComponent<CircleCollider2D>().OverlapPoint(touchPosition)){
			returnValue = true;
		}else{
		}
		return returnValue;
	}
	
	public int getIdentifier(){
		return identificador;
	}
	
	/// <summary>
	/// Only the start zone moves; the end zone stays where init put it.
	/// </summary>
	public void moveInitPoint(Vector3 touchPosition){
		inicio.transform.position = touchPosition;
	}
	
	/// <summary>
	/// Destroys both zones; the caller removes this object from its list.
	/// </summary>
	public void elimiaEsteTrazo(){
		Debug.Log("To borrao");
		DestroyImmediate(inicio);
		DestroyImmediate(fin);
	}
}
