// CntrlXMedia: the media (contacts: phones, e-mails, ...) of one subject of a dictionary - a company
// (XFirmaCechy), contractor (XSlKth), person (XKOP), bank (XSlBank) or tax office (XSlUS) - for the media
// tab of the subject's window: the subject's key follows the current row of the window's binding source
// (or is fixed at construction), the list reloads with it, and entries are added, changed and deleted
// through FrmXMediaDM. Missing from the first commit; written from its callers (FrmDaneFirmy, the personal
// file's contact tab) after its neighbours CntrlXNotatnik and CntrlXKontaBankowe.
using System;
using System.Data;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;

namespace Infra.XInfra
{
	/// <summary>Media (kontakty) obiektu słownika.</summary>
	public class CntrlXMedia
	{
		public enum Slownik { XSlKth, XFirmaCechy, XKOP, XSlBank, XSlUS }

		private readonly Slownik tryb;
		private readonly Uprawnienia upr;
		private readonly BindingSource bds = null;
		private string sySlow = "";
		private string syKlucz = "";
		private DSXMedia ds = null;

		public CntrlXMedia(Slownik tryb, Uprawnienia upr, BindingSource bds)
		{
			this.tryb = tryb;
			this.upr = upr;
			this.bds = bds;
			this.bds.CurrentChanged += new EventHandler(bds_CurrentChanged);
			bds_CurrentChanged(null, null);
		}

		public CntrlXMedia(Slownik tryb, Uprawnienia upr, string sySlow, string syKlucz)
		{
			this.tryb = tryb;
			this.upr = upr;
			this.sySlow = sySlow;
			this.syKlucz = syKlucz;
		}

		private void bds_CurrentChanged(object sender, EventArgs e)
		{
			try
			{
				DataRow dr = ((DataRowView)bds.Current).Row;
				switch (tryb)
				{
					case Slownik.XFirmaCechy: sySlow = dr["SySlow"].ToString(); syKlucz = dr["SyPodm"].ToString(); break;
					case Slownik.XSlKth: sySlow = dr["SySlow"].ToString(); syKlucz = dr["SyKth"].ToString(); break;
					case Slownik.XKOP: sySlow = dr["SySlow"].ToString(); syKlucz = dr["NrEwid"].ToString(); break;
					case Slownik.XSlBank: sySlow = "XBA"; syKlucz = dr["NrBanku"].ToString(); break;
					case Slownik.XSlUS: sySlow = "XUS"; syKlucz = dr["NrUS"].ToString(); break;
				}
				// Before the window has loaded its DataSet there is nothing to reload.
				if (ds != null) GetData(ds);
			}
			catch
			{
				sySlow = "";
				syKlucz = "";
			}
		}

		public FrmXMedia DajFrmXMedia(Form topForm)
		{
			return new FrmXMedia(upr, this, topForm);
		}

		internal void GetData(DSXMedia ds)
		{
			this.ds = ds;
			ds.XMedia.Clear();
			if (syKlucz == "") return;
			switch (tryb)
			{
				case Slownik.XFirmaCechy: XMedia.DajWszystkoXFirmaCechy(ds, syKlucz); break;
				case Slownik.XSlKth: XMedia.DajWszystkoXSlKth(ds, sySlow, syKlucz); break;
				case Slownik.XKOP: XMedia.DajWszystkoXKOP(ds, sySlow, syKlucz); break;
				case Slownik.XSlBank: XMedia.DajWszystkoXSlBank(ds, syKlucz); break;
				case Slownik.XSlUS: XMedia.DajWszystkoXSlUS(ds, syKlucz); break;
			}
			// Confidential entries of other operators are not shown.
			for (int i = ds.XMedia.Rows.Count - 1; i >= 0; i--)
				if (!ds.XMedia[i].IsPoufnyNull() && ds.XMedia[i].Poufny && (ds.XMedia[i].IsOperPoufnyNull() || ds.XMedia[i].OperPoufny != upr.Login))
					ds.XMedia.Rows.RemoveAt(i);
		}

		internal void GetDataDM(DSXMediaInstal ds)
		{
			ds.XMediaInstal.Clear();
			XMediaInstal.DajWszystko(ds);
		}

		/// <summary>Następny numer medium obiektu.</summary>
		internal string DajNumer()
		{
			switch (tryb)
			{
				case Slownik.XFirmaCechy: return XMedia.DajNumerXFirmaCechy(syKlucz);
				case Slownik.XSlKth: return XMedia.DajNumerXSlKth(sySlow, syKlucz);
				case Slownik.XKOP: return XMedia.DajNumerXKOP(sySlow, syKlucz);
				case Slownik.XSlBank: return XMedia.DajNumerXSlBank(syKlucz);
				default: return XMedia.DajNumerXSlUS(syKlucz);
			}
		}

		/// <summary>Nowe medium obiektu wskazanego teraz: klucz obiektu w kolumnie jego słownika.</summary>
		internal XMedia NoweMedium()
		{
			XMedia m = new XMedia();
			m.sySlow = sySlow;
			m.syKlucz = syKlucz;
			m.idMedia = DajNumer();
			switch (tryb)
			{
				case Slownik.XFirmaCechy: m.syPodm = syKlucz; break;
				case Slownik.XSlKth: m.syKth = syKlucz; break;
				case Slownik.XKOP: m.nrEwid = int.Parse(syKlucz); break;
				case Slownik.XSlBank: m.nrBanku = syKlucz; break;
				case Slownik.XSlUS: m.nrUS = syKlucz; break;
			}
			return m;
		}

		internal bool CzyWskazanyObiekt { get { return syKlucz != ""; } }

		internal XMedia Dopisz(IWin32Window oknoRodzica)
		{
			if (!CzyWskazanyObiekt) return null;
			return new FrmXMediaDM(upr, this).Dopisz(oknoRodzica);
		}

		internal XMedia Modyfikuj(XMedia ent, IWin32Window oknoRodzica)
		{
			return new FrmXMediaDM(upr, this).Modyfikuj(ent, oknoRodzica);
		}

		internal void DopiszInt(XMedia ent) { ent.Dopisz(); }

		internal void ModyfikujInt(XMedia ent) { ent.Modyfikuj(); }

		internal void UsunInt(XMedia ent) { ent.Usun(); }
	}
}
