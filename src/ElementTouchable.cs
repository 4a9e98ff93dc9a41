using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Draggable element of a card, holding its solutions, order in the solution and the success and
/// fail image names.
/// </summary>
public class ElementTouchable : Element
{
    //Para saber si el juego ha pintado un cuadrado de color en posición correcta o incorrecta
    //Ha sido necesario guardar solo estos dados(se podrian guarda con mas pero no hay necesidad)
    private int result;
    private string resultPosition;    
    // Identificador del prefab en la escena
    private string id;
    private int valueTag;
    private int orderSolution;
    private ElementCelda celda;

    

    // Las soluciones tienen un identificador de que idioma es y luego el texto del static correspondiente
    // ej: 1branquias;8gills  =  claves y valores
    // 1 y 8 son los identificadores de la solucion en el idioma correspondiente
    private Dictionary<object, object> dictSolution = new Dictionary<object, object>();

    /// <summary>
    /// Empty rather than null so callers can test the length without a null check.
    /// </summary>
    private string failImageName = string.Empty;
    private string successImageName = string.Empty;

    #region GET SET

    public ElementCelda Celda
    {
        set { celda = value; }
        get { return celda; }
    }
    
    public string Id
    {
        set { id = value; }
        get { return id; }
    }
    
    public float PosInitialX
    {
        set { posInitialX = value; }
        get { return posInitialX; }
    }

    public Dictionary<object, object> DictSolution
    {
        set { dictSolution = value; }
        get { return dictSolution; }
    }

    public int Result
    {
        set { result = value; }
        get { return result; }
    }

    public string ResultPosition
    {
        set { resultPosition = value; }
        get { return resultPosition; }
    }

    /// <summary>
    /// Same lookup as the static element, but the returned solution is upper-cased so it can be
    /// compared with upper-case input.
    /// </summary>
    public string getLocalizedSolution()
    {
        if( dictSolution.ContainsKey( GameState.Instance.ActiveUserLanguaje.ToUpper() ) )
        {
            return dictSolution[GameState.Instance.ActiveUserLanguaje.ToUpper()].ToString().ToUpper();
        }
        return string.Empty;
    }
    
    public int ValueTag
    {
        set { valueTag = value; }
        get { return valueTag; }
    }
    
    public int OrderSolution
    {
        set { orderSolution = value; }
        get { return orderSolution; }
    }

    public string FailImageName
    {
        set { failImageName = value; }
        get { return failImageName; }
    }

    public string SuccessImageName
    {
        set { successImageName = value; }
        get { return successImageName; }
    }

    #endregion
}
