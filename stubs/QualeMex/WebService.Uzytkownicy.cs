// Stand-in for the employee accounts part of the client web-site service (QualeMex.WebService, an
// outside server; see WebService.cs): an employee's account is a "nrEwid;eMail;hasło" line of
// <INFRA_USLUGI>/QualeMex/HaslaKP.txt (the file KPPodajHaslo reads). KPDajUsers lists those accounts,
// KPUsunKontoPrac removes the employee's lines. A message the server e-mails to an employee
// (KPWyslijEMail) is appended to <INFRA_USLUGI>/QualeMex/Poczta.txt as "NrEwid;temat;treść". Called members only.
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using DaneInstallWS;

namespace QualeMex
{
	public partial class WebService
	{
		private static string PlikKont()
		{
			return Path.Combine(UslugaLokalna.Katalog(Usluga), "HaslaKP.txt");
		}

		/// <summary>Konta pracowników na stronie: tabela KPDajUsersSerwis (NrEwid, EMail).</summary>
		public DataTable KPDajUsers()
		{
			DataTable t = new DataTable("KPDajUsersSerwis");
			t.Columns.Add("NrEwid", typeof(int));
			t.Columns.Add("EMail", typeof(string));
			if (File.Exists(PlikKont()))
				foreach (string linia in File.ReadAllLines(PlikKont(), Encoding.UTF8))
				{
					string[] pola = linia.Split(';');
					int nrEwid;
					if (pola.Length == 3 && int.TryParse(pola[0].Trim(), out nrEwid) && t.Select("NrEwid = " + nrEwid).Length == 0)
						t.Rows.Add(nrEwid, pola[1].Trim());
				}
			return t;
		}

		/// <summary>Usuwa konto pracownika (jego wiersze pliku kont).</summary>
		public void KPUsunKontoPrac(int pNrEwid)
		{
			if (!File.Exists(PlikKont())) return;
			File.WriteAllLines(PlikKont(), File.ReadAllLines(PlikKont(), Encoding.UTF8)
				.Where(l => l.Split(';')[0].Trim() != pNrEwid.ToString()).ToArray(), Encoding.UTF8);
		}

		/// <summary>E-mail serwera do pracownika: dopisany do Poczta.txt jako "NrEwid;temat;treść".</summary>
		public void KPWyslijEMail(int nrEwid, string temat, string tresc)
		{
			File.AppendAllText(Path.Combine(UslugaLokalna.Katalog(Usluga), "Poczta.txt"), nrEwid + ";" + (temat ?? "").Replace(";", ",") + ";"
				+ (tresc ?? "").Replace(";", ",").Replace(Environment.NewLine, " ") + Environment.NewLine, Encoding.UTF8);
		}
	}
}
