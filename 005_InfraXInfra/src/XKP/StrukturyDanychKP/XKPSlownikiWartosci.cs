/*
 * Defines fixed code-and-label value sets and a few helpers built on them. Each value type derives
 * from SymbolOpis, pairing a short Symbol with a Polish Opis, and hides its constructor so only
 * the listed values exist. Some types hold shared static readonly instances, which can be compared
 * by reference; others build a new object on every property read, so those must be compared by
 * Symbol. Companion ArrayList subclasses hold a fixed, ordered choice of values, and most can turn
 * that choice into a chained iif expression that maps a column's code to its label.
 * OkresyObrachKPCollection loads accounting periods and indexes them by start and end date.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Infra.XInfra.XKP.Pomocnicze;

namespace Infra.XInfra.XKP.StrukturyDanychKP
{
    /// <summary>
    /// Months as shared instances: twelve numbered 1 to 12, plus WszystkieMiesiace. The private
    /// constructor means these thirteen objects are the only ones, so reference comparison works.
    /// </summary>
    public class MiesiacePL : SymbolOpis
    {
        /// <summary>
        /// Index 0 with an empty symbol. It is left out of both MiesiacePLList and
        /// MiesiacePLSlownik.
        /// </summary>
        public static readonly MiesiacePL WszystkieMiesiace = new MiesiacePL(0, "", "wszystkie miesiące");
        public static readonly MiesiacePL Styczen = new MiesiacePL(1, "STY", "styczeń");
        public static readonly MiesiacePL Luty = new MiesiacePL(2, "LUTY", "luty");
        public static readonly MiesiacePL Marzec = new MiesiacePL(3, "MAR", "marzec");
        public static readonly MiesiacePL Kwiecien = new MiesiacePL(4, "KWIE", "kwiecień");
        public static readonly MiesiacePL Maj = new MiesiacePL(5, "MAJ", "maj");
        public static readonly MiesiacePL Czerwiec = new MiesiacePL(6, "CZER", "czerwiec");
        public static readonly MiesiacePL Lipiec = new MiesiacePL(7, "LIP", "lipiec");
        public static readonly MiesiacePL Sierpien = new MiesiacePL(8, "SIER", "sierpień");
        public static readonly MiesiacePL Wrzesien = new MiesiacePL(9, "WRZE", "wrzesień");
        public static readonly MiesiacePL Pazdziernik = new MiesiacePL(10, "PAZ", "październik");
        public static readonly MiesiacePL Listopad = new MiesiacePL(11, "LIST", "listopad");
        public static readonly MiesiacePL Grudzien = new MiesiacePL(12, "GRU", "grudzień");

        /// <summary>
        /// Month number, 1 to 12, or 0 for WszystkieMiesiace; it is fixed when the shared instance
        /// is built.
        /// </summary>
        public int SymbolIndex { get { return symbolindex; } }
        private readonly int symbolindex = 0;

        private MiesiacePL(int symbolindex, string symbol, string opis) : base(symbol, opis)
        {
            this.symbolindex = symbolindex;
        }

    }

    /// <summary>
    /// The twelve months in calendar order, without WszystkieMiesiace, so position i holds month
    /// i+1; for example, position 0 is Styczen and position 11 is Grudzien.
    /// </summary>
    public class MiesiacePLList : ArrayList
    {

        public MiesiacePLList() : base()
        {
            this.Add(MiesiacePL.Styczen);
            this.Add(MiesiacePL.Luty);
            this.Add(MiesiacePL.Marzec);
            this.Add(MiesiacePL.Kwiecien);
            this.Add(MiesiacePL.Maj);
            this.Add(MiesiacePL.Czerwiec);
            this.Add(MiesiacePL.Lipiec);
            this.Add(MiesiacePL.Sierpien);
            this.Add(MiesiacePL.Wrzesien);
            this.Add(MiesiacePL.Pazdziernik);
            this.Add(MiesiacePL.Listopad);
            this.Add(MiesiacePL.Grudzien);
        }


    }

    /// <summary>
    /// Maps month number to label, sorted by key. The keys are written as literals and match each
    /// month's SymbolIndex; WszystkieMiesiace has no entry.
    /// </summary>
    public class MiesiacePLSlownik : SortedDictionary<int,string>
    {

        public MiesiacePLSlownik() : base()
        {
            this.Add(1, MiesiacePL.Styczen.Opis);
            this.Add(2, MiesiacePL.Luty.Opis);
            this.Add(3, MiesiacePL.Marzec.Opis);
            this.Add(4, MiesiacePL.Kwiecien.Opis);
            this.Add(5, MiesiacePL.Maj.Opis);
            this.Add(6, MiesiacePL.Czerwiec.Opis);
            this.Add(7, MiesiacePL.Lipiec.Opis);
            this.Add(8, MiesiacePL.Sierpien.Opis);
            this.Add(9, MiesiacePL.Wrzesien.Opis);
            this.Add(10, MiesiacePL.Pazdziernik.Opis);
            this.Add(11, MiesiacePL.Listopad.Opis);
            this.Add(12, MiesiacePL.Grudzien.Opis);
        }
    }

    /// <summary>
    /// Period units as two shared instances, "M" and "T".
    /// </summary>
    public class JednostkaOkresu : SymbolOpis
    {
        private JednostkaOkresu(string symbol, string opis) : base(symbol, opis) { }

        public static readonly JednostkaOkresu Miesiac = new JednostkaOkresu("M", "miesiąc");
        public static readonly JednostkaOkresu Tydzien = new JednostkaOkresu("T", "tydzień");
    }

    public class JednostkaOkresuList : ArrayList
    {
        public JednostkaOkresuList() : base()
        {
            this.Add(JednostkaOkresu.Miesiac);
            this.Add(JednostkaOkresu.Tydzien);
        }

        /// <summary>
        /// Builds one iif term per unit and joins the terms with '+', in DataColumn expression
        /// syntax, against the fixed column JednostkaOkresu. With both units the result is "iif (
        /// JednostkaOkresu='M','miesiąc','')+iif ( JednostkaOkresu='T','tydzień','')". Each term
        /// gives its label only when the column holds its symbol, and an empty string otherwise, so
        /// the sum is the matching label or empty. Symbol and Opis are placed between the quotes as
        /// they are.
        /// </summary>
        public string WyrazenieColumnExpression()
        {
            string iff = "";
            int licznik = 0;
            foreach (JednostkaOkresu su in this)
            {
                iff = iff + "iif ( JednostkaOkresu='" + su.Symbol.ToString() + "','" + su.Opis + "','')";
                // '+' goes only between terms. With Count 2, the check after the first term is 1 <
                // 2 and adds '+'; after the second it is 2 < 2 and adds nothing. An empty list
                // returns "".
                if ((licznik + 1) < this.Count) iff += "+";
                licznik++;
            }
            return iff;
        }
    }

    /// <summary>
    /// Units for a length-of-service measure, as four shared instances; "%" and "M" are symbols
    /// here too.
    /// </summary>
    public class JednostkaWymiaruStazu : SymbolOpis
    {
        private JednostkaWymiaruStazu(string symbol, string opis) : base(symbol, opis) { }

        public static readonly JednostkaWymiaruStazu Procent = new JednostkaWymiaruStazu("%", "procent");
        public static readonly JednostkaWymiaruStazu Lata = new JednostkaWymiaruStazu("L", "lata");
        public static readonly JednostkaWymiaruStazu Miesiac = new JednostkaWymiaruStazu("M", "miesiące");
        public static readonly JednostkaWymiaruStazu Dzien = new JednostkaWymiaruStazu("D", "dni");

    }

    public class JednostkaWymiaruStazuList : ArrayList
    {
        public JednostkaWymiaruStazuList() : base()
        {
            this.Add(JednostkaWymiaruStazu.Procent);
            this.Add(JednostkaWymiaruStazu.Lata);
            this.Add(JednostkaWymiaruStazu.Miesiac);
            this.Add(JednostkaWymiaruStazu.Dzien);
        }

        /// <summary>
        /// Same construction as the other expression builders, except that the caller names the
        /// column. It is inserted without quotes, so nazwapola "Jedn" gives a first term of "iif (
        /// Jedn='%','procent','')".
        /// </summary>
        public string WyrazenieColumnExpression(string nazwapola)
        {
            string iff = "";
            int licznik = 0;
            foreach (JednostkaWymiaruStazu su in this)
            {
                iff = iff + "iif ( " + nazwapola + "='" + su.Symbol.ToString() + "','" + su.Opis + "','')";
                if ((licznik + 1) < this.Count) iff += "+";
                licznik++;
            }
            return iff;
        }

        
    }


    /// <summary>
    /// Holds a day number and a two-character month text, read and written together as "DD-MM"
    /// through Wartosc. The private constructor forces creation through NowyObiekt; the defaults
    /// are day 1 and an empty month.
    /// </summary>
    public class KodTerminu
    {
        private int skladowaDzien = 1;
        private string skladowaMiesiac = "";

        private KodTerminu() { }

        public int SkladowaDzien { get { return skladowaDzien; } set { skladowaDzien = value; } }
        public string SkladowaMiesiac { get { return skladowaMiesiac; } set { skladowaMiesiac = value; } }

        public string Wartosc
        {
            get
            {
                // The day is padded to two digits and the month text is appended as stored. Day 5
                // with month "03" gives "05-03"; the defaults give "01-".
                return skladowaDzien.ToString("00")+ "-" + SkladowaMiesiac;
            }
            set
            {
                // Takes the first two characters after left-padding to width 2. "05-03" gives
                // "05", which parses to 5; "7" becomes " 7", which also parses to 7. On a parse
                // failure or null input the empty catch keeps the previous day.
                try { skladowaDzien = Convert.ToInt32(value.PadLeft(2).Substring(0, 2)); }
                catch { }
                // Takes characters 3 and 4 after right-padding to width 5. "05-03" gives "03",
                // while "05" becomes "05   " and gives two spaces. Separately from the day, a
                // failure here keeps the previous month.
                try { skladowaMiesiac = value.PadRight(5).Substring(3, 2); }
                catch { }
            }
        }
        
        public override string ToString() {return Wartosc; }

        /// <summary>
        /// Parses through the Wartosc setter, so a bad part falls back to the default day 1 or
        /// month "". A null string leaves both defaults, and Wartosc then reads "01-".
        /// </summary>
        public static KodTerminu NowyObiekt(string kodterminutxt)
        {
            KodTerminu kodterminuobj = new KodTerminu();
            kodterminuobj.Wartosc = kodterminutxt;
            return kodterminuobj;
        }

        /// <summary>
        /// Stores both parts without checks. A month longer than two characters appears whole in
        /// Wartosc, but reparsing keeps only two: (5, "MAR") reads "05-MAR" and parses back to
        /// month "MA".
        /// </summary>
        public static KodTerminu NowyObiekt(int skladowadzien, string skladowamiesiac)
        {
            KodTerminu kodterminuobj = new KodTerminu();
            kodterminuobj.SkladowaDzien = skladowadzien;
            kodterminuobj.SkladowaMiesiac = skladowamiesiac;
            return kodterminuobj;
        }
    }

    /// <summary>
    /// Rounding methods. Every property read builds a new object, so two reads are never the same
    /// reference; compare them by Symbol.
    /// </summary>
    public class MetodaZaokraglenia : SymbolOpis
    {
        private MetodaZaokraglenia(string symbol, string opis) : base(symbol, opis) { }


        /// <summary>
        /// Its symbol is a one-character string holding the NUL character, not an empty string.
        /// </summary>
        public static MetodaZaokraglenia BezZaokraglen { get { return new MetodaZaokraglenia('\0'.ToString(), "bez zaokrągleń"); } }
        public static MetodaZaokraglenia Matematycznie { get { return new MetodaZaokraglenia("0", "matematycznie"); } }
        public static MetodaZaokraglenia ZawszeWGore { get { return new MetodaZaokraglenia("+", "zawsze w górę"); } }
        public static MetodaZaokraglenia ZawszeWDol { get { return new MetodaZaokraglenia("-", "zawsze w dół"); } }
    }

    /// <summary>
    /// Four methods in a fixed order, each a fresh object from the property getters.
    /// </summary>
    public class MetodaZaokragleniaList : ArrayList
    {
        public MetodaZaokragleniaList() : base()
        {
            this.Add(MetodaZaokraglenia.BezZaokraglen);
            this.Add(MetodaZaokraglenia.Matematycznie);
            this.Add(MetodaZaokraglenia.ZawszeWGore);
            this.Add(MetodaZaokraglenia.ZawszeWDol);
        }

        /// <summary>
        /// Expression over the column MetodaZaokraglenia. The first term carries the NUL symbol
        /// inside its quotes.
        /// </summary>
        public string WyrazenieColumnExpression()
        {
            string iff = "";
            int licznik = 0;
            foreach (MetodaZaokraglenia su in this)
            {
                iff = iff + "iif ( MetodaZaokraglenia='" + su.Symbol.ToString() + "','" + su.Opis + "','')";
                if ((licznik + 1) < this.Count) iff += "+";
                licznik++;
            }
            return iff;
        }
    }

    /// <summary>
    /// Read-only copy of one accounting period: its id and its start and end dates.
    /// </summary>
    public class OkresObrachKP
    {
        /// <summary>
        /// Returns the object itself.
        /// </summary>
        public OkresObrachKP OkresKP { get { return this; } }

        public int IdOkresO { get { return idOkresO; } }

        public DateTime DataOd { get { return dataOd; } }
        public string DataOdShortString
        {
            get
            {
                // A start date equal to XKPConst.DataZerowa shows as empty text; any other date is
                // formatted by XKPCustomFormat.ShortDate4Expression. DataDoShortString applies the
                // same rule to DataDo.
                if (dataOd == XKPConst.DataZerowa) return "";
                else
                    return XKPCustomFormat.ShortDate4Expression(dataOd);
            }
        }

        public DateTime DataDo { get { return dataDo; } }
        public string DataDoShortString
        {
            get
            {
                if (dataDo == XKPConst.DataZerowa) return "";
                else
                    return XKPCustomFormat.ShortDate4Expression(dataDo);
            }
        }

        private int idOkresO = 0;
        private DateTime dataOd;
        private DateTime dataDo;

        /// <summary>
        /// Leaves id 0 and both dates at default(DateTime), which is DateTime.MinValue; only
        /// PustyOkresObrach calls it.
        /// </summary>
        private OkresObrachKP()
        {
        }
        
        /// <summary>
        /// Copies three value-type fields, so later changes to xokres do not reach this object.
        /// This is what lets the collection constructor reuse one XOkresy for every row.
        /// </summary>
        public OkresObrachKP(XOkresy xokres)
        {
            this.idOkresO = xokres.okresO;
            this.dataOd = xokres.dataOd;
            this.dataDo = xokres.dataDo;
        }

        /// <summary>
        /// The empty period: a new object on each read, with id 0 and both dates DateTime.MinValue.
        /// </summary>
        public static OkresObrachKP PustyOkresObrach
        {
            get
            { return new OkresObrachKP();}
        }
    }

    /// <summary>
    /// Periods in an ArrayList, plus two SortedLists that map DataOd and DataDo to list positions.
    /// Each stored position must equal the element's real position, and no two periods may share a
    /// start date or an end date, because Add rejects both cases.
    /// </summary>
    public class OkresyObrachKPCollection : ArrayList
    {
        private SortedList DataOdSorted = null;
        private SortedList DataDoSorted = null;

        /// <summary>
        /// With true, the collection is empty but both maps exist, which is the state Clone starts
        /// from. With false, position 0 gets the empty period, then every row that
        /// XOkresy.DajWszystko puts into the DSXOkresy set is added from position 1, in row order.
        /// </summary>
        public OkresyObrachKPCollection(bool pustakolekcja) : base()
        {
            int lp = 1;
            DataOdSorted = new SortedList();
            DataDoSorted = new SortedList();
         
            if(pustakolekcja) return;
            // The empty period claims DateTime.MinValue as both a start and an end date, so a row
            // with either date equal to it is rejected. Lookups for missing dates also land on
            // this element.
            this.Add(0, OkresObrachKP.PustyOkresObrach);

            DSXOkresy dsxokresy = new DSXOkresy();
            XOkresy.DajWszystko(dsxokresy);


            // One XOkresy is refilled for each row; this is safe because the OkresObrachKP
            // constructor copies its values.
            XOkresy xokresy = new XOkresy();
            foreach (DSXOkresy.XOkresyRow dr in dsxokresy.XOkresy.Rows)
            {
                xokresy.okresO = dr.OkresO;
                xokresy.dataOd = dr.DataOd;
                xokresy.dataDo = dr.DataDo;
                try
                {
                    // A period whose start or end date repeats one already added is skipped by the
                    // empty catch, and lp is incremented only after a successful add, so every
                    // later index stored in the date maps still points to its period.
                    this.Add(lp, new OkresObrachKP(xokresy));
                    lp++;
                }
                catch { }
            }

        }

        /// <summary>
        /// Reading casts to OkresObrachKP. Setting replaces the element but leaves both maps
        /// unchanged, so they still hold the old element's dates and point to this position.
        /// </summary>
        public new OkresObrachKP this[int index]
        {
            get
            {
                {return (OkresObrachKP)base[index]; }
            }
            set { base[index] = value; }
        }

        /// <summary>
        /// The caller must pass index equal to the current Count, because the element is appended
        /// at the end while index is what the maps store. SortedList.Add throws on a duplicate key.
        /// The start date is added first, then the end date; if the end date fails, the start entry
        /// is removed and the exception rethrown. The list is appended last, so a failure leaves
        /// all three structures unchanged.
        /// </summary>
        public void Add(int index, OkresObrachKP okresobrachkp)
        {
            DataOdSorted.Add(okresobrachkp.DataOd, index);
            try { DataDoSorted.Add(okresobrachkp.DataDo, index); }
            catch { DataOdSorted.Remove(okresobrachkp.DataOd); throw; }
            base.Add(okresobrachkp);
        }

        /// <summary>
        /// Appends to the list alone and updates neither date map.
        /// </summary>
        private void Add(object value){base.Add(value);}

        /// <summary>
        /// Shallow copy that shares the same period objects but builds new maps. Positions are
        /// re-added from 0, so the stored indexes match again. Re-adding cannot hit a duplicate,
        /// since the source maps already held unique dates.
        /// </summary>
        public OkresyObrachKPCollection Clone()
        {
            OkresyObrachKPCollection okresyx = new OkresyObrachKPCollection(true);
            int i = 0;
            foreach (OkresObrachKP sl in this)
            {
                okresyx.Add(i, sl);
                i++;
            }
            return okresyx;
        }

        /// <summary>
        /// Needs an exact DateTime match, time part included. For a missing key the SortedList
        /// indexer returns null and Convert.ToInt32(null) returns 0, so the result is element 0:
        /// the empty period in a loaded collection, or an ArgumentOutOfRangeException in an empty
        /// one.
        /// </summary>
        public OkresObrachKP WybierzOkresObrachWgDataOd(DateTime dataod)
        {
            return this[Convert.ToInt32(DataOdSorted[dataod])];
        }

        /// <summary>
        /// Same lookup through the end-date map, with the same fallback to element 0 when the date
        /// is missing.
        /// </summary>
        public OkresObrachKP WybierzOkresObrachWgDataDo(DateTime datado)
        {
            return this[Convert.ToInt32(DataDoSorted[datado])];
        }

        /// <summary>
        /// Scans periods in ascending start date and stops at the first one whose range holds data.
        /// If none matches, oo still holds the last period visited, the one with the latest start,
        /// and that is returned. Null comes back only when the map is empty. Any exception in the
        /// loop is swallowed, and the period reached so far is returned.
        /// </summary>
        public OkresObrachKP WybierzOkresObrachNaDzien(DateTime data)
        {
            OkresObrachKP oo = null;
            try
            {
                foreach (DictionaryEntry dEntry in DataOdSorted)
                {
                    oo = this[Convert.ToInt32(dEntry.Value)];
                    // Both ends are inclusive and times are compared too, so a moment later on the
                    // same day than DataDo's own time falls outside the period.
                    if (oo.DataOd <= data && data <= oo.DataDo)
                        break;
                }
            }
            catch { }
            return oo;
        }
    }

    /// <summary>
    /// Sexes. Each property read builds a new object, so compare by Symbol.
    /// </summary>
    public class Plec : SymbolOpis
    {
        private Plec(string symbol, string opis) : base(symbol, opis) { }

        public static Plec Mezczyzna { get { return new Plec("M", "mężczyzna"); } }
        public static Plec Kobieta { get { return new Plec("K", "kobieta"); } }

        /// <summary>
        /// A new two-element list on every read, with Kobieta first and Mezczyzna second.
        /// </summary>
        public static ArrayList PlecIList { get { ArrayList plecal = new ArrayList(2); plecal.Add(Kobieta); plecal.Add(Mezczyzna); return plecal; } }
    }

    /// <summary>
    /// Cycle kinds as shared instances.
    /// </summary>
    public class RodzajCyklu : SymbolOpis
    {
        private RodzajCyklu(string symbol, string opis) : base(symbol, opis) { }

        public static readonly RodzajCyklu Kwartalny = new RodzajCyklu("K", "kwartalny");
        public static readonly RodzajCyklu Miesieczny = new RodzajCyklu("M", "miesięczny");
        public static readonly RodzajCyklu Roczny = new RodzajCyklu("R", "roczny");
    }

    /// <summary>
    /// The list order is monthly, quarterly, yearly, which differs from the field order.
    /// </summary>
    public class RodzajCykluList : ArrayList
    {
        public RodzajCykluList() : base()
        {
            this.Add(RodzajCyklu.Miesieczny);
            this.Add(RodzajCyklu.Kwartalny);
            this.Add(RodzajCyklu.Roczny);
        }

        /// <summary>
        /// Expression over the column RodzajCyklu, with one term per cycle in list order.
        /// </summary>
        public string WyrazenieColumnExpression()
        {
            string iff = "";
            int licznik = 0;
            foreach (RodzajCyklu su in this)
            {
                iff = iff + "iif ( RodzajCyklu='" + su.Symbol.ToString() + "','" + su.Opis + "','')";
                if ((licznik + 1) < this.Count) iff += "+";
                licznik++;
            }
            return iff;
        }
    }

    /// <summary>
    /// Source document kinds as shared instances; WniosekUrlop and WniosekUrlopElektroniczny share
    /// one label.
    /// </summary>
    public class RodzajDokumZrodl : SymbolOpis
    {
        private RodzajDokumZrodl(string symbol, string opis) : base(symbol, opis) { }

        /// <summary>
        /// Tests the five symbols in the order written and returns the first match's label. Any
        /// other symbol, including EZwolnChorob's "eZLA", gives an empty string, as does the empty
        /// symbol through Pusty.
        /// </summary>
        public static string OpisSymbolu(string symbol)
        {
            if (symbol == RodzajDokumZrodl.Pusty.Symbol) return RodzajDokumZrodl.Pusty.Opis;
            else
            if (symbol == RodzajDokumZrodl.DelegacjaSluzbowa.Symbol) return RodzajDokumZrodl.DelegacjaSluzbowa.Opis;
            else
            if (symbol == RodzajDokumZrodl.WniosekUrlop.Symbol) return RodzajDokumZrodl.WniosekUrlop.Opis;
            else
            if (symbol == RodzajDokumZrodl.ZwolnChorob.Symbol) return RodzajDokumZrodl.ZwolnChorob.Opis;
            else
            if (symbol == RodzajDokumZrodl.WniosekUrlopElektroniczny.Symbol) return RodzajDokumZrodl.WniosekUrlopElektroniczny.Opis;
            else
                return "";
        }
        public static readonly RodzajDokumZrodl Pusty = new RodzajDokumZrodl("", "");
        public static readonly RodzajDokumZrodl DelegacjaSluzbowa = new RodzajDokumZrodl("DS", "delegacja służbowa");
        public static readonly RodzajDokumZrodl WniosekUrlop = new RodzajDokumZrodl("WU", "wniosek o urlop");
        public static readonly RodzajDokumZrodl WniosekUrlopElektroniczny = new RodzajDokumZrodl("WU-e", "wniosek o urlop");
        public static readonly RodzajDokumZrodl ZwolnChorob = new RodzajDokumZrodl("ZUSZLA", "zwolnienie chorobowe");
        public static readonly RodzajDokumZrodl EZwolnChorob = new RodzajDokumZrodl("eZLA", "elektroniczne zwolnienie chorobowe");
    }
    /// <summary>
    /// Four kinds; Pusty and WniosekUrlopElektroniczny are not listed.
    /// </summary>
    public class RodzajDokumZrodlList : ArrayList
    {
        public RodzajDokumZrodlList() : base()
        {
            this.Add(RodzajDokumZrodl.DelegacjaSluzbowa);
            this.Add(RodzajDokumZrodl.WniosekUrlop);
            this.Add(RodzajDokumZrodl.ZwolnChorob);
            this.Add(RodzajDokumZrodl.EZwolnChorob);
        }

        /// <summary>
        /// The caller names the column, and the terms have no spaces inside the parentheses. Column
        /// "Rodz" gives a first term of "iif(Rodz='DS','delegacja służbowa','')", and a value of
        /// "WU-e" matches no term.
        /// </summary>
        public string WyrazenieColumnExpression(string columnname)
        {
            string iff = "";
            int licznik = 0;
            foreach (RodzajDokumZrodl su in this)
            {
                iff = iff + "iif(" + columnname + "='" + su.Symbol + "','" + su.Opis + "','')";

                if ((licznik + 1) < this.Count) iff += "+";
                licznik++;
            }
            return iff;
        }
    }

    /// <summary>
    /// Measure kinds. Each property read builds a new object, so compare by Symbol.
    /// </summary>
    public class RodzajMiaryEwid : SymbolOpis
    {
        private RodzajMiaryEwid(string symbol, string opis) : base(symbol, opis) { }

        public static RodzajMiaryEwid Czas { get { return new RodzajMiaryEwid("C", "Czas"); } }
        public static RodzajMiaryEwid Ilosc { get { return new RodzajMiaryEwid("I", "Ilość"); } }
        public static RodzajMiaryEwid Liczba { get { return new RodzajMiaryEwid("L", "Liczba"); } }
        public static RodzajMiaryEwid Procent { get { return new RodzajMiaryEwid("P", "Procent"); } }
        public static RodzajMiaryEwid Wartosc { get { return new RodzajMiaryEwid("W", "Wartość"); } }
    }

    /// <summary>
    /// Base for lists of allowed measure kinds, one subclass per component kind. The static fields
    /// hold one shared instance of each subclass. These are mutable ArrayLists, so a change made
    /// through any of them is seen by every user.
    /// </summary>
    public abstract class RodzajMiaryEwidLista : ArrayList
    {
        public static readonly RodzajMiaryEwidAbsencjeLista DlaSkladnikaAbsencja = new RodzajMiaryEwidAbsencjeLista();
        public static readonly RodzajMiaryEwidDelegacjeLista DlaSkladnikaDelegacja = new RodzajMiaryEwidDelegacjeLista();
        public static readonly RodzajMiaryEwidCzasLista DlaSkladnikaCzas = new RodzajMiaryEwidCzasLista();
        public static readonly RodzajMiaryEwidPozyczkiLista DlaSkladnikePozyczka = new RodzajMiaryEwidPozyczkiLista();
        public static readonly RodzajMiaryEwidRodzinneLista DlaSkladnikaRodzinne = new RodzajMiaryEwidRodzinneLista();
        public static readonly RodzajMiaryEwidPlacoweLista DlaSkladnikaPlacowy = new RodzajMiaryEwidPlacoweLista();
        public static readonly RodzajMiaryEwidProcubezpieczLista DlaSkladnikaProcentUbezp = new RodzajMiaryEwidProcubezpieczLista();
        public static readonly RodzajMiaryEwidChoroboweLista DlaSkladnikaChorobowe = new RodzajMiaryEwidChoroboweLista();

        /// <summary>
        /// Looks the type string up in TypSlownikaSklPlac.ListaTypow and returns the list that
        /// entry holds. This method does no checking of its own.
        /// </summary>
        public static RodzajMiaryEwidLista PobierzKolekcjeWgTypuSkladnika(string typskladnika)
        {
            TypSlownikaSklPlac ts = TypSlownikaSklPlac.ListaTypow[typskladnika];
            return ts.RodzajeMiaryDlaTypuSkladnika;
        }

        /// <summary>
        /// Expression over the column RodzajMiaryEw, built from whichever kinds the subclass added.
        /// </summary>
        public string WyrazenieColumnExpression()
        {
            string iff = "";
            int licznik = 0;
            foreach (RodzajMiaryEwid su in this)
            {
                iff = iff + "iif ( RodzajMiaryEw='" + su.Symbol.ToString() + "','" + su.Opis + "','')";
                if ((licznik + 1) < this.Count) iff += "+";
                licznik++;
            }
            return iff;
        }

        /// <summary>
        /// Subclass constructors run this first, then add their own kinds.
        /// </summary>
        protected RodzajMiaryEwidLista() : base() { }
    }

    /// <summary>
    /// All five kinds, in declaration order.
    /// </summary>
    public class RodzajMiaryEwidPelnaLista : RodzajMiaryEwidLista
    {
        public RodzajMiaryEwidPelnaLista() : base()
        {
            this.Add(RodzajMiaryEwid.Czas);
            this.Add(RodzajMiaryEwid.Ilosc);
            this.Add(RodzajMiaryEwid.Liczba);
            this.Add(RodzajMiaryEwid.Procent);
            this.Add(RodzajMiaryEwid.Wartosc);
        }
    }

    /// <summary>
    /// Absence components allow only quantity; delegation components below use the same single
    /// kind.
    /// </summary>
    public class RodzajMiaryEwidAbsencjeLista : RodzajMiaryEwidLista
    {
        public RodzajMiaryEwidAbsencjeLista() : base()
        {
            this.Add(RodzajMiaryEwid.Ilosc);
        }
    }

    public class RodzajMiaryEwidDelegacjeLista : RodzajMiaryEwidLista
    {
        public RodzajMiaryEwidDelegacjeLista() : base()
        {
            this.Add(RodzajMiaryEwid.Ilosc);
        }
    }

    public class RodzajMiaryEwidCzasLista : RodzajMiaryEwidLista
    {
        public RodzajMiaryEwidCzasLista() : base()
        {
            this.Add(RodzajMiaryEwid.Czas);
        }
    }

    /// <summary>
    /// Loan components allow percent and value.
    /// </summary>
    public class RodzajMiaryEwidPozyczkiLista : RodzajMiaryEwidLista
    {
        public RodzajMiaryEwidPozyczkiLista() : base()
        {
            this.Add(RodzajMiaryEwid.Procent);
            this.Add(RodzajMiaryEwid.Wartosc);
        }
    }

    public class RodzajMiaryEwidRodzinneLista : RodzajMiaryEwidLista
    {
        public RodzajMiaryEwidRodzinneLista() : base()
        {
            this.Add(RodzajMiaryEwid.Wartosc);
        }
    }

    /// <summary>
    /// Adds nothing of its own, so it holds the five kinds from RodzajMiaryEwidPelnaLista.
    /// </summary>
    public class RodzajMiaryEwidPlacoweLista : RodzajMiaryEwidPelnaLista
    {
        public RodzajMiaryEwidPlacoweLista() : base()
        {}
    }

    /// <summary>
    /// Only percent.
    /// </summary>
    public class RodzajMiaryEwidProcubezpieczLista : RodzajMiaryEwidLista
    {
        public RodzajMiaryEwidProcubezpieczLista() :base()
        {
            this.Add(RodzajMiaryEwid.Procent);
        }
    }

    /// <summary>
    /// Only value.
    /// </summary>
    public class RodzajMiaryEwidChoroboweLista : RodzajMiaryEwidLista
    {
        public RodzajMiaryEwidChoroboweLista() : base()
        {
            this.Add(RodzajMiaryEwid.Wartosc);
        }
    }

    /// <summary>
    /// Unlike the other value types, its constructor is public, so any code can create further
    /// kinds.
    /// </summary>
    public class RodzajStanowiskaSluzb : SymbolOpis
    {
        public  RodzajStanowiskaSluzb(string symbol,string opis): base(symbol, opis) {}
    }

    /// <summary>
    /// Builds its two kinds directly; each list holds its own objects.
    /// </summary>
    public class RodzajStanowiskaSluzbLista : ArrayList
    {
        public RodzajStanowiskaSluzbLista() : base()
        {
            this.Add(new RodzajStanowiskaSluzb("N", "Nierobotnicze"));
            this.Add(new RodzajStanowiskaSluzb("R", "Robotnicze"));
        }

        public string WyrazenieColumnExpression()
        {
            string iff = "";
            int licznik = 0;
            foreach (RodzajStanowiskaSluzb su in this)
            {
                // Expression over the column RodzajStPr.
                iff = iff + "iif ( RodzajStPr='" + su.Symbol.ToString() + "','" + su.Opis + "','')";
                if ((licznik + 1) < this.Count) iff += "+";
                licznik++;
            }
            return iff;
        }

    }

    /// <summary>
    /// Pay rate kinds. Each property read builds a new object, so compare by Symbol.
    /// </summary>
    public class RodzajStawkiSystemuPlacy : SymbolOpis
    {
        private RodzajStawkiSystemuPlacy(string symbol, string opis) : base(symbol, opis) { }

        public static RodzajStawkiSystemuPlacy StawkaMiesieczna { get { return new RodzajStawkiSystemuPlacy("M", "stawka miesięczna"); } }
        public static RodzajStawkiSystemuPlacy StawkaGodzinowa { get { return new RodzajStawkiSystemuPlacy("G", "stawka godzinowa"); } }
        public static RodzajStawkiSystemuPlacy StawkaInne { get { return new RodzajStawkiSystemuPlacy("I", "inne"); } }
    }

    public class RodzajStawkiSystemuPlacyLista : ArrayList
    {
        public RodzajStawkiSystemuPlacyLista() : base()
        {
            this.Add(RodzajStawkiSystemuPlacy.StawkaMiesieczna);
            this.Add(RodzajStawkiSystemuPlacy.StawkaGodzinowa);
            this.Add(RodzajStawkiSystemuPlacy.StawkaInne);
        }

        public string WyrazenieColumnExpression()
        {
            string iff = "";
            int licznik = 0;
            foreach (RodzajStawkiSystemuPlacy su in this)
            {
                // Expression over the column RodzajStawki.
                iff = iff + "iif ( RodzajStawki='" + su.Symbol.ToString() + "','" + su.Opis + "','')";
                if ((licznik + 1) < this.Count) iff += "+";
                licznik++;
            }
            return iff;
        }
    }

    /// <summary>
    /// Holiday kinds. Branzowe and Ruchome are readonly, but Stale is a plain static field.
    /// </summary>
    public class RodzajSwieta : SymbolOpis
    {
        private RodzajSwieta(string symbol, string opis) : base(symbol, opis) { }

        public static readonly RodzajSwieta Branzowe = new RodzajSwieta("SB", "branżowe");
        public static readonly RodzajSwieta Ruchome = new RodzajSwieta("SR", "ruchome");
        /// <summary>
        /// Reassigning this field does not change RodzajDnia.SwietoStale, which copied its symbol
        /// and label when RodzajDnia was initialised.
        /// </summary>
        public static RodzajSwieta Stale = new RodzajSwieta("SS", "stałe");
    }

    public class RodzajSwietaList : ArrayList
    {
        public RodzajSwietaList() : base()
        {
            this.Add(RodzajSwieta.Branzowe);
            this.Add(RodzajSwieta.Ruchome);
            this.Add(RodzajSwieta.Stale);
        }

        public string WyrazenieColumnExpression()
        {
            string iff = "";
            int licznik = 0;
            foreach (RodzajSwieta su in this)
            {
                iff = iff + "iif ( RodzajSwieta='" + su.Symbol.ToString() + "','" + su.Opis + "','')";
                if ((licznik + 1) < this.Count) iff += "+";
                licznik++;
            }
            return iff;
        }
    }

    /// <summary>
    /// Day kinds as shared instances. The three holiday kinds take their symbols "SB", "SR" and
    /// "SS" from RodzajSwieta.
    /// </summary>
    public class RodzajDnia : SymbolOpis
    {
        private RodzajDnia(string symbol, string opis) : base(symbol, opis) { }

        /// <summary>
        /// Compares the argument with each instance's symbol field in the order written and returns
        /// the shared instance. An unknown symbol or null gives null. "S" returns Swieto, which
        /// neither list below contains.
        /// </summary>
        public static RodzajDnia RodzajDniaSymbol(string symbol)
        {
            if (symbol == RodzajDnia.Niedziela.symbol) return RodzajDnia.Niedziela;
            else
            if (symbol == RodzajDnia.Roboczy.symbol) return RodzajDnia.Roboczy;
            else
            if (symbol == RodzajDnia.Swieto.symbol) return RodzajDnia.Swieto;
            else
            if (symbol == RodzajDnia.SwietoBranzowe.symbol) return RodzajDnia.SwietoBranzowe;
            else
            if (symbol == RodzajDnia.SwietoRuchome.symbol) return RodzajDnia.SwietoRuchome;
            else
            if (symbol == RodzajDnia.SwietoStale.symbol) return RodzajDnia.SwietoStale;
            else
            if (symbol == RodzajDnia.Wolny.symbol) return RodzajDnia.Wolny;
            else
            if (symbol == RodzajDnia.WolnyZaNiedziele.symbol) return RodzajDnia.WolnyZaNiedziele;
            else
            if (symbol == RodzajDnia.WolnyZaSwieto.symbol) return RodzajDnia.WolnyZaSwieto;
            else
                return null;
        }

        public static readonly RodzajDnia Niedziela = new RodzajDnia("N", "niedziela");
        public static readonly RodzajDnia Roboczy = new RodzajDnia("R", "roboczy");
        public static readonly RodzajDnia Swieto = new RodzajDnia("S", "święto");
        /// <summary>
        /// The label is built by prefixing; for example, "SB" gets "święto branżowe".
        /// </summary>
        public static readonly RodzajDnia SwietoBranzowe = new RodzajDnia(RodzajSwieta.Branzowe.Symbol, "święto " + RodzajSwieta.Branzowe.Opis);
        public static readonly RodzajDnia SwietoRuchome = new RodzajDnia(RodzajSwieta.Ruchome.Symbol, "święto " + RodzajSwieta.Ruchome.Opis);
        public static RodzajDnia SwietoStale = new RodzajDnia(RodzajSwieta.Stale.Symbol, "święto " + RodzajSwieta.Stale.Opis);
        public static readonly RodzajDnia Wolny = new RodzajDnia("W", "wolny");
        public static readonly RodzajDnia WolnyZaSwieto = new RodzajDnia("WS", "wolny za święto");
        public static readonly RodzajDnia WolnyZaNiedziele = new RodzajDnia("WN", "wolny za niedziele");

    }

    /// <summary>
    /// The constructor is private, so lists come only from the static methods below.
    /// </summary>
    public class RodzajDniaList : ArrayList
    {
        private RodzajDniaList() : base() { }

        /// <summary>
        /// Clears and refills the list it is given, or a new one when it is given null, and returns
        /// that same object; an existing list is changed in place. It holds eight kinds, without
        /// Swieto.
        /// </summary>
        public static RodzajDniaList RodzajDniaListPelna(RodzajDniaList lista)
        {


           if(lista == null) lista = new RodzajDniaList();
            lista.Clear();
            lista.Add(RodzajDnia.Niedziela);
            lista.Add(RodzajDnia.Roboczy);
            lista.Add(RodzajDnia.SwietoBranzowe);
            lista.Add(RodzajDnia.SwietoRuchome);
            lista.Add(RodzajDnia.SwietoStale);
            lista.Add(RodzajDnia.Wolny);
            lista.Add(RodzajDnia.WolnyZaNiedziele);
            lista.Add(RodzajDnia.WolnyZaSwieto);
            return lista;
        }

        /// <summary>
        /// Same reuse rule. Only the five kinds that are not holidays are added.
        /// </summary>
        public static RodzajDniaList RodzajDniaListNRW(RodzajDniaList lista)
        {
            if (lista == null) lista = new RodzajDniaList();
            lista.Clear();
            lista.Add(RodzajDnia.Niedziela);
            lista.Add(RodzajDnia.Roboczy);
            lista.Add(RodzajDnia.Wolny);
            lista.Add(RodzajDnia.WolnyZaNiedziele);
            lista.Add(RodzajDnia.WolnyZaSwieto);
            return lista;
        }

        /// <summary>
        /// Expression over the column RodzajDnia, with one term per kind currently in the list.
        /// </summary>
        public string WyrazenieColumnExpression()
        {
            string iff = "";
            int licznik = 0;
            foreach (RodzajDnia su in this)
            {
                iff = iff + "iif ( RodzajDnia='" + su.Symbol.ToString() + "','" + su.Opis + "','')";
                if ((licznik + 1) < this.Count) iff += "+";
                licznik++;
            }
            return iff;
        }

    }

    /// <summary>
    /// Term kinds. Each property read builds a new object, so compare by Symbol.
    /// </summary>
    public class RodzajTerminuKP : SymbolOpis
    {
        private RodzajTerminuKP(string symbol, string opis) : base(symbol, opis) { }

        /// <summary>
        /// The empty symbol stands for the label "wszystkie rodzaje operacji".
        /// </summary>
        public static RodzajTerminuKP Niewypelniony { get { return new RodzajTerminuKP("", "wszystkie rodzaje operacji"); } }
        public static RodzajTerminuKP Wyplata { get { return new RodzajTerminuKP("wyplata", "wypłata"); } }
    }

    /// <summary>
    /// Only Wyplata.
    /// </summary>
    public class RodzajTerminuKPLista : ArrayList
    {
        public RodzajTerminuKPLista() : base()
        {
            this.Add(RodzajTerminuKP.Wyplata);
        }

        /// <summary>
        /// Expression over the column AkcjaTermin.
        /// </summary>
        public string WyrazenieColumnExpression()
        {
            string iff = "";
            int licznik = 0;
            foreach (RodzajTerminuKP su in this)
            {
                iff = iff + "iif ( AkcjaTermin='" + su.Symbol.ToString() + "','" + su.Opis + "','')";
                if ((licznik + 1) < this.Count) iff += "+";
                licznik++;
            }
            return iff;
        }

    }

    /// <summary>
    /// The base constructor runs first, so the order is Wyplata then Niewypelniony. Its expression
    /// then maps an empty AkcjaTermin to "wszystkie rodzaje operacji".
    /// </summary>
    public class RodzajTerminuKPPelnaLista : RodzajTerminuKPLista
    {
        public RodzajTerminuKPPelnaLista():base()
        {
            this.Add(RodzajTerminuKP.Niewypelniony);
        }
    }

    /// <summary>
    /// Current or next month. Each property read builds a new object.
    /// </summary>
    public class RodzajTerminuMiesiac : SymbolOpis
    {
        private RodzajTerminuMiesiac(string symbol, string opis) : base(symbol, opis) { }

        public static RodzajTerminuMiesiac BiezacyMiesiac { get { return new RodzajTerminuMiesiac("BM", "bieżący miesiąc"); } }
        public static RodzajTerminuMiesiac NastepnyMiesiac { get { return new RodzajTerminuMiesiac("NM", "następny miesiąc"); } }
    }

    /// <summary>
    /// Both kinds in a fixed order; this list has no expression builder.
    /// </summary>
    public class RodzajTerminuMiesiacLista : ArrayList
    {
        public RodzajTerminuMiesiacLista() : base()
        {
            this.Add(RodzajTerminuMiesiac.BiezacyMiesiac);
            this.Add(RodzajTerminuMiesiac.NastepnyMiesiac);
        }
    }

    /// <summary>
    /// Correction methods, with the digits "0" to "2" kept as strings. Each property read builds a
    /// new object.
    /// </summary>
    public class SposobKorekty : SymbolOpis
    {
        private SposobKorekty(string symbol, string opis) : base(symbol, opis) { }

        public static SposobKorekty BezKorekty { get { return new SposobKorekty("0", "bez korekty"); } }
        public static SposobKorekty ProporcjaGodzinRob { get { return new SposobKorekty("1", "proporcja godzin roboczych"); } }
        public static SposobKorekty ProporcjaDniKalend { get { return new SposobKorekty("2", "proporcja dni kalendarzowych"); } }
    }

    public class SposobKorektyList : ArrayList
    {
        public SposobKorektyList() : base()
        {
            this.Add(SposobKorekty.BezKorekty);
            this.Add(SposobKorekty.ProporcjaGodzinRob);
            this.Add(SposobKorekty.ProporcjaDniKalend);
        }

        /// <summary>
        /// Expression over the column SposobKorekty.
        /// </summary>
        public string WyrazenieColumnExpression()
        {
            string iff = "";
            int licznik = 0;
            foreach (SposobKorekty su in this)
            {
                iff = iff + "iif ( SposobKorekty='" + su.Symbol.ToString() + "','" + su.Opis + "','')";
                if ((licznik + 1) < this.Count) iff += "+";
                licznik++;
            }
            return iff;
        }

    }

    /// <summary>
    /// How a length-of-service measure is fixed, as the codes "1" to "3". Each property read builds
    /// a new object.
    /// </summary>
    public class SposobUstaleniaWymiaruStazu : SymbolOpis
    {
        private SposobUstaleniaWymiaruStazu(string symbol, string opis) : base(symbol, opis) { }

        public static SposobUstaleniaWymiaruStazu PierwszyDzienMiesiaca { get { return new SposobUstaleniaWymiaruStazu("1", "pierwszy dzień miesiąca"); } }
        public static SposobUstaleniaWymiaruStazu OstatniDzienMiesiaca { get { return new SposobUstaleniaWymiaruStazu("2", "ostatni dzień miesiąca"); } }
        public static SposobUstaleniaWymiaruStazu DzienZmiany { get { return new SposobUstaleniaWymiaruStazu("3", "dzień zmiany"); } }
    }
}
