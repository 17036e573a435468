// Stand-in for ComponentOne C1Excel (not served by any registry): a workbook of sheets of cells
// with values and styles, saved as an Excel 2003 XML spreadsheet (SpreadsheetML), which Excel
// and LibreOffice open also under an .xls name.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml;

namespace C1.C1Excel
{
	/// <summary>A cell style: number format and text wrapping.</summary>
	public class XLStyle
	{
		readonly C1XLBook book;
		/// <summary>
		/// This stub's style holds only a number format and text wrapping; the XLStyle in C1Excel
		/// also carries font, colours, alignment and borders, and anything set that way has no
		/// place here.
		/// </summary>
		public XLStyle(C1XLBook book) { this.book = book; Format = ""; }
		/// <summary>The Excel number format.</summary>
		public string Format { get; set; }
		public bool WordWrap { get; set; }

		/// <summary>Turns a .NET number or date format ("N2", "d", "C"...) into the Excel format that shows the same.</summary>
		public static string FormatDotNetToXL(string format)
		{
			if (string.IsNullOrEmpty(format)) return "General";
			char rodzaj = char.ToUpperInvariant(format[0]);
			int miejsca = 2;
			bool zCyframi = format.Length > 1 && int.TryParse(format.Substring(1), out miejsca);
			if (!zCyframi) miejsca = 2;
			string ulamek = miejsca > 0 ? "." + new string('0', miejsca) : "";
			switch (format.Length <= 3 ? rodzaj : ' ')
			{
				case 'N': return "#,##0" + ulamek;
				case 'F': return "0" + ulamek;
				case 'C': return "#,##0" + ulamek + " [$" + CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol + "]";
				case 'P': return "0" + ulamek + "%";
				case 'E': return "0" + ulamek + "E+00";
				case 'D': return format == "d" ? "yyyy-mm-dd" : (zCyframi ? new string('0', Math.Max(miejsca, 1)) : "dddd, d mmmm yyyy");
				case 'G': return "General";
				default: return format;
			}
		}
	}

	/// <summary>One cell of a sheet.</summary>
	public class XLCell
	{
		public object Value { get; set; }
		public XLStyle Style { get; set; }
	}

	/// <summary>A sheet: cells by (row, column), both counted from 0.</summary>
	public class XLSheet
	{
		internal readonly SortedDictionary<int, SortedDictionary<int, XLCell>> Komorki = new SortedDictionary<int, SortedDictionary<int, XLCell>>();
		internal XLSheet(string name) { Name = name; }
		public string Name { get; set; }

		public XLCell this[int row, int col]
		{
			get
			{
				if (row < 0 || col < 0) throw new ArgumentOutOfRangeException(row < 0 ? "row" : "col");
				SortedDictionary<int, XLCell> w;
				if (!Komorki.TryGetValue(row, out w)) { w = new SortedDictionary<int, XLCell>(); Komorki[row] = w; }
				XLCell c;
				if (!w.TryGetValue(col, out c)) { c = new XLCell(); w[col] = c; }
				return c;
			}
		}
	}

	public class XLSheetCollection
	{
		readonly List<XLSheet> arkusze = new List<XLSheet>();
		internal XLSheetCollection() { arkusze.Add(new XLSheet("Sheet1")); }
		public int Count { get { return arkusze.Count; } }
		public XLSheet this[int index] { get { return arkusze[index]; } }
		internal IEnumerable<XLSheet> Wszystkie { get { return arkusze; } }
	}

	/// <summary>A workbook; a new one has one empty sheet.</summary>
	public class C1XLBook
	{
		readonly XLSheetCollection sheets = new XLSheetCollection();
		public XLSheetCollection Sheets { get { return sheets; } }

		/// <summary>Writes the workbook as an XML spreadsheet.</summary>
		public void Save(string fileName)
		{
			List<XLStyle> style = sheets.Wszystkie.SelectMany(a => a.Komorki.Values.SelectMany(w => w.Values)).Select(c => c.Style).Where(s => s != null).Distinct().ToList();
			XmlWriterSettings ustawienia = new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding(false) };
			const string ss = "urn:schemas-microsoft-com:office:spreadsheet";
			// Whatever the extension of fileName, this stub writes XML spreadsheet text; C1Excel
			// itself writes a binary workbook or an .xlsx package, chosen by the file type. Styles
			// are listed once, in first-use order, and each cell points to its style by that
			// position, e.g. "s0".
			using (XmlWriter x = XmlWriter.Create(fileName, ustawienia))
			{
				x.WriteStartDocument();
				x.WriteProcessingInstruction("mso-application", "progid=\"Excel.Sheet\"");
				x.WriteStartElement("Workbook", ss);
				x.WriteAttributeString("xmlns", "ss", null, ss);
				x.WriteStartElement("Styles", ss);
				for (int i = 0; i < style.Count; i++)
				{
					x.WriteStartElement("Style", ss);
					x.WriteAttributeString("ID", ss, "s" + i);
					if (style[i].WordWrap) { x.WriteStartElement("Alignment", ss); x.WriteAttributeString("WrapText", ss, "1"); x.WriteEndElement(); }
					if (!string.IsNullOrEmpty(style[i].Format)) { x.WriteStartElement("NumberFormat", ss); x.WriteAttributeString("Format", ss, style[i].Format); x.WriteEndElement(); }
					x.WriteEndElement();
				}
				x.WriteEndElement();
				foreach (XLSheet a in sheets.Wszystkie)
				{
					x.WriteStartElement("Worksheet", ss);
					x.WriteAttributeString("Name", ss, string.IsNullOrEmpty(a.Name) ? "Sheet" : a.Name);
					x.WriteStartElement("Table", ss);
					foreach (KeyValuePair<int, SortedDictionary<int, XLCell>> w in a.Komorki)
					{
						x.WriteStartElement("Row", ss);
						x.WriteAttributeString("Index", ss, (w.Key + 1).ToString(CultureInfo.InvariantCulture));
						foreach (KeyValuePair<int, XLCell> k in w.Value)
						{
							x.WriteStartElement("Cell", ss);
							x.WriteAttributeString("Index", ss, (k.Key + 1).ToString(CultureInfo.InvariantCulture));
							if (k.Value.Style != null) x.WriteAttributeString("StyleID", ss, "s" + style.IndexOf(k.Value.Style));
							object v = k.Value.Value;
							if (v != null && v != DBNull.Value)
							{
								string typ, tekst;
								if (v is DateTime) { typ = "DateTime"; tekst = ((DateTime)v).ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture); }
								else if (v is bool) { typ = "Boolean"; tekst = (bool)v ? "1" : "0"; }
								else if (v is IConvertible && !(v is string) && !(v is char)) { typ = "Number"; tekst = Convert.ToString(v, CultureInfo.InvariantCulture); }
								else { typ = "String"; tekst = v.ToString(); }
								x.WriteStartElement("Data", ss);
								x.WriteAttributeString("Type", ss, typ);
								x.WriteString(tekst);
								x.WriteEndElement();
							}
							x.WriteEndElement();
						}
						x.WriteEndElement();
					}
					x.WriteEndElement();
					x.WriteEndElement();
				}
				x.WriteEndElement();
				x.WriteEndDocument();
			}
		}
	}
}
