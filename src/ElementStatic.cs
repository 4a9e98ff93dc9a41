using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Static (non-draggable) element of a card with per-language solutions.
/// </summary>
public class ElementStatic : Element
{
    //Posiciones de los statics pintada en las celdas
    private int result;
    private string resultPosition;   
    private int valueTag;
    private ElementCelda celda;    
    
    // Las soluciones tienen un identificador de que idioma es y luego el texto del static correspondiente
    // ej: 1branquias;8gills  =  claves y valores
    // 1 y 8 son los identificadores de la solucion en el idioma correspondiente
    private Dictionary<object, object> dictSolution = new Dictionary<object, object>();

    #region GET SET


    //Para saber si el juego ha pintado un cuadrado de color en posiciÃ³n correcta o incorrecta
    //Ha sido necesario guardar solo estos dados(se podrian guarda con mas pero no hay necesidad)    
    
    public ElementCelda Celda
    {
        set { celda = value; }
        get { return celda; }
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
    /// Looks up the solution by the active language in upper case, so dictionary keys must be
    /// stored upper case; returns an empty string when the language has no entry.
    /// </summary>
    public string getLocalizedSolution()
    {
        if( dictSolution.ContainsKey( GameState.Instance.ActiveUserLanguaje.ToUpper() ) )
        {
            return dictSolution[GameState.Instance.ActiveUserLanguaje.ToUpper()].ToString();
        }
        return string.Empty;
    }


    public int ValueTag
    {
        set { valueTag = value; }
        get { return valueTag; }
    }

    
    #endregion

}
