// Część KPKALENDDataSet (KPKALENDDataSet.xsd) z metodami, które wołają słownik świąt (CtrlXSwieta)
// i jego okna: odświeżanie wiersza po zapisie, usuwanie, tabela robocza świąt ruchomych (XSwietaROB);
// oraz słownik kalendarzy (CtrlKPKalendarze i jego okna): filtry kalendarzy, okresów norm i dni,
// odświeżanie wierszy po zapisie, sąsiednie okresy norm.
using System;
using System.Data;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.Pomocnicze;

namespace Infra.XInfra.XKPSlowniki
{
    public partial class KPKALENDDataSet
    {
        /// <summary>Czyści tabele przed ponownym wczytaniem z bazy.</summary>
        public void CzyszczeniePrzedWczytaniemDanych()
        {
            if (!uzupelnianiePustychPolOkresow)
            {
                KPKalenNorOkres.RowChanged += new DataRowChangeEventHandler(UzupelnijPustePolaOkresu);
                uzupelnianiePustychPolOkresow = true;
            }
            KPKalenDaty.Clear();
            KPKalenNorOkres.Clear();
            KPKalenNorRok.Clear();
            KPSlKalen.Clear();
            XSwietaROB.Clear();
            XSwieta.Clear();
        }

        /// <summary>Przepisuje święta ruchome roku rok z tabeli swieta do tabeli roboczej XSwietaROB (dataTEMPLATE - data,
        /// pod którą święto jest teraz zapisane), by użytkownik uzupełnił ich daty.</summary>
        public void PobierzTabXSwietaROB_UzupDatySwiat(DataTable swieta, int rok)
        {
            XSwietaROB.Clear();
            foreach (DataRow dr in swieta.Rows)
            {
                if (dr.RowState == DataRowState.Deleted || dr.IsNull("DataDD") || Convert.ToDateTime(dr["DataDD"]).Year != rok
                    || Convert.ToString(dr["RodzajSwieta"]) != RodzajSwieta.Ruchome.Symbol)
                    continue;
                XSwietaROBRow r = XSwietaROB.NewXSwietaROBRow();
                foreach (DataColumn c in swieta.Columns)
                    if (XSwietaROB.Columns.Contains(c.ColumnName))
                        r[c.ColumnName] = dr[c];
                r.dataTEMPLATE = Convert.ToDateTime(dr["DataDD"]);
                XSwietaROB.AddXSwietaROBRow(r);
            }
        }

        /// <summary>Po zapisie do bazy (CtrlXSwieta.AktualizacjaWgXSwietaROB) zastępuje w XSwieta święta zapisane pod datami
        /// dataTEMPLATE świętami z tabeli roboczej i ją czyści.</summary>
        public void ZapiszTabXSwietaROB()
        {
            foreach (XSwietaROBRow r in XSwietaROB)
            {
                XSwietaRow s = XSwieta.FindByDataDD(r.dataTEMPLATE);
                if (s != null)
                    XSwieta.RemoveXSwietaRow(s);
            }
            foreach (XSwietaROBRow r in XSwietaROB)
                XSwieta.AktualizujRekord(global::Infra.XInfra.XSwieta.DataRow2XSwieta(r));
            XSwietaROB.Clear();
            XSwieta.AcceptChanges();
        }


        private bool uzupelnianiePustychPolOkresow = false;

