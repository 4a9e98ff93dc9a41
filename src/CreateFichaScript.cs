/*
 * Builds a one-page A4 handwriting worksheet as a PDF. createText reads the title and text meshes
 * and picks fonts from fuenteTipo: the Escolar fonts at index 0 or the Imprenta fonts at index 1.
 * It takes font size, truncation and ruling image from tamanyo and an image name prefix from
 * tipoPauta, then writes the result to rutaPdf and opens it. Start must run first, since it sets
 * rutaPdf. fontSelected shows the dotted toggle only for Escolar, the only branch that reads it,
 * and refresh clears inputs and meshes between sheets.
 */
using UnityEngine;

using sharpPDF;
using System;
using sharpPDF.Enumerators;
using sharpPDF.Exceptions;

using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.pdf.draw;
using System.IO;
using Font = iTextSharp.text.Font;

public class CreateFichaScript : MonoBehaviour
{
    /// <summary>
    /// Text meshes whose current text createText reads as title and body; the text inputs below are
    /// only touched by refresh.
    /// </summary>
    public tk2dTextMesh titulo;
    public tk2dTextMesh texto;

    public tk2dUITextInput texto2;
    public tk2dUITextInput titulo2;

    /// <summary>
    /// Selected index 0, 1 or 2 picks small, medium or large lettering, the truncation limits and
    /// the ruling image in createText.
    /// </summary>
    public tk2dUIToggleButtonGroup tamanyo;
    /// <summary>
    /// Index 1 or 2 adds a "1_" or "2_" prefix to the ruling image name; any other index keeps the
    /// plain name.
    /// </summary>
    public tk2dUIToggleButtonGroup tipoPauta;
    /// <summary>
    /// Read only in the Escolar branch, where, when on, it repeats the text in the dotted font.
    /// </summary>
    public tk2dUIToggleControl tipoPunteada;

    sharpPDF.Enumerators.predefinedFont fuenteAUsar;

    public tk2dUIToggleButtonGroup fuenteTipo;

    

    /// <summary>
    /// Set in Start to a fixed file in streaming assets; every createText overwrites it through
    /// FileMode.Create.
    /// </summary>
    private string rutaPdf;

    // Use this for initialization
    void Start ()
    {
        rutaPdf=Application.streamingAssetsPath+"/SimplePDF.pdf";
    }

   
    /// <summary>
    /// Loads "CreateTextScene", replacing the current scene.
    /// </summary>
    private void goToCreate()
    {
        Application.LoadLevel("CreateTextScene");
    }

    /// <summary>
    /// Index 0 shows the dotted toggle and index 1 hides it; any other index leaves it unchanged.
    /// </summary>
    private void fontSelected()
    {
        switch( fuenteTipo.SelectedIndex)
        {
            case 0:
                this.tipoPunteada.gameObject.SetActive(true);
                Debug.Log("Seleccionada Escolar");
                break;
            case 1:
                this.tipoPunteada.gameObject.SetActive(false);
                Debug.Log("Seleccionada imprenta");
                break;
        }
    }

    /// <summary>
    /// Clears both the input fields and the text meshes that createText reads.
    /// </summary>
    private void refresh()
    {
        texto2.Text=string.Empty;
        titulo2.Text = string.Empty;
        texto.text = string.Empty;
        titulo.text = string.Empty;
    }

