// Wymiana plików XML "GRUPA_PPK" z instytucją PPK (brakowała w części; obok wymiany CSV
// PekaoEPPK_CSV/iPKOiPPK_CSV): import identyfikatorów i rachunków PPK uczestników (sekcja NUMER_PPK,
// woła go FrmUczestnicyPPK), eksport zdarzeń niezgłoszonych (deklaracje i zmiany kontaktu - pliki
// PlikPPKDaneDeklaracji i PlikPPKDaneKontaktu, po zapisie zdarzenia są zgłoszone z kolejnym numerem
// eksportu) i eksport korekt wpłat za miesiąc (PlikPPKKorekty).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Infra.Bezpieczenstwo;
using Infra.Konwersje;
using Infra.Standardy;
using Infra.Typy;

namespace Infra.KP.PPK.PlikiWymiany.GrupaPPK_XML
{
    public class PlikWymiany
    {
        private readonly Uprawnienia upr;
        private readonly CntrlPPK cntrl;

        public PlikWymiany(Uprawnienia upr, CntrlPPK cntrl)
        {
            this.upr = upr;
            this.cntrl = cntrl;
        }

        /// <summary>
        /// Czyta plik XML i dla każdego uczestnika z sekcją NUMER_PPK (ID_KADRY - numer ewidencyjny) wpisuje identyfikator
        /// i rachunek PPK do jego wpisów REJESTRACJA instytucji idPPK. Uczestnik bez takiego wpisu lub z błędnym numerem
        /// trafia do niewczytanych z uwagą.
        /// </summary>
        public WynikiImportuPlikow ImportujIDIRachunkiPPK(string idPPK, string sciezkaPliku, IRaportPostepu reporter)
        {
            ppk plik;
            using (var strumien = File.OpenRead(sciezkaPliku))
                plik = (ppk)new XmlSerializer(typeof(ppk)).Deserialize(strumien);
            uczestnik[] uczestnicy = plik.DANE_UCZESTNIKA ?? new uczestnik[0];
            List<int> wczytane = new List<int>(), niewczytane = new List<int>();
            List<string> uwagi = new List<string>();
            reporter.RaportPoczatekPracyEx(uczestnicy.Length);
            for (int i = 0; i < uczestnicy.Length; i++)
            {
                uczestnik u = uczestnicy[i];
                sekcjaNumeruPPK numer = u.Item as sekcjaNumeruPPK;
                int nrEwid;
                if (!int.TryParse(u.ID_KADRY, out nrEwid))
                    uwagi.Add(string.Format("Niepoprawny identyfikator kadrowy: {0} (uczestnik {1})", u.ID_KADRY, i + 1));
                else if (numer == null)
                {
                    uwagi.Add(string.Format("Brak sekcji NUMER_PPK dla numeru ewid. {0} (uczestnik {1})", nrEwid, i + 1));
                    niewczytane.Add(nrEwid);
                }
                else
                {
                    DSPPK ds = new DSPPK();
                    KPKOP_PPK.DajWszystkoDlaOsobyZdarzenia(idPPK, nrEwid, "REJESTRACJA", ds);
                    foreach (var wpis in ds.KPKOP_PPK)
                    {
                        var stary = KPKOP_PPK.DajObiekt(wpis.NrEwid, wpis.IdPPK, wpis.DataPrzystapieniaZmiany, wpis.Zdarzenie);
                        var nowy = (KPKOP_PPK)stary.Clone();
                        nowy.idEPPK = (numer.ID_PPK ?? u.ID_PPK).LimitLength(20);
                        nowy.rachunekPPK = (numer.PZIF_RACH_PPK ?? u.PZIF_RACH_PPK).LimitLength(50);
                        cntrl.ModyfikujWpisPPK(stary, nowy);
                    }
                    if (ds.KPKOP_PPK.Count > 0)
                        wczytane.Add(nrEwid);
                    else
                    {
                        uwagi.Add(string.Format("Brak wpisu \"REJESTRACJA\" dla numeru ewid. {0} (uczestnik {1})", nrEwid, i + 1));
                        niewczytane.Add(nrEwid);
                    }
                }
                reporter.RaportPostepEx(1);
            }
            reporter.RaportKoniecPracyEx();
            return new WynikiImportuPlikow
            {
                CzyZakonczonoBezBledu = true,
                NrEwidWczytaneOsoby = wczytane.ToArray(),
                NrEwidNiewczytaneOsoby = niewczytane.ToArray(),
                BledyIUwagi = uwagi.ToArray(),
            };
        }

