// Missing from the part: the short form of an account of the chart of accounts (XTPKOpis) that
// XTPKOpis.DajWszystkoSkrot... read from the table (one property a column of their SELECT).
namespace Infra.XInfra
{
    /// <summary>Konto planu kont (XTPKOpis) w postaci skróconej.</summary>
    public class XTPKOpisSkrot
    {
        public string Konto { get; set; }
        public string NzKonta { get; set; }
        public bool Ksiegowalny { get; set; }
        public short Poziom { get; set; }
        public string StronaSalda { get; set; }
        public string JakieSaldo { get; set; }
        public string SySlow { get; set; }
        public string Analityka { get; set; }
        public short StatusDopisaniaInt { get; set; }
        public string TpKonta { get; set; }
        public string RdKonta { get; set; }
        public bool Walutowe { get; set; }
        public bool Rozrachunkowe { get; set; }
        public char RodzRozrach { get; set; }
        public bool JestKomentarz { get; set; }
    }
}
