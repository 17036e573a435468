// Kontroler aneksów umowy o pracę: okno KPZATR_UP_ANEKS z historią warunków zatrudnienia (KPKHP) i wynagrodzenia
// (KPKUPlace) umowy wybranej w kontrolerze umów CtrlKPZATR_UP, okna zmiany warunków zatrudnienia (KPZATR_ANEKS_DATA)
// i wynagrodzenia (KPZATR_ANGAZ_DATA, składniki edytowane w roboczej tabeli ROBKPKUPlace) oraz ich zapis do bazy.
using System;
using System.Data;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.KP.Bazowe;
using Infra.KP.Dziedzinowa;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.KP.Kadry.KPZATR
{
    public class CtrlKPZATR_UP_ANEKS : CtrlOknoWybranaUmowaXKOP
    {
        /// <summary>
        /// Source of the person and contract. It is set only through UstawUmowe and is never this
        /// controller, so the delegation in WczytanieDanychWybranejOsobyDataSet cannot call itself.
        /// </summary>
        private ICtrlOknoWybranaUmowaXKOP ctrlUmowy = null;
        private readonly KPZATRUPANEKSDataSet zatraneksDataSet = new KPZATRUPANEKSDataSet();
        private KPKHP wybranyZapisKPKHP = null;
        /// <summary>
        /// Date of the pay-conditions change that the wage windows edit. Each ANGAZ call stores it
        /// with the time part removed.
        /// </summary>
        private DateTime dataZmianyWarWynagr = XKPConst.DataZerowa;

        public CtrlKPZATR_UP_ANEKS(CtrlKPZATR ctrlkontekstowa) : base(ctrlkontekstowa)
        {
        }

        /// <summary>Kontroler aneksów umowy wybranej w kontrolerze umów o pracę.</summary>
        public CtrlKPZATR_UP_ANEKS(CtrlKPZATR_UP ctrlUP) : base(ctrlUP.CtrlKontekstowa)
        {
            UstawUmowe(ctrlUP);
        }

        /// <summary>Osoba i umowa z kontrolera umów (obowiązują w oknach aneksów).</summary>
        private void UstawUmowe(ICtrlOknoWybranaUmowaXKOP ctrl)
        {
            // Ignores null and self. If ctrlUmowy pointed to this controller, the override below
            // would recurse without end.
            if (ctrl == null || ctrl == this) return;
            ctrlUmowy = ctrl;
            // Keeps the current person reference when the contract controller has none. The
            // contract reference is always taken over, even when it is null.
            referencjaXKOP = ctrl.ReferencjaXKOP ?? referencjaXKOP;
            referencjaKPKUPiC = ctrl.ReferencjaKPKUPiC;
        }

        #region Właściwości
        public KPZATRUPANEKSDataSet ZATRANEKSDataSet { get { return zatraneksDataSet; } }
        /// <summary>Zapis historii zatrudnienia edytowany w oknie zmiany warunków zatrudnienia.</summary>
        public KPKHP WybranyZapisKPKHP { get { return wybranyZapisKPKHP; } }
        /// <summary>Data zmiany warunków wynagrodzenia edytowanej w oknie wynagrodzenia.</summary>
        public DateTime DataZmianyWarWynagr { get { return dataZmianyWarWynagr; } }
        #endregion

        #region Człony kontrolera umowy
        /// <summary>
        /// With no contract controller there is nothing to reload, and the call reports success.
        /// </summary>
        public override bool WczytanieDanychWybranejOsobyDataSet() { return ctrlUmowy == null || ctrlUmowy.WczytanieDanychWybranejOsobyDataSet(); }
        public override bool ZapamietanieDanychDataSet() { return ZapamietanieKPKHPDataSet(); }
        /// <summary>
        /// The cast selects the nullable overload. Passing null means no old entry is deleted
        /// before saving.
        /// </summary>
        public override bool ZapisanieDanychDoBazy() { return ZapisanieKPKHPDoBazy((DateTime?)null); }
        public override void AktualizujDaneKPKUPiC(KPKUPiC kpkupic)
        {
            referencjaKPKUPiC = kpkupic;
            WczytanieDanychDoUmowyDataSet();
        }
        #endregion

        #region Wywołania okien
        /// <summary>Okno aneksów umowy wybranej w kontrolerze umów.</summary>
        public void Wywolanie_Okna(Form oknowywolujace, CtrlKPZATR_UP ctrlUP)
        {
            UstawUmowe(ctrlUP);
            // The pay-component dictionary must be loaded before the contract data, because
            // OpisSkladnika looks up component descriptions in it while the contract rows are
            // read.
            WczytanieDanychSlownikiDataSet();
            WczytanieDanychDoUmowyDataSet();
            new KPZATR_UP_ANEKS().OtworzOknoDoEdycji(oknowywolujace, this);
        }

        public void Wywolanie_KPZATR_ANEKS_DATA_Dopisywanie(Form oknowywolujace)
        {
            KPKUPiC u = ReferencjaKPKUPiC;
            // The new entry starts from the conditions in force today (or the contract start).
            DateTime data = DateTime.Now.Date < u.dataUmowyOd ? u.dataUmowyOd : DateTime.Now.Date;
            // The start date is today, or the contract start if that is later. For example, a
            // contract beginning next month gets its first annex dated on that start day. The
            // conditions in force on that day are copied; without them an empty entry is created.
            KPKHP poprz = WczytaniePoprzWarZatrudnienia(data, TypZmianyHistoriaPracy.MaskaAPU);
            wybranyZapisKPKHP = poprz ?? new KPKHP(u.nrEwid, u.typUmowy, u.nrUmowy, data);
            wybranyZapisKPKHP.dataZmiany = data;
            wybranyZapisKPKHP.typZmiany = TypZmianyHistoriaPracy.Aneks.Symbol[0];
            new KPZATR_ANEKS_DATA().OtworzOknoDopisywanie(oknowywolujace, this);
        }

        public void Wywolanie_KPZATR_ANEKS_DATA_Modyfikacja(Form oknowywolujace, ICtrlOknoWybranaUmowaXKOP ctrl, KPKHP kpkhp)
        {
            UstawUmowe(ctrl);
            // Reloads only when the contract table is empty, so data already loaded in the annex
            // window is not thrown away.
            if (zatraneksDataSet.KPKUPiC.Count == 0) WczytanieDanychDoUmowyDataSet();
            wybranyZapisKPKHP = kpkhp;
            new KPZATR_ANEKS_DATA().OtworzOknoModyfikacja(oknowywolujace, this);
        }

        public void Wywolanie_KPZATR_ANEKS_DATA_Przegladanie(Form oknowywolujace, KPKHP kpkhp)
        {
            wybranyZapisKPKHP = kpkhp;
            new KPZATR_ANEKS_DATA().OtworzOknoPrzegladanie(oknowywolujace, this);
        }

        /// <summary>Usuwa zapis historii zatrudnienia; zapisu nowej umowy (pierwszego) nie usuwa.</summary>
        public bool Wywolanie_KPZATR_ANEKS_USUN(Form oknowywolujace, KPKHP kpkhp)
        {
            // Refuses null and the entry whose change type is the contract itself, so the first
            // history entry always remains. False tells the caller nothing was deleted.
            if (kpkhp == null || kpkhp.typZmiany == TypZmianyHistoriaPracy.Umowa.Symbol[0]) return false;
            kpkhp.Usun();
            WczytanieDanychDoUmowyDataSet();
            return true;
        }

        public void Wywolanie_KPZATR_ANGAZ_DATA_Dopisywanie(Form oknowywolujace, DateTime datazmiany)
        {
            dataZmianyWarWynagr = datazmiany.Date;
            new KPZATR_ANGAZ_DATA().OtworzOknoDopisywanie(oknowywolujace, this);
        }

        public void Wywolanie_KPZATR_ANGAZ_DATA_Modyfikacja(Form oknowywolujace, ICtrlOknoWybranaUmowaXKOP ctrl, DateTime datazmiany)
        {
            UstawUmowe(ctrl);
            dataZmianyWarWynagr = datazmiany.Date;
            new KPZATR_ANGAZ_DATA().OtworzOknoModyfikacja(oknowywolujace, this);
        }

        public void Wywolanie_KPZATR_ANGAZ_DATA_Przegladanie(Form oknowywolujace, DateTime datazmiany)
        {
            dataZmianyWarWynagr = datazmiany.Date;
            new KPZATR_ANGAZ_DATA().OtworzOknoPrzegladanie(oknowywolujace, this);
        }

        /// <summary>Usuwa wszystkie składniki wynagrodzenia umowy zmienione w danym dniu.</summary>
        public void Wywolanie_KPZATR_ANGAZ_USUN(Form oknowywolujace, DateTime datazmiany)
        {
            KPKUPiC u = ReferencjaKPKUPiC;
            // Answering No leaves the database unchanged. Otherwise every component with that
            // change date is deleted and the history is reread.
            if (Standardy.OknaDialogowe.TakNie("Usuwanie warunków wynagrodzenia z dnia " + datazmiany.ToShortDateString()) == DialogResult.No) return;
            UsunKPKUPlace(u, datazmiany.Date);
            WczytanieDanychDoUmowyDataSet();
        }
        #endregion

        #region Dane
        /// <summary>Słownik składników płac (opisy i waluty składników w oknach wynagrodzenia).</summary>
        public void WczytanieDanychSlownikiDataSet()
        {
            zatraneksDataSet.XSlSkPl.Clear();
            // Clearing first stops a repeated call from adding rows that duplicate the dictionary
            // key.
            Wczytaj(zatraneksDataSet.XSlSkPl, "select * from XSlSkPl");
        }

        /// <summary>Umowa z kontrolera umów wraz z historią zatrudnienia i wynagrodzenia pobrana z bazy.</summary>
        public override bool WczytanieDanychDoUmowyDataSet()
        {
            KPKUPiC u = ReferencjaKPKUPiC;
            zatraneksDataSet.KPKUPlace.Clear();
            zatraneksDataSet.KPKHP.Clear();
            zatraneksDataSet.KPKUPiC.Clear();
            // Without a contract the three tables stay empty and the method returns false.
            if (u == null) return false;
            // Parameters come in triples of value, DbType and size. A null contract number is sent
            // as an empty string, and the size is never below 1. For example, "A12" gives size 3
            // and an empty number gives size 1.
            object[] klucz = { u.nrEwid, DbType.Int32, 4, u.typUmowy.ToString(), DbType.StringFixedLength, 1, u.nrUmowy ?? "", DbType.AnsiString, Math.Max(1, (u.nrUmowy ?? "").Length) };
            const string gdzie = " where NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2";
            Wczytaj(zatraneksDataSet.KPKUPiC, "select * from KPKUPiC" + gdzie, klucz);
            Wczytaj(zatraneksDataSet.KPKHP, "select * from KPKHP" + gdzie, klucz);
            Wczytaj(zatraneksDataSet.KPKUPlace, "select * from KPKUPlace" + gdzie, klucz);
            foreach (KPZATRUPANEKSDataSet.KPKUPlaceRow r in zatraneksDataSet.KPKUPlace)
                r._SymbolOpis = OpisSkladnika(r.KodSkladn);
            // Rows added by Wczytaj are in the Added state. Accepting makes them Unchanged, so
            // later Delete calls really remove them instead of just dropping new rows.
            zatraneksDataSet.AcceptChanges();
            return true;
        }

        /// <summary>Ostatni do daty zapis historii zatrudnienia umowy o typie z maski (kopia, do edycji).</summary>
        public KPKHP WczytaniePoprzWarZatrudnienia(DateTime data, string maska)
        {
            KPKUPiC u = ReferencjaKPKUPiC;
            // The search uses the in-memory history loaded by WczytanieDanychDoUmowyDataSet, not
            // the database. The result is a detached copy that the caller may edit.
            KPZATRUPANEKSDataSet.KPKHPRow r = zatraneksDataSet.KPKHP.FindNrEwidTypUmowyNrUmowyTypZmianyMAXDataZmiany(u.nrEwid, u.typUmowy.ToString(), u.nrUmowy, maska, data.Date);
            return r == null ? null : KPKHP.DataRow2KPKHP(r);
        }

        /// <summary>Przepisuje do zapisu kpkhp warunki zatrudnienia obowiązujące w dniu data (jego data i typ zmiany zostają).</summary>
        public void WczytaniePoprzWarZatrudnienia(DateTime data, KPKHP kpkhp, string maska)
        {
            KPKHP poprz = WczytaniePoprzWarZatrudnienia(data, maska);
            if (poprz == null || kpkhp == null) return;
            DateTime dataZmiany = kpkhp.dataZmiany; char typZmiany = kpkhp.typZmiany;
            foreach (System.Reflection.FieldInfo p in typeof(KPKHP).GetFields())
                if (!p.IsStatic) p.SetValue(kpkhp, p.GetValue(poprz));
            // The date is set to data's day. The change type kpkhp had before the copy is kept,
            // and it is taken from the earlier entry only when it was unset ('\0').
            kpkhp.dataZmiany = data.Date; kpkhp.typZmiany = typZmiany == '\0' ? poprz.typZmiany : typZmiany;
        }

        /// <summary>Do tabeli roboczej składniki wynagrodzenia obowiązujące w dniu data (przy dopisywaniu - z ostatniej wcześniejszej zmiany).</summary>
        public void WczytaniePoprzWarWynagrROBKPKUPlace(DateTime data, bool edycja)
        {
            KPKUPiC u = ReferencjaKPKUPiC;
            zatraneksDataSet.ROBKPKUPlace.Clear();
            // Finds the latest pay-change date on or before data. All components sharing that date
            // are copied next, because one change consists of several component rows.
            KPZATRUPANEKSDataSet.KPKUPlaceRow ostatni = zatraneksDataSet.KPKUPlace.FindNrEwidTypUmowyNrUmowyMAXDataZmiany(u.nrEwid, u.typUmowy.ToString(), u.nrUmowy, data.Date);
            if (ostatni == null) return;
            foreach (KPZATRUPANEKSDataSet.KPKUPlaceRow r in zatraneksDataSet.KPKUPlace)
                if (r.RowState != DataRowState.Deleted && r.NrEwid == u.nrEwid && r.TypUmowy == u.typUmowy.ToString() && r.NrUmowy == u.nrUmowy && r.DataZmiany == ostatni.DataZmiany)
                    zatraneksDataSet.ROBKPKUPlace.ImportRow(r);
            // Imported rows become Unchanged, so rows the user deletes in the window are marked
            // Deleted and skipped when saving.
            zatraneksDataSet.ROBKPKUPlace.AcceptChanges();
        }

        /// <summary>Data zmiany wszystkich składników tabeli roboczej.</summary>
        public void UstawDataZmianyROBKPKUPlace(DateTime data)
        {
            foreach (KPZATRUPANEKSDataSet.ROBKPKUPlaceRow r in zatraneksDataSet.ROBKPKUPlace)
                if (r.RowState != DataRowState.Deleted) r.DataZmiany = data.Date;
        }

        /// <summary>
        /// Zapisuje składniki tabeli roboczej jako warunki wynagrodzenia z dnia data (zastępują zapisane w tym dniu).
        /// Gdy w tym dniu nie było zmiany w historii zatrudnienia, dopisuje zmianę płacową "P"; wtedy odswiezEkran.
        /// </summary>
        public bool ZapisanieKPKUPlaceDoBazy(DateTime data, out bool odswiezEkran)
        {
            KPKUPiC u = ReferencjaKPKUPiC;
            odswiezEkran = false;
            // All steps run in one transaction: delete the day's components, insert the working
            // rows, and possibly add a history entry. Any exception rolls everything back and is
            // rethrown, and the connection is closed in every case.
            baza.OtworzPolaczenie();
            baza.OtworzTransakcje();
            try
            {
                UsunKPKUPlace(u, data.Date);
                foreach (KPZATRUPANEKSDataSet.ROBKPKUPlaceRow r in zatraneksDataSet.ROBKPKUPlace)
                {
                    // Rows deleted in the working table are not written. Because the day's
                    // components were deleted first, they disappear from the database.
                    if (r.RowState == DataRowState.Deleted) continue;
                    KPKUPlace s = KPKUPlace.DataRow2KPKUPlace(r);
                    s.dataZmiany = data.Date;
                    s.oper = CtrlKontekstowa.UprawnieniaOperatora.Login;
                    s.dataCzas = DateTime.Now;
                    s.Dopisz();
                }
                // Every pay-change date must also exist in employment history. If day D has no
                // entry, the last entry before D (or a new one) is copied to D with change type
                // Place, and the screen is flagged for refresh.
                if (!KPKHP.CzyIstnieje(u.nrEwid, u.typUmowy, u.nrUmowy, data.Date))
                {
                    KPKHP poprz = KPKHP.DajObiektOstatniPrzedData(u.nrEwid, u.typUmowy, u.nrUmowy, data.Date);
                    KPKHP p = poprz ?? new KPKHP(u.nrEwid, u.typUmowy, u.nrUmowy, data.Date);
                    p.dataZmiany = data.Date;
                    p.typZmiany = TypZmianyHistoriaPracy.Place.Symbol[0];
                    p.oper = CtrlKontekstowa.UprawnieniaOperatora.Login;
                    p.dataCzas = DateTime.Now;
                    p.Dopisz();
                    odswiezEkran = true;
                }
                baza.ZamknijTransakcje(true);
            }
            catch
            {
                baza.ZamknijTransakcje(false);
                throw;
            }
            finally
            {
                baza.ZamknijPolaczenie();
            }
            return true;
        }

        /// <summary>Przenosi składniki tabeli roboczej do historii wynagrodzenia w zbiorze (po zapisie do bazy).</summary>
        public void ZapamietanieKPKUPlaceDataSet(DateTime data, bool trybdopisywania)
        {
            KPKUPiC u = ReferencjaKPKUPiC;
            // DataTable.Select needs a date literal between # signs in month/day/year order. Type
            // and number are then checked in code before the day's rows are deleted.
            foreach (KPZATRUPANEKSDataSet.KPKUPlaceRow r in zatraneksDataSet.KPKUPlace.Select("NrEwid=" + u.nrEwid + " AND DataZmiany=#" + data.Date.ToString("MM/dd/yyyy") + "#"))
                if (r.TypUmowy == u.typUmowy.ToString() && r.NrUmowy == u.nrUmowy) r.Delete();
            foreach (KPZATRUPANEKSDataSet.ROBKPKUPlaceRow r in zatraneksDataSet.ROBKPKUPlace)
            {
                if (r.RowState == DataRowState.Deleted) continue;
                DataRow n = zatraneksDataSet.KPKUPlace.NewRow();
                // Copies column by column by name, so every KPKUPlace column must also exist in
                // the working table.
                foreach (DataColumn k in zatraneksDataSet.KPKUPlace.Columns) n[k.ColumnName] = r[k.ColumnName];
                n["DataZmiany"] = data.Date;
                zatraneksDataSet.KPKUPlace.Rows.Add(n);
            }
            // Accepting turns the deletions into real removals and the new rows into Unchanged.
            zatraneksDataSet.AcceptChanges();
        }

        /// <summary>Zapis historii zatrudnienia wybrany w oknie - do zbioru.</summary>
        public bool ZapamietanieKPKHPDataSet()
        {
            return ZapamietanieKPKHPDataSet(wybranyZapisKPKHP, wybranyZapisKPKHP.dataZmiany);
        }

        /// <summary>Zapis historii zatrudnienia do zbioru (zastępuje wiersz z tą datą zmiany); zostaje zapisem wybranym.</summary>
        public bool ZapamietanieKPKHPDataSet(KPKHP kpkhp, DateTime dataZmiany)
        {
            if (kpkhp == null) throw new KP.Exceptions.Exception_NieokreslonyObiektKPKHP();
            if (ReferencjaKPKUPiC == null) throw new KP.Exceptions.Exception_NieokreslonyObiektUmowy();
            kpkhp.dataZmiany = dataZmiany.Date;
            // Looks up by the full key including the change date, so saving an entry replaces the
            // in-memory row for that day instead of duplicating it.
            KPZATRUPANEKSDataSet.KPKHPRow r = zatraneksDataSet.KPKHP.FindByNrEwidTypUmowyNrUmowyDataZmiany(kpkhp.nrEwid, kpkhp.typUmowy.ToString(), kpkhp.nrUmowy, kpkhp.dataZmiany);
            bool nowy = r == null;
            if (nowy) r = zatraneksDataSet.KPKHP.NewKPKHPRow();
            foreach (System.Reflection.FieldInfo p in typeof(KPKHP).GetFields())
            {
                if (p.IsStatic) continue;
                // Maps a field name to its column by capitalising the first letter, for example
                // nrEwid to NrEwid. Fields with no matching column are skipped.
                string kolumna = char.ToUpper(p.Name[0]) + p.Name.Substring(1);
                if (!zatraneksDataSet.KPKHP.Columns.Contains(kolumna)) continue;
                object w = p.GetValue(kpkhp);
                if (w is char) w = w.ToString();
                // Dates at or below the minimum are stored as DBNull rather than as the minimum
                // value.
                if (w is DateTime && (DateTime)w <= XKPConst.DataMinimalna) w = null; // as KPKHP.Dopisz writes it: no date
                r[kolumna] = w ?? DBNull.Value;
            }
            if (nowy) zatraneksDataSet.KPKHP.AddKPKHPRow(r);
            zatraneksDataSet.KPKHP.AcceptChanges();
            // The saved object becomes the selected entry that ZapisanieKPKHPDoBazy() writes next.
            wybranyZapisKPKHP = kpkhp;
            return true;
        }

        /// <summary>
        /// Zapis historii zatrudnienia wybrany w oknie - do bazy. datawaznosci: data zmiany zapisu poprawianego
        /// (null - nowy zapis); przy zmianie daty stary zapis jest usuwany.
        /// </summary>
        public bool ZapisanieKPKHPDoBazy(DateTime? datawaznosci)
        {
            KPKHP k = wybranyZapisKPKHP;
            if (k == null) throw new KP.Exceptions.Exception_NieokreslonyObiektKPKHP();
            k.oper = CtrlKontekstowa.UprawnieniaOperatora.Login;
            k.dataCzas = DateTime.Now;
            // When editing moves an entry from day D1 to day D2, the entry at D1 is deleted first.
            // The object is then updated at D2 if an entry exists there, or inserted otherwise.
            if (datawaznosci.HasValue && datawaznosci.Value.Date != k.dataZmiany.Date)
            {
                KPKHP stary = KPKHP.DajObiekt(k.nrEwid, k.typUmowy, k.nrUmowy, datawaznosci.Value.Date);
                if (stary != null) stary.Usun();
            }
            if (KPKHP.CzyIstnieje(k.nrEwid, k.typUmowy, k.nrUmowy, k.dataZmiany)) k.Modyfikuj();
            else k.Dopisz();
            return true;
        }

        /// <summary>Zapis historii zatrudnienia do bazy w dniu dataZmiany (wybranym przez okno wynagrodzenia).</summary>
        public bool ZapisanieKPKHPDoBazy(DateTime dataZmiany)
        {
            // Wraps the date as a nullable value. If it differs from the selected entry's date,
            // the entry at that date is removed before saving.
            return ZapisanieKPKHPDoBazy((DateTime?)dataZmiany);
        }
        #endregion

        #region Pomocnicze
        private void UsunKPKUPlace(KPKUPiC u, DateTime data)
        {
            // Deletes every pay component of the contract with the given change date. The contract
            // number is sent with the same empty-string and minimum-size rule as the load key.
            baza.PolBezW("delete from KPKUPlace where NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2 AND DataZmiany=@3",
                u.nrEwid, DbType.Int32, 4, u.typUmowy.ToString(), DbType.StringFixedLength, 1, u.nrUmowy ?? "", DbType.AnsiString, Math.Max(1, (u.nrUmowy ?? "").Length), data, DbType.DateTime, 8);
        }

        private string OpisSkladnika(string kodSkladn)
        {
            KPZATRUPANEKSDataSet.XSlSkPlRow s = zatraneksDataSet.XSlSkPl.FindByKodSkl(kodSkladn);
            // Returns an empty string for a code missing from the dictionary or one with no short
            // name.
            return s == null || s.IsNazwaSkrNull() ? "" : s.NazwaSkr;
        }

        private static void Wczytaj(DataTable tabela, string sql, params object[] parametry)
        {
            // Copies only the columns present in both tables. Other typed columns keep their
            // defaults, and the new rows are left in the Added state.
            foreach (DataRow z in baza.PolDajDT_DA(sql, parametry).Rows)
            {
                DataRow r = tabela.NewRow();
                foreach (DataColumn k in z.Table.Columns)
                    if (tabela.Columns.Contains(k.ColumnName)) r[k.ColumnName] = z[k];
                tabela.Rows.Add(r);
            }
        }
        #endregion
    }
}