        /// <summary>
        /// Baza trzyma nieustalone godziny zmian, przerwy i normy dobowe okresu jako NULL, a kod kalendarzy czyta je z wierszy
        /// jako wartości: wczytany okres dostaje w ich miejsce DataZerowa (zapis z powrotem daje NULL) albo 0.
        /// </summary>
        private void UzupelnijPustePolaOkresu(object sender, DataRowChangeEventArgs e)
        {
            if (e.Action != DataRowAction.Add)
                return;
            KPKalenNorOkresRow r = (KPKalenNorOkresRow)e.Row;
            foreach (DataColumn c in new[] { KPKalenNorOkres.GRoz1ZmColumn, KPKalenNorOkres.GRoz2ZmColumn, KPKalenNorOkres.GRoz3ZmColumn, KPKalenNorOkres.GrozNocColumn })
                if (r.IsNull(c)) r[c] = XKPConst.DataZerowa;
            foreach (DataColumn c in new[] { KPKalenNorOkres.IlGodzPrzerwColumn, KPKalenNorOkres.ND1Column, KPKalenNorOkres.ND2Column, KPKalenNorOkres.ND3Column,
                KPKalenNorOkres.ND4Column, KPKalenNorOkres.ND5Column, KPKalenNorOkres.ND6Column, KPKalenNorOkres.ND7Column })
                if (r.IsNull(c)) r[c] = decimal.Zero;
            if (r.IsCzyNDPodstawowaNull()) r.CzyNDPodstawowa = false;
        }

        /// <summary>Relacje kalendarza z jego normami roku i dniami (źródła wiązań okna KPSlKalendarze).</summary>
        public DataRelation KPSlKalen_KPKalenNorRok { get { return Relations["KPSlKalen_KPKalenNorRok"]; } }
        public DataRelation KPSlKalen_KPKalenDaty { get { return Relations["KPSlKalen_KPKalenDaty"]; } }

        private static string Data(DateTime d) { return "#" + XKPCustomFormat.ShortDate4Expression(d) + "#"; }

        /// <summary>Filtr kalendarzy ważnych w roku rok (bez dat ważności albo z datami obejmującymi choć część roku).</summary>
        public string GetFiltrKalendarzeZRoku(int rok)
        {
            return "(OdDnia IS NULL OR OdDnia<=" + Data(XKPDate.KoniecRoku(rok)) + ") AND (DoDnia IS NULL OR DoDnia>=" + Data(XKPDate.PoczatekRoku(rok)) + ")";
        }

        /// <summary>Filtr okresów norm kalendarza nrkal w roku rok.</summary>
        public string GetFiltrNormyOkresZRoku(int nrkal, int rok)
        {
            return "NrKal=" + nrkal.ToString() + " AND Rok=" + rok.ToString();
        }

        /// <summary>Filtr okresów norm kalendarza nrkal, które zachodzą na dni od dataod do datado.</summary>
        public string GetFiltrNormyOkres_DataodDatado(int nrkal, DateTime dataod, DateTime datado)
        {
            return "NrKal=" + nrkal.ToString() + " AND OkresNOd<=" + Data(datado.Date) + " AND OkresNDo>=" + Data(dataod.Date);
        }

        public partial class KPSlKalenDataTable
        {
            /// <summary>Wiersz kalendarza kpsl.nrKal dopisany albo zmieniony wg kpsl.</summary>
            public void AktualizujRekord(KPSlKalen kpsl)
            {
                KPSlKalenRow r = FindByNrKal(Convert.ToInt16(kpsl.nrKal));
                bool nowy = r == null;
                if (nowy)
                    r = NewKPSlKalenRow();
                r.NrKal = Convert.ToInt16(kpsl.nrKal);
                r.Wzor = kpsl.wzor;
                r.NazwaSkr = kpsl.nazwaSkr;
                r.SystemCzasuPracy = kpsl.systemCzasuPracy.ToString();
                if (kpsl.odDnia <= XKPConst.DataMinimalna) r.SetOdDniaNull(); else r.OdDnia = kpsl.odDnia;
                if (kpsl.doDnia <= XKPConst.DataMinimalna) r.SetDoDniaNull(); else r.DoDnia = kpsl.doDnia;
                r.Oper = kpsl.oper;
                r.DataCzas = kpsl.dataCzas;
                if (nowy)
                    AddKPSlKalenRow(r);
            }
        }

