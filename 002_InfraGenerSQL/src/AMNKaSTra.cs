// Missing domain class (its caller: FrmAmorPobierzExcel, GenerSQL's "new fixed assets from Excel"):
// the monthly state of a fixed asset (table AMNKaSTra, key Rok + Miesiac + KRST + NrInw) - values,
// depreciation and redemption, balance and tax, from the start of the month and year and running.
// A row of a table whose columns are the public fields, as the accounting classes (Infra.NFK.FKTabela).
using System;

namespace Infra.GenerSQL
{
	/// <summary>
	/// Stan środka trwałego w miesiącu (tabela AMNKaSTra).
	/// </summary>
	public class AMNKaSTra : Infra.NFK.FKTabela
	{
		static readonly string[] klucz = { "rok", "miesiac", "kRST", "nrInw" };
		protected override string[] Klucz { get { return klucz; } }

		public decimal amBilBiezMM;
		public decimal amBilBiezRR;
		public decimal amBilBOMM;
		public decimal amBilBORR;
		public decimal amBilKorMM;
		public decimal amBilKorRR;
		public decimal amBilNarast;
		public decimal amBilRozCzMM;
		public decimal amBilRozCzRR;
		public decimal amNKUPMM;
		public decimal amNKUPRR;
		public decimal amPodBiezMM;
		public decimal amPodBiezRR;
		public decimal amPodBOMM;
		public decimal amPodBORR;
		public decimal amPodKorMM;
		public decimal amPodKorRR;
		public decimal amPodNarast;
		public decimal amPodRozCzMM;
		public decimal amPodRozCzRR;
		public decimal amPodRozOgMM;
		public decimal amPodRozOgRR;
		public bool blokadaBil;
		public bool blokadaPod;
		public DateTime dataCzas;
		public decimal dotacNKUPMM;
		public decimal dotacNKUPNarast;
		public decimal dotacNKUPRR;
		public decimal dotacNRozCzMM;
		public decimal dotacNRozCzRR;
		public string dSP;
		public string dzEkspl;
		public string dzPrzych;
		public string dzRozch;
		public string dzZakup;
		public int iloCzSkl;
		public int iloKontMPK;
		public string komentarz;
		public int kRST;
		public string liczUmAm;
		public string metodaBil;
		public string metodaPod;
		public int miesiac;
		public int miesProd;
		public string nazwa;
		public string nrFabr;
		public string nrInw;
		public int nrProgNapr;
		public decimal odpisBil;
		public decimal odpisPod;
		public string oper;
		public string pusste114;
		public int puste111;
		public bool puste113;
		public string rachBilPod;
		public int rok;
		public bool sezon;
		public int rokProd;
		public decimal stopaBil;
		public decimal stopaPod;
		public bool stopaUstBil;
		public bool stopaUstPod;
		public string sumaIloCzSkl;
		public int syDost;
		public string syDotacji;
		public string syGoWy;
		public string syGrRoMaj;
		public string syGrWNP;
		public int syMod;
		public string syRodzDz;
		public string syRodzWNP;
		public string syRoMaj;
		public int syStan;
		public string syTyp;
		public int syZak;
		public decimal ulgaInwMM;
		public decimal ulgaInwNarast;
		public decimal ulgaInwRozCzMM;
		public decimal ulgaInwRozCzRR;
		public decimal ulgaInwRR;
		public decimal umBiezMM;
		public decimal umBiezRR;
		public decimal umBOMM;
		public decimal umBORR;
		public decimal umKorMM;
		public decimal umKorRR;
		public decimal umNarast;
		public decimal umPrzychMM;
		public decimal umPrzychRR;
		public decimal umRozCzMM;
		public decimal umRozCzRR;
		public decimal umRozOgMM;
		public decimal umRozOgRR;
		public decimal wPBOMM;
		public decimal wPBORR;
		public decimal wPBrutto;
		public decimal wPPrzychMM;
		public decimal wPPrzychRR;
		public decimal wPRozCzMM;
		public decimal wPRozCzRR;
		public decimal wPRozOgMM;
		public decimal wPRozOgRR;
		public bool wskDokOper;
		public bool wskLaczenia;
		public bool wskModerniz;
		public bool wskModOpis;
		public bool wskPodzialu;
		public bool wskPrzerzutu;
		public bool wskRozchCa;
		public bool wskWNP;
		public bool wskZmianKRST;
		public decimal wspPodwBil;
		public decimal wspPodwPod;
		public bool wspPrzeceny;
		public decimal wspSkupNskup;
		public bool zmianaZLpNa_D;

		/// <summary>Czy środek o numerze inwentarzowym i grupie KRST ma już stan w miesiącu.</summary>
		public static bool CzyIstnieje(int rok, int miesiac, int kRST, string nrInw)
		{
			return Istnieje("AMNKaSTra", klucz, rok, miesiac, kRST, nrInw);
		}
	}
}