        /// <summary>Niezgłoszone zdarzenia instytucji (do eksportu) w tabeli KPKOP_PPK zbioru.</summary>
        public DSPPK DajZdarzeniaNiezgloszone(string idPPK, DSPPK ds)
        {
            KPKOP_PPK.DajWszystkoDlaIdPPK(idPPK, ds);
            foreach (var w in ds.KPKOP_PPK.Where(r => r.Zgloszono).ToArray())
                ds.KPKOP_PPK.RemoveKPKOP_PPKRow(w);
            ds.KPKOP_PPK.AcceptChanges();
            return ds;
        }

        /// <summary>
        /// Zapisuje w folderze pliki deklaracji i zmian kontaktu z niezgłoszonych zdarzeń instytucji i oznacza wszystkie
        /// te zdarzenia jako zgłoszone z kolejnym numerem eksportu i czasem eksportu.
        /// </summary>
        public WynikiKonstrukcjiPlikow UtworzPlikiZdarzen(string sciezkaFolderu, string idPPK)
        {
            List<string> uwagi = new List<string>();
            List<string> pliki = new List<string>();
            DSPPK ds = DajZdarzeniaNiezgloszone(idPPK, new DSPPK());
            foreach (PlikPPKBazowy tworca in new PlikPPKBazowy[] { new PlikPPKDaneDeklaracji(sciezkaFolderu, uwagi), new PlikPPKDaneKontaktu(sciezkaFolderu, uwagi) })
            {
                string plik = Zapisz(sciezkaFolderu, idPPK, tworca, ds, uwagi);
                if (plik != null)
                    pliki.Add(plik);
            }
            DSPPK wszystkie = new DSPPK();
            KPKOP_PPK.DajWszystkoDlaIdPPK(idPPK, wszystkie);
            int nrEksportu = wszystkie.KPKOP_PPK.Where(r => !r.IsNrEksportuNull()).Select(r => r.NrEksportu).DefaultIfEmpty(0).Max() + 1;
            DateTime czas = DateTime.Now;
            if (pliki.Count > 0)
                foreach (var w in ds.KPKOP_PPK)
                {
                    var stary = KPKOP_PPK.DajObiekt(w.NrEwid, w.IdPPK, w.DataPrzystapieniaZmiany, w.Zdarzenie);
                    var nowy = (KPKOP_PPK)stary.Clone();
                    nowy.zgloszono = true;
                    nowy.nrEksportu = nrEksportu;
                    nowy.dataEksportu = czas;
                    cntrl.ModyfikujWpisPPK(stary, nowy);
                }
            return new WynikiKonstrukcjiPlikow
            {
                RodzajPlikow = RodzajPlikuEnum.Zdarzenia, NazwaPlikow = pliki.ToArray(), CzyUtworzono = pliki.Count > 0,
                NrEksportu = nrEksportu, DataEksportu = czas, FormatPliku = "XML", BledyIUwagiKonstrukcji = uwagi.ToArray(),
            };
        }

        /// <summary>Zapisuje w folderze plik XML korekt wpłat instytucji za miesiąc i rejestr list płac (W - oba rejestry).</summary>
        public WynikiKonstrukcjiPlikow UtworzPlikKorekt(string sciezkaFolderu, string idPPK, char rejestrLP, RokMiesiac rokMiesiac)
        {
            List<string> uwagi = new List<string>();
            DSPPK ds = new DSPPK();
            cntrl.DajSkladkiIKorektyDoEksportuDoPlikuScaloneDlaW(idPPK, rokMiesiac, rejestrLP, ds);
            string plik = Zapisz(sciezkaFolderu, idPPK, new PlikPPKKorekty(sciezkaFolderu, rejestrLP, uwagi), ds, uwagi);
            return new WynikiKonstrukcjiPlikow
            {
                RodzajPlikow = RodzajPlikuEnum.Skladki, NazwaPlikow = plik == null ? new string[0] : new[] { plik }, CzyUtworzono = plik != null,
                DataEksportu = DateTime.Now, FormatPliku = "XML", BledyIUwagiKonstrukcji = uwagi.ToArray(),
            };
        }

        /// <summary>Tworzy dokument, dopisuje uwagi walidacji ze schematem i zapisuje go; bez uczestników - null.</summary>
        private static string Zapisz(string sciezkaFolderu, string idPPK, PlikPPKBazowy tworca, DSPPK ds, List<string> uwagi)
        {
            XmlDocument dok = tworca.TworzPlik(idPPK, ds);
            if (dok == null)
                return null;
            uwagi.AddRange(tworca.WalidujZeSchematem(dok));
            string plik = Path.Combine(sciezkaFolderu, tworca.DajNazwePliku());
            dok.Save(plik);
            return plik;
        }
    }
}