        public partial class KPKalenNorRokDataTable
        {
            /// <summary>Wiersz norm roku dopisany albo zmieniony wg o.</summary>
            public void AktualizujRekord(global::Infra.XInfra.XKPSlowniki.KPKalenNorRok o)
            {
                KPKalenNorRokRow r = FindByNrKalRok(Convert.ToInt16(o.nrKal), Convert.ToInt16(o.rok));
                bool nowy = r == null;
                if (nowy)
                    r = NewKPKalenNorRokRow();
                r.NrKal = Convert.ToInt16(o.nrKal);
                r.Rok = Convert.ToInt16(o.rok);
                r.DlugoscOkresuRoz = o.dlugoscOkresuRoz;
                r.JednOkresuRoz = o.jednOkresuRoz.ToString();
                r.SrNorDobPelnyWym = o.srNorDobPelnyWym;
                r.SrNorTygPelnyWym = o.srNorTygPelnyWym;
                r.MaxNorDobPelnyWym = o.maxNorDobPelnyWym;
                r.MaxNorTygPelnyWym = o.maxNorTygPelnyWym;
                r.OdpoczynekDob = o.odpoczynekDob;
                r.OdpoczynekTyg = o.odpoczynekTyg;
                r.WolnyDT = o.wolnyDT;
                r.CyklDniRob = o.cyklDniRob;
                r.CyklDniWolne = o.cyklDniWolne;
                r.Oper = o.oper;
                r.DataCzas = o.dataCzas;
                if (nowy)
                    AddKPKalenNorRokRow(r);
            }
        }

        public partial class KPKalenNorOkresDataTable
        {
            /// <summary>Wiersz okresu normy dopisany albo zmieniony wg o (brak okresu - nic). Z readINFRASQL okres przechodzi przez
            /// bazę: nowy (numer poniżej 1) jest w niej dopisywany i dostaje numer, zapisany - czytany z niej.</summary>
            public void AktualizujRekord(global::Infra.XInfra.XKPSlowniki.KPKalenNorOkres o, bool readINFRASQL)
            {
                if (o == null)
                    return;
                if (readINFRASQL && o.okresNormy < 1)
                    o.Dopisz();
                else if (readINFRASQL)
                    o = global::Infra.XInfra.XKPSlowniki.KPKalenNorOkres.DajObiekt(o.nrKal, o.rok, o.okresNormy) ?? o;
                KPKalenNorOkresRow r = FindByNrKalRokOkresNormy(Convert.ToInt16(o.nrKal), Convert.ToInt16(o.rok), Convert.ToInt16(o.okresNormy));
                bool nowy = r == null;
                if (nowy)
                    r = NewKPKalenNorOkresRow();
                r.NrKal = Convert.ToInt16(o.nrKal);
                r.Rok = Convert.ToInt16(o.rok);
                r.OkresNormy = Convert.ToInt16(o.okresNormy);
                r.OkresNOd = o.okresNOd;
                r.OkresNDo = o.okresNDo;
                r.CzyNDPodstawowa = o.czyNDPodstawowa;
                r.IlGodzPrzerw = o.ilGodzPrzerw;
                r.GRoz1Zm = o.gRoz1Zm;
                r.GRoz2Zm = o.gRoz2Zm;
                r.GRoz3Zm = o.gRoz3Zm;
                r.GrozNoc = o.grozNoc;
                r.ND1 = o.nD1; r.ND2 = o.nD2; r.ND3 = o.nD3; r.ND4 = o.nD4; r.ND5 = o.nD5; r.ND6 = o.nD6; r.ND7 = o.nD7;
                r.Oper = o.oper;
                r.DataCzas = o.dataCzas;
                if (nowy)
                    AddKPKalenNorOkresRow(r);
            }

