/*
 * Groups DSRaportyWydruk data rows under one key made of NrEwid, TypUmowy and NrUmowy.
 */
using System.Collections.Generic;
using Infra.XInfra;

namespace Infra.KP.RaportyOZatrudnionych
{
	class GrupaDanych
	{
		public int NrEwid {get;set;}
		public string TypUmowy {get;set;}
		public string NrUmowy { get; set; }
		public IEnumerable<DSRaportyWydruk.DaneRow> Dane { get; set;}
	}
}