    private void createText()
    {
        string rutaImgString=string.Empty;

        string tituloTexto=titulo.text;
        string textoNumeros=texto.text;

        // A4 page with margins of 41 on the left and 20 on the right, top and bottom, in PDF
        // points.
        iTextSharp.text.Document pdfDoc = new iTextSharp.text.Document(PageSize.A4 ,41f, 20f, 20f, 20f);

        // Binds the document to a file stream at rutaPdf; this must come before Open so the
        // content is written to that file.
        iTextSharp.text.pdf.PdfWriter Writer = iTextSharp.text.pdf.PdfWriter.GetInstance(pdfDoc, new FileStream(rutaPdf, FileMode.Create));

        pdfDoc.Open();

        string ruta="file://" + Application.streamingAssetsPath + "/HerramientaCaligrafia/fonts/escolar_g-webfont.ttf";       
        // Three fonts load up front with Identity-H encoding; the branches below replace some of
        // them, so which file a variable holds depends on the chosen style.
        BaseFont tituloBase = BaseFont.CreateFont(ruta, BaseFont.IDENTITY_H, BaseFont.CACHED);

        ruta="file://" + Application.streamingAssetsPath + "/HerramientaCaligrafia/fonts/VAGRoundedStd-Bold.ttf";
       
        BaseFont tituloImprenta = BaseFont.CreateFont(ruta, BaseFont.IDENTITY_H, BaseFont.CACHED);
       
        ruta = "file://" + Application.streamingAssetsPath + "/HerramientaCaligrafia/fonts/escolar_n-webfont.ttf";

        BaseFont textoEscolar = BaseFont.CreateFont(ruta, BaseFont.IDENTITY_H, BaseFont.CACHED);

        // Example: tipoPauta index 2 with medium size gives the image name "2_02.png", while index
        // 0 with small size gives "01.png".
        string preRutaNumeros = string.Empty;
        
        switch (tipoPauta.SelectedIndex)
        {
            case 1:
                preRutaNumeros = "1_";
                break;
            case 2:
                preRutaNumeros = "2_";
                break;
        }

        // Only indices 0 and 1 write text; for any other index, or a tamanyo index outside 0 to 2,
        // rutaImgString is still empty when passed to Image.GetInstance.
        switch (fuenteTipo.SelectedIndex)
        {
            //Escolar
            case 0:
                //Seleccionadas en parte de fuente imprenta para el centrado
                ruta = "file://" + Application.streamingAssetsPath + "/HerramientaCaligrafia/fonts/escolar_n-webfont.ttf";
                // In the Escolar branch the title slot is loaded from escolar_n instead of the
                // print font, so title and text share that face.
                tituloImprenta = iTextSharp.text.pdf.BaseFont.CreateFont(ruta, BaseFont.IDENTITY_H, BaseFont.CACHED);

                iTextSharp.text.Font tituloFinal = new iTextSharp.text.Font(tituloBase, 30f, Font.NORMAL, BaseColor.BLACK);
                //TEST PARA SABER BIEN LOS TAMAÑOS
                iTextSharp.text.Font textoFinalNumeros = new iTextSharp.text.Font(tituloImprenta, 34f, Font.NORMAL, BaseColor.BLACK);
 
                // Counts the text lines on the sheet: one solid line plus numeroLineas - 1 dotted
                // copies from the loop, giving 12 small, 9 medium and 7 large.
                int numeroLineas = 12;
                switch (tamanyo.SelectedIndex)
                {
                    //Pequeño
                    case 0:
                       

                        //Imprimo el texto de los Números en Imprenta
                        if (textoNumeros.Length>30)
                        {
                            // Small size keeps at most 30 characters of text, e.g. 35 characters
                            // become the first 30; the title is not shortened in this case.
                            textoNumeros = textoNumeros.Remove(30);
                        }
                        //Test para el número de caracteres
                        textoFinalNumeros = new iTextSharp.text.Font(tituloImprenta, 34f, Font.NORMAL, BaseColor.BLACK);

                        pdfDoc.Add(new iTextSharp.text.Phrase(tituloTexto + "\n", textoFinalNumeros));

                        rutaImgString="file://" + Application.streamingAssetsPath + "/HerramientaCaligrafia/"+preRutaNumeros+"01.png";

                        //Cambio el Font del texto de los numeros
                        textoFinalNumeros = new iTextSharp.text.Font(textoEscolar, 34f, Font.NORMAL, BaseColor.BLACK);

                        pdfDoc.Add(new iTextSharp.text.Phrase(textoNumeros + "\n", textoFinalNumeros));
                        numeroLineas = 12;

                        //Si es punteada repite el texto con la fuente punteada
                        if (tipoPunteada.IsOn)
                        {
                            ruta = "file://" + Application.streamingAssetsPath + "/HerramientaCaligrafia/fonts/escolar_p-webfont.ttf";
                            tituloBase = iTextSharp.text.pdf.BaseFont.CreateFont(ruta, BaseFont.IDENTITY_H, BaseFont.CACHED);
                            tituloFinal = new iTextSharp.text.Font(tituloBase, 34f, Font.NORMAL, BaseColor.BLACK);
                            // Runs from 1 to numeroLineas - 1, adding 11 dotted copies at small
                            // size so the page holds 12 text lines.
                            for ( int i=1;i<numeroLineas;i++)
                            {
                                pdfDoc.Add(new iTextSharp.text.Phrase(textoNumeros + "\n", tituloFinal));
                            }
                        }
                        break;
                    case 1:
                        //Mediano
                       //A su vez como son dos textos(titulo y numero) debo que hacer el clip a la vez

                        while (tituloTexto.Length > 20)
                        {
                            // Trims from the end one character at a time until the title has at
                            // most 20 characters.
                            tituloTexto = tituloTexto.Remove(tituloTexto.Length - 1);

                        }

                        // Uses >= so the text ends with at most 22 characters, e.g. 25 characters
                        // become 22.
                        while (textoNumeros.Length >= 23)
                        {

                            textoNumeros =textoNumeros.Remove(textoNumeros.Length - 1);

                        }

                        //Imprimo el titulo en Imprenta
                        textoFinalNumeros = new iTextSharp.text.Font(tituloImprenta, 50f, Font.NORMAL, BaseColor.BLACK);

                        pdfDoc.Add(new iTextSharp.text.Phrase(tituloTexto + "\n", textoFinalNumeros));

                        //Elijo una imagen
                        rutaImgString = "file://" + Application.streamingAssetsPath + "/HerramientaCaligrafia/"+preRutaNumeros+"02.png";

                        //Cambio a escolar los textos
                         textoFinalNumeros = new iTextSharp.text.Font(textoEscolar, 50f, Font.NORMAL, BaseColor.BLACK);

                        pdfDoc.Add(new iTextSharp.text.Phrase(textoNumeros + "\n", textoFinalNumeros));
                        numeroLineas = 9;
                        

                        //Si es punteada repite el texto con la fuente punteada
                        if (tipoPunteada.IsOn)
                        {
                            ruta = "file://" + Application.streamingAssetsPath + "/HerramientaCaligrafia/fonts/escolar_p-webfont.ttf";
                            tituloBase = iTextSharp.text.pdf.BaseFont.CreateFont(ruta, BaseFont.IDENTITY_H, BaseFont.CACHED);
                            tituloFinal = new iTextSharp.text.Font(tituloBase, 50f, Font.NORMAL, BaseColor.BLACK);
                            for (int i = 1; i < numeroLineas ; i++)
                            {
                                pdfDoc.Add(new iTextSharp.text.Phrase(textoNumeros + "\n", tituloFinal));
                            }
                        }
                        break;
                    case 2:
                        //Grande
                        //A su vez como son dos textos (titulo y numero) debo que hacer el clip a la vez

                        while (tituloTexto.Length > 15)
                        {
                            // Large size caps the title at 15 characters and, in the next loop,
                            // the text at 19.
                            tituloTexto = tituloTexto.Remove(tituloTexto.Length - 1);

                        }

                        while (textoNumeros.Length >= 20)
                        {

                            textoNumeros = textoNumeros.Remove(textoNumeros.Length - 1);

                        }


                        //Imprimo el titulo en Imprenta
                        textoFinalNumeros = new iTextSharp.text.Font(tituloImprenta, 60f, Font.NORMAL, BaseColor.BLACK);

                        pdfDoc.Add(new iTextSharp.text.Phrase(tituloTexto + "\n", textoFinalNumeros));

                        //Elijo una imagen
                        rutaImgString = "file://" + Application.streamingAssetsPath + "/HerramientaCaligrafia/" + preRutaNumeros + "03.png";

                        //Cambio el fonto del texto a escolar
                        textoFinalNumeros = new iTextSharp.text.Font(textoEscolar, 60f, Font.NORMAL, BaseColor.BLACK);

                        pdfDoc.Add(new iTextSharp.text.Phrase(textoNumeros + "\n", textoFinalNumeros));
                        numeroLineas = 7;

                        //Si es punteada repite el texto con la fuente punteada
                        if (tipoPunteada.IsOn)
                        {
                            ruta = "file://" + Application.streamingAssetsPath + "/HerramientaCaligrafia/fonts/escolar_p-webfont.ttf";
                            tituloBase = iTextSharp.text.pdf.BaseFont.CreateFont(ruta, BaseFont.IDENTITY_H, BaseFont.CACHED);
                            tituloFinal = new iTextSharp.text.Font(tituloBase, 60f, Font.NORMAL, BaseColor.BLACK);
                            //Hay que imprimirlas manualmente
                            for (int i = 1; i < numeroLineas ; i++)
                            {
                                pdfDoc.Add(new iTextSharp.text.Phrase(textoNumeros + "\n", tituloFinal));
                            }
                        }
                        break;
                }
               
                break;
            //Imprenta
            case 1:
                //Cargo las fuentes de mano
                 ruta = "file://" + Application.streamingAssetsPath + "/HerramientaCaligrafia/fonts/VAGRoundedStd-Bold.ttf";
                 // Imprenta uses the bold VAG font for the title and the light one for the text,
                 // and writes the text only once, with no dotted copies.
                 tituloImprenta = iTextSharp.text.pdf.BaseFont.CreateFont(ruta, BaseFont.IDENTITY_H, BaseFont.CACHED);

                 ruta = "file://" + Application.streamingAssetsPath + "/HerramientaCaligrafia/fonts/VAGRoundedStd-Light.ttf";
                 tituloBase = iTextSharp.text.pdf.BaseFont.CreateFont(ruta, BaseFont.IDENTITY_H, BaseFont.CACHED);

                 numeroLineas = 12;
                switch( tamanyo.SelectedIndex)
                {
                    //Pequeño
                    case 0:
                        //Cargo la imagen con la escala
                        rutaImgString = "file://" + Application.streamingAssetsPath + "/HerramientaCaligrafia/" + preRutaNumeros + "01.png";

                        //Imprimo el titulo en mano tiene que ser menor
                        Font tituloFinalAux=new Font(tituloImprenta, 20f, Font.NORMAL, BaseColor.BLACK);
                        // Small Imprenta sheets shorten neither the title nor the text.
                        pdfDoc.Add(new iTextSharp.text.Phrase(tituloTexto+"\n",tituloFinalAux));
                       
                        //Imprimo el texto con un Phrase para poder modificar el SetLeading
                        tituloFinalAux = new Font(tituloBase, 20f, Font.NORMAL, BaseColor.BLACK);
                        Phrase frase = new Phrase(textoNumeros + "\n", tituloFinalAux);
                        // Total leading is the fixed part plus the multiplier times the font size:
                        // 41 + 1.5 × 20 = 71 points between lines.
                        frase.SetLeading(41f, 1.5f);
                        pdfDoc.Add(frase);
                        
                        break;
                    case 1:
                        //Mediano
                        //A su vez como son dos textos(titulo y numero) debo que hacer el clip a la vez

                        while (tituloTexto.Length > 20)
                        {
                            tituloTexto = tituloTexto.Remove(tituloTexto.Length - 1);

                        }

                        while (textoNumeros.Length >= 23)
                        {

                            textoNumeros =textoNumeros.Remove(textoNumeros.Length - 1);

                        }

                        //Cargo la imagen con la escala
                        rutaImgString = "file://" + Application.streamingAssetsPath + "/HerramientaCaligrafia/" + preRutaNumeros + "02.png";

                        Font tituloFinalAux2=new Font(tituloImprenta, 28f, Font.NORMAL, BaseColor.BLACK);
                        pdfDoc.Add(new iTextSharp.text.Phrase(tituloTexto+"\n",tituloFinalAux2));
                       
                        //Imprimo el texto con un Phrase para poder modificar el SetLeading
                        tituloFinalAux2 = new Font(tituloBase, 28f, Font.NORMAL, BaseColor.BLACK);
                        Phrase frase2 = new Phrase(textoNumeros + "\n", tituloFinalAux2);
                        // Same rule at 28 points: 41 + 2.34 × 28 ≈ 106.5 points between lines.
                        frase2.SetLeading(41f, 2.34f);
                        pdfDoc.Add(frase2);
                        break;

                    case 2:
                        //Grande
                        //A su vez como son dos textos(titulo y numero) debo que hacer el clip a la vez

                        while (tituloTexto.Length > 15)
                        {
                            tituloTexto = tituloTexto.Remove(tituloTexto.Length - 1);

                        }

                        while (textoNumeros.Length >= 20)
                        {

                            textoNumeros = textoNumeros.Remove(textoNumeros.Length - 1);

                        }

                        //Cargo la imagen con la escala
                        rutaImgString = "file://" + Application.streamingAssetsPath + "/HerramientaCaligrafia/" + preRutaNumeros + "03.png";

                        Font tituloFinalAux3 = new Font(tituloImprenta, 38f, Font.NORMAL, BaseColor.BLACK);
                        pdfDoc.Add(new iTextSharp.text.Phrase(tituloTexto + "\n", tituloFinalAux3));

                        //Imprimo el texto con un Phrase para poder modificar el SetLeading
                        tituloFinalAux3 = new Font(tituloBase, 38f, Font.NORMAL, BaseColor.BLACK);
                        Phrase frase3 = new Phrase(textoNumeros + "\n", tituloFinalAux3);
                        // Same rule at 38 points: 41 + 2.15 × 38 ≈ 122.7 points between lines.
                        frase3.SetLeading(41f, 2.15f);
                        pdfDoc.Add(frase3);
                        break;
                }
                break;
        }

        //Añado la imagen al documento pdf
        iTextSharp.text.Image img;      
        // The ruling image sits at absolute position 0,0, the page's bottom-left corner in PDF
        // coordinates, outside the text flow.
        img = iTextSharp.text.Image.GetInstance(rutaImgString);
        img.SetAbsolutePosition(0, 0);
        pdfDoc.Add(img);
        



        // Close completes the PDF file, which has to happen before OpenURL opens it.
        pdfDoc.Close();

        // Spaces become %20 so the file URL stays usable when the streaming assets path contains
        // spaces.
        Application.OpenURL(("file:///" + rutaPdf).Replace(" ", "%20"));
    }
    
    private void pequenyoSelected()
    {
    }

    private void medianoSelected()
    {
    }

    private void grandeSelected()
    {
    }
}