            /// <summary>Usuwa z tabeli okres normy o kluczu.</summary>
            public void UsunZapisSlownika(short nrKal, short rok, short okresNormy)
            {
                KPKalenNorOkresRow r = FindByNrKalRokOkresNormy(nrKal, rok, okresNormy);
                if (r != null)
                {
                    RemoveKPKalenNorOkresRow(r);
                    AcceptChanges();
                }
            }

            /// <summary>Okres normy o kluczu; brak - null.</summary>
            public global::Infra.XInfra.XKPSlowniki.KPKalenNorOkres PobierzOkres(short nrKal, short rok, short okresNormy)
            {
                return global::Infra.XInfra.XKPSlowniki.KPKalenNorOkres.DataRow2KPKalenNorOkres(FindByNrKalRokOkresNormy(nrKal, rok, okresNormy));
            }

            /// <summary>Okresy kalendarza nrKal w roku rok, od najwcześniejszego.</summary>
            private DataRow[] OkresyRoku(int nrKal, int rok)
            {
                return Select("NrKal=" + nrKal.ToString() + " AND Rok=" + rok.ToString(), "OkresNOd");
            }

            /// <summary>Najbliższy okres tego kalendarza i roku zaczynający się po końcu okresu o (o nowym - po jego początku); brak - null.</summary>
            public global::Infra.XInfra.XKPSlowniki.KPKalenNorOkres NastepnyOkres(global::Infra.XInfra.XKPSlowniki.KPKalenNorOkres o)
            {
                DateTime granica = o.okresNDo > o.okresNOd ? o.okresNDo : o.okresNOd;
                foreach (KPKalenNorOkresRow r in OkresyRoku(o.nrKal, o.rok))
                    if (r.OkresNormy != o.okresNormy && r.OkresNOd > granica)
                        return global::Infra.XInfra.XKPSlowniki.KPKalenNorOkres.DataRow2KPKalenNorOkres(r);
                return null;
            }

            /// <summary>Najbliższy okres tego kalendarza i roku kończący się przed początkiem okresu o; brak - null.</summary>
            public global::Infra.XInfra.XKPSlowniki.KPKalenNorOkres PoprzedniOkres(global::Infra.XInfra.XKPSlowniki.KPKalenNorOkres o)
            {
                global::Infra.XInfra.XKPSlowniki.KPKalenNorOkres wynik = null;
                foreach (KPKalenNorOkresRow r in OkresyRoku(o.nrKal, o.rok))
                    if (r.OkresNormy != o.okresNormy && r.OkresNDo < o.okresNOd)
                        wynik = global::Infra.XInfra.XKPSlowniki.KPKalenNorOkres.DataRow2KPKalenNorOkres(r);
                return wynik;
            }

            /// <summary>Okres kalendarza nrKal w roku rok obejmujący datę; brak - null.</summary>
            public global::Infra.XInfra.XKPSlowniki.KPKalenNorOkres WyszukajOkresWgDaty(int nrKal, int rok, DateTime data)
            {
                foreach (KPKalenNorOkresRow r in OkresyRoku(nrKal, rok))
                    if (r.OkresNOd <= data.Date && data.Date <= r.OkresNDo)
                        return global::Infra.XInfra.XKPSlowniki.KPKalenNorOkres.DataRow2KPKalenNorOkres(r);
                return null;
            }
        }

        public partial class KPKalenDatyDataTable
        {
            private static string Filtr(int nrkal, DateTime dataod, DateTime datado)
            {
                return "NrKal=" + nrkal.ToString() + " AND DataDD>=" + Data(dataod.Date) + " AND DataDD<=" + Data(datado.Date);
            }

            /// <summary>Dni kalendarza nrkal od dataod do datado włącznie, po dacie.</summary>
            public DataRow[] GetFilteredDniKalendarza(int nrkal, DateTime dataod, DateTime datado)
            {
                return Select(Filtr(nrkal, dataod, datado), "DataDD");
            }

