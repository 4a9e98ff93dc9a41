// Stand-in for three iTextSharp 5 members that the scripts call and that iTextSharp.LGPLv2.Core (the 4.1.6 line)
// lacks, as C# 14 extension members handing on to the package: BaseColor.BLACK, Phrase.SetLeading(fixed,
// multiplied) and Image.ScaleToFit(Rectangle).
using iTextSharp.text;

public static class iTextSharp5Members
{
	extension(BaseColor)
	{
		public static BaseColor BLACK => new BaseColor(0, 0, 0);
	}

	extension(Phrase phrase)
	{
		/// <summary>Leading = fixed + multiplied x the phrase's font size.</summary>
		public void SetLeading(float fixedLeading, float multipliedLeading) => phrase.Leading = fixedLeading + multipliedLeading * phrase.Font.Size;
	}

	extension(Image image)
	{
		public void ScaleToFit(Rectangle fit) => image.ScaleToFit(fit.Width, fit.Height);
	}
}
