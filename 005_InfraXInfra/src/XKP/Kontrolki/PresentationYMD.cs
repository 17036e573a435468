/*
 * Holds how a years-months-days span is displayed: a description mode (empty, short or long) plus
 * a FigureYMD that picks which of years, months and days appear. ToString and Parse round-trip the
 * setting as text such as "long YMD". ValueText renders numbers, or a mask of zeros, in that
 * layout. Value reads numbers back by fixed character offsets that assume exactly the layout
 * ValueText produced, so the two methods must change together.
 */
using System;
using System.ComponentModel;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.XInfra.XKP.Kontrolki
{
	/// <summary>
	/// PresentationYMD
	/// </summary>
	/// 
	[TypeConverter(typeof(PresentationYMD_TypeConverter))]
	public struct PresentationYMD
	{
		private YMD_DescriptionEnum descriptionYMD; 
		private FigureYMD figureYMD; 

		[DefaultValue(YMD_DescriptionEnum.empty)]
		public YMD_DescriptionEnum Description
		{
			get {return descriptionYMD;}
			set {descriptionYMD = value;}
		}

		[DefaultValue("XKPDefaults.DefaultFigureYMD")]
		public FigureYMD Figure
		{
			get {return figureYMD;}
			set {figureYMD = value;}
		}

		public PresentationYMD(YMD_DescriptionEnum description ,FigureYMD figure)
		{
			descriptionYMD = description;
			figureYMD = figure;
		}

		/// <summary>
		/// Gives "long YMD", "short MD" and the like; the empty description gives "empty" and drops
		/// the figure.
		/// </summary>
		public override string ToString()
		{
			string result="";
			switch(Description)
			{
				case YMD_DescriptionEnum.empty : 
					result="empty";
					break;
				case YMD_DescriptionEnum.longYMD : 
					result="long";
					break;
				case YMD_DescriptionEnum.shortYMD : 
					result="short";
					break;
			}
			if(Description == YMD_DescriptionEnum.empty)
				return result;
			// With no flags set in the figure, "long " is left behind and trimmed to "long".
			result += " ";

			if (Figure.Years)
				result += "Y";
			if (Figure.Months)
				result += "M";
			if (Figure.Days)
				result += "D"; 
			return result.TrimEnd(' ');
		}

		/// <summary>
		/// PresentationYMD.Parse
		/// </summary>
		/// 
		public static PresentationYMD Parse(string presentation_text)
		{
			// The text is expected as "description figure", separated by one space; the two parts
			// are copied into a fixed two-slot array.
			string[] s = new string[2];
			presentation_text.Split(' ').CopyTo(s,0) ;
			// An unrecognised first word keeps this default, so "abc YM" parses as short with
			// figure "YM".
			YMD_DescriptionEnum d = YMD_DescriptionEnum.shortYMD;

			switch (s[0])
			{
				case "empty" :
					d=YMD_DescriptionEnum.empty;
					break;
				case "short" : 
					d=YMD_DescriptionEnum.shortYMD;
					break;
				case "long" : 
					d=YMD_DescriptionEnum.longYMD;
					break;
			}

			string presentationFigure = s[1];
			// For "empty" the second slot is never filled, so an empty figure string is used
			// instead.
			if(d == YMD_DescriptionEnum.empty)
				presentationFigure="";

			FigureYMD fmt = FigureYMD.Parse(presentationFigure);
			return new PresentationYMD(d, fmt);
		}



		public string ValueText(WymiarCzasuLMD structLMD, bool maskonly)
		{
			return ValueText(structLMD.Lata, structLMD.Miesiace, structLMD.Dni, maskonly);
		}


		public string ValueText(int years, int months, int days, bool maskonly)
		{
			// In mask mode every number is rendered as "00", so the prompt characters of the
			// resulting edit mask are zeros.
			string Y="00";
			string M="00";
			string D="00";

			string s="";
			string t="";

			if(!maskonly) 
			{
				Y=years.ToString("00"); 
				M=months.ToString("00");
				D=days.ToString("00");
			}

			if(Description == YMD_DescriptionEnum.longYMD)
			{
				// Only the mask variant of the years label escapes some letters with backslashes;
				// the displayed variant is plain text.
				Y = (maskonly?"l\\at\\a ":"lata ") + Y;
				M = "miesiące " + M;
				D = "dni " + D;
			}

			string Figure_to_parse = Figure.ToString();

			// Segments follow the letter order of Figure.ToString, joined by "; ". For example,
			// long YMD with 12, 4, 15 and maskonly false gives "lata 12; miesiące 04; dni 15",
			// while short YMD gives "12; 04; 15".
			for(int i=0; i<Figure_to_parse.Length; i++)
			{
				switch (Figure_to_parse[i].ToString())
				{
					case "Y":
						s += t + Y;
						t="; ";
						break;
					case "M":
						s += t + M;
						t="; ";
						break;

					case "D" :
						s += t + D; 
						t="; ";
						break;
				}
			}
			return  s;
		}

		public WymiarCzasuLMD Value(string textLMD)
		{
			int yb=0;
			int mb=0;
			int db=0;

			if(Description == YMD_DescriptionEnum.longYMD)
			{
				// These offsets are the label lengths from ValueText: "lata " is 5, "miesiące " is
				// 9 and "dni " is 4. Short layout has no labels, so all three stay 0.
				yb = 5;
				mb = 9;
				db = 4;
			}

			int ipos=0;
			int y=0;
			int m=0;
			int d=0;

			string Figure_to_parse = Figure.ToString();

			// After each two-digit number, ipos moves 4 places to skip the digits and "; ".
			// Tracing "lata 12; miesiące 04; dni 15" reads index 5 ("12"), then 18 ("04"), then 26
			// ("15"). A failed TryParse leaves that part 0.
			for(int i=0; i<Figure_to_parse.Length; i++)
			{
				switch (Figure_to_parse[i].ToString())
				{
					case "Y":
						ipos+=yb;
						int.TryParse(textLMD.Substring(ipos, 2), out y);
						ipos+=4; 
						break;
					case "M":
						ipos+=mb;
						int.TryParse(textLMD.Substring(ipos, 2), out m);
						ipos+=4;
						break;

					case "D" :
						ipos+=db;
						int.TryParse(textLMD.Substring(ipos, 2), out d);
						ipos+=4;
						break;
				}
			}
			return new WymiarCzasuLMD(y, m, d);
		}


	}
}