            /// <summary>Usuwa z tabeli dni kalendarza nrkal od dataod do datado włącznie.</summary>
            public void UsunOkres(int nrkal, DateTime dataod, DateTime datado)
            {
                foreach (DataRow r in Select(Filtr(nrkal, dataod, datado)))
                    Rows.Remove(r);
                AcceptChanges();
            }

            /// <summary>Wiersz dnia dopisany albo zmieniony wg o.</summary>
            public void AktualizujRekord(global::Infra.XInfra.XKPSlowniki.KPKalenDaty o)
            {
                KPKalenDatyRow r = FindByNrKalDataDD(Convert.ToInt16(o.nrKal), o.dataDD);
                bool nowy = r == null;
                if (nowy)
                    r = NewKPKalenDatyRow();
                r.NrKal = Convert.ToInt16(o.nrKal);
                r.DataDD = o.dataDD;
                r.OkresR = Convert.ToInt16(o.okresR);
                r.NrwCyklu = Convert.ToInt16(o.nrwCyklu);
                r.RodzajDnia = o.rodzajDnia;
                r.GodzNom = o.godzNom;
                r.RodzajDniaNorma = o.rodzajDniaNorma;
                r.GodzNomNorma = o.godzNomNorma;
                r.TypZapisu = o.typZapisu.ToString();
                r.Oper = o.oper;
                r.DataCzas = o.dataCzas;
                r._miesiac = o.dataDD.Month;
                r._dzientyg = ((int)XKPDate.DzienTygodnia(o.dataDD)).ToString("0");
                if (nowy)
                    AddKPKalenDatyRow(r);
            }
        }

        public partial class XSwietaDataTable
        {
            /// <summary>Wiersz święta o dacie kpsl.dataDD dopisany albo zmieniony wg kpsl.</summary>
            public void AktualizujRekord(global::Infra.XInfra.XSwieta kpsl)
            {
                XSwietaRow r = FindByDataDD(kpsl.dataDD);
                bool nowy = r == null;
                if (nowy)
                    r = NewXSwietaRow();
                r.DataDD = kpsl.dataDD;
                r.NazwaSwieta = kpsl.nazwaSwieta;
                r.RodzajSwieta = kpsl.rodzajSwieta;
                r.ObnizaWymCZP = kpsl.obnizaWymCZP;
                r.DataOK = kpsl.dataOK;
                r.Aktywny = kpsl.aktywny;
                r.Oper = kpsl.oper;
                r.DataCzas = kpsl.dataCzas;
                if (nowy)
                    AddXSwietaRow(r);
                r.AcceptChanges();
            }

            /// <summary>Usuwa z tabeli święto o dacie dataDD.</summary>
            public void UsunZapisSlownika(DateTime dataDD)
            {
                XSwietaRow r = FindByDataDD(dataDD);
                if (r != null)
                {
                    RemoveXSwietaRow(r);
                    AcceptChanges();
                }
            }

            /// <summary>Czy rok ma już tyle świąt ruchomych, ile rok poprzedni (i choć jedno).</summary>
            public bool CzyKompletSwietaRuchome(int rok)
            {
                int biezace = 0, poprzednie = 0;
                foreach (XSwietaRow r in this)
                {
                    if (r.IsRodzajSwietaNull() || r.RodzajSwieta != RodzajSwieta.Ruchome.Symbol)
                        continue;
                    if (r.DataDD.Year == rok) biezace++;
                    if (r.DataDD.Year == rok - 1) poprzednie++;
                }
                return biezace > 0 && biezace >= poprzednie;
            }
        }

        public partial class XSwietaROBDataTable
        {
            /// <summary>Święto ma datę potwierdzoną (DataOK), gdy użytkownik podał mu datę w tabeli roboczej.</summary>
            public void WeryfikacjaDataOK()
            {
                foreach (XSwietaROBRow r in this)
                    r.DataOK = !r.IsDataDDNull();
            }
        }
    }
}
