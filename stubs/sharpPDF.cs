// Stand-in for sharpPDF (an older PDF library): only the names CreateFichaScript imports and declares; the PDF
// itself is written with iTextSharp.
namespace sharpPDF { public class pdfDocument { } }
namespace sharpPDF.Exceptions { public class pdfException : System.Exception { } }
namespace sharpPDF.Enumerators { public enum predefinedFont { csHelvetica, csHelveticaBold, csCourier, csTimes } }
