namespace Infra.KP.FormularzeZUS_2_1
{
  using System;
  using System.Xml;


  using Infra.KP.ZUSKedu_2_1;


  /// <summary>
  /// Builds the ZIUA form for a single person. Section III holds the identity data as currently
  /// held, and section IV holds the data after the change.
  /// </summary>
  public class ZUS_ZIUA : FormularzZUS
  {
    private ZUS_ZIUA_Item pozycjaFormularza;
    private string zgloszenie_korekta; 

    
    /// <summary>
    /// Konstruktor
    /// </summary>
    public ZUS_ZIUA()
    {}


    /// <summary>
    /// Metoda inicjuje zdefiniowane w zmiennych dane i sekwencyjnie realizuje wszystkie metody programu,
    /// tworzenia dokumentu formularza
    /// </summary>
    /// <param name="pozycjaFormularza">osoba, którą powinny odnosić się dane formularza</param>
    /// <param name="nrKolejny">Wartość informacyjna, określająca numer kolejny formularza, jako że reguly ZUS
    /// nie wymagaja numerów kolejnych, to zmmienna nie jest zapisywana do formularza</param>
    /// <param name="parDataDokumentu">data wystawienia dokumentu</param>
    /// <returns>XmlDocument, wygenerowany dokument wypełniający formularz ZIUA</returns>
    public XmlDocument TworzFormularz(ZUS_ZIUA_Item parPozycjaFormularza, string parZgloszenieKorekta, int nrKolejny, DateTime parDataDokumentu)
    {
      // The section builders read these fields, so all three must be set before ZIUA() runs.
      this.pozycjaFormularza = parPozycjaFormularza;
      this.zgloszenie_korekta = parZgloszenieKorekta;
      this.dataDokumentu = parDataDokumentu;

      // The form object is the only entry in Items, and it replaces anything Kedu held before.
      this.Kedu.Items = ZIUA();

      System.Xml.Serialization.XmlSerializer xmlSerializer = new System.Xml.Serialization.XmlSerializer(
        typeof(Infra.KP.ZUSKedu_2_1.t_KEDU)
        );

      XmlDocument xDokument = new XmlDocument();

      // Serialising to memory and reloading gives an XmlDocument for the string cleaning step.
      // Resetting Position to 0 makes the reader start from the beginning of the stream.
      using(System.IO.MemoryStream ms = new System.IO.MemoryStream())
      {
        xmlSerializer.Serialize(ms, Kedu);
        ms.Position = 0;
        using(XmlReader reader = XmlReader.Create(ms))
        {
          xDokument.Load(reader);
          reader.Close();
        }
        ms.Close();
      }

      // Cleaning runs after serialisation and before saving, so the file on disk matches the
      // returned document.
      xDokument = new WalidacjaXML().DajPoprawneStringi(xDokument);

      // The name is built from the person's trimmed surname and first name and the sequence
      // number in the batch.
      xDokument.Save(

        this.katalogZapisu + "ZUS_ZIUA_" +
        pozycjaFormularza.nazwisko.Trim() + "_" + pozycjaFormularza.imiePierwsze.Trim() +
        "_" + nrKolejny + ".XML"
        );

      return xDokument;
    }


    /// <summary>
    /// Metoda tworzy kolejne sekcje dokumentu XML, zawierajacego informacje wynikowe
    /// </summary>
    /// <returns>Object[] sekcji dokumentu XML opisujacego Formularz ZIUA</returns>
    private object[] ZIUA()
    {
      t_ZIUA result = new t_ZIUA();

      result.I = ZIUA_I();
      result.II = ZIUA_II();
      result.III = ZIUA_III();
      result.IV = ZIUA_IV();
      result.V = ZIUA_V();

      return new object[1] { result };
    }



    /// <summary>
    /// Metoda tworzy dokumentu XML, sekcji I, tj. znacznik "DOZIUA" formularza ZIUA
    /// </summary>
    /// <returns>t_DOZIUA, sekcja I</returns>
    private t_DOZIUA ZIUA_I()
    {
      t_DOZIUA result = new t_DOZIUA();

      // The value passed as parZgloszenieKorekta goes into section I.
      result.p1 = DajStr(zgloszenie_korekta);

      return result;
    }


    /// <summary>
    /// Metoda tworzy dokumentu XML, sekcji II, tj. znacznik "DIPL" formularza ZIUA
    /// </summary>
    /// <returns>t_DIPL, sekcja II</returns>
    private t_DIPL ZIUA_II()
    {
      return this.DIPL();
    }


    /// <summary>
    /// Metoda tworzy dokumentu XML, sekcji III, tj. znacznik "DIOP" formularza ZIUA
    /// </summary>
    /// <returns>t_DIOP, sekcja III</returns>
    private t_DIOP ZIUA_III()
    {
      ZUS_ZIUA_Item item = pozycjaFormularza;

      t_DIOP result_item  = new t_DIOP();

      result_item.p1 = DajStr(item.pesel);
      result_item.p2 = DajStr(item.nip);
      // The document kind is taken from the RodzajDokumentu member with a 1 passed to DajStr,
      // while section IV maps its kind through RodzDokum.
      result_item.p3 = DajStr(item.RodzajDokumentu, 1);

      // The series and number are written only when the document kind is a non-empty string.
      if(result_item.p3 != "")
        result_item.p4 = DajStr(item.seria_nrDokumentu);

      result_item.p5 = DajStr(item.nazwisko);
      result_item.p6 = DajStr(item.imiePierwsze);
      result_item.p7 = item.dataUrodzenia;

      // Only a birth year after 1900 is written, so an unset date leaves p7 out of the XML.
      result_item.p7Specified = (result_item.p7.Year > 1900);

      return result_item;
    }


    /// <summary>
    /// Metoda tworzy dokumentu XML, sekcji IV, tj. znacznik "ADIU" formularza ZIUA
    /// </summary>
    /// <returns>t_ADIU, sekcja IV</returns>
    private t_ADIU ZIUA_IV()
    {
      ZUS_ZIUA_Item item = pozycjaFormularza;

      t_ADIU result_item = new t_ADIU();

      result_item.p1 = DajStr(item.pesel_IV_P1);
      result_item.p2 = DajStr(item.nip_IV_P2);
      result_item.p3 = DajStr(RodzDokum(item.rodzajDokumentu_IV_P3));
      // The new series and number are written only when a document kind follows, and 12 is passed
      // to DajStr along with them.
      if (result_item.p3 != "" && result_item.p3 != null)
        result_item.p4 = DajStr(item.seriaNrDokumentu_IV_P4, 12);
      result_item.p5 = DajStr(item.nazwisko_IV_P5);
      result_item.p6 = DajStr(item.imiePierwsze_IV_P6);
      result_item.p7 = item.dataUrodzenia_IV_P7;

      // As in section III, only a birth year after 1900 is written, so an unset date leaves p7 out
      // of the XML.
      result_item.p7Specified = (result_item.p7.Year > 1900);

      return result_item;
    }


    /// <summary>
    /// Metoda tworzy dokumentu XML, sekcji V, tj. znacznik "OPL1" formularza ZIUA
    /// </summary>
    /// <returns>t_OPL1, sekcja V</returns>
    private t_OPL1 ZIUA_V()
    {
      return this.OPL1();
    }



  }


  /// <summary>
  /// Pozycja formularza ZIUA - dane osoby i dane identyfikacyjne po zmianie
  /// </summary>
  public class ZUS_ZIUA_Item : FormularzZUS_Osoba
  {
    internal string pesel_IV_P1;
    internal string nip_IV_P2;
    internal string rodzajDokumentu_IV_P3;
    internal string seriaNrDokumentu_IV_P4;
    internal string nazwisko_IV_P5;
    internal string imiePierwsze_IV_P6;
    internal DateTime dataUrodzenia_IV_P7;

    /// <summary>
    /// Konstruktor
    /// </summary>
    public ZUS_ZIUA_Item(string parPesel, string parNip, string parRodzajDokumentu, string parSeria_nrdokumentu,
      string parNazwisko, string parImiepierwsze, DateTime parDataUrodzenia,
      string parPesel_IV_P1, string parNip_IV_P2, string parRodzajDokumentu_IV_P3, string parSeriaNrDokumentu_IV_P4,
      string parNazwisko_IV_P5, string parImiePierwsze_IV_P6, DateTime parDataUrodzenia_IV_P7)
    {
      this.pesel = parPesel;
      this.nip = parNip;
      this.rodzajDokumentu = parRodzajDokumentu;
      this.seria_nrDokumentu = parSeria_nrdokumentu;
      this.nazwisko = parNazwisko;
      this.imiePierwsze = parImiepierwsze;
      this.dataUrodzenia = parDataUrodzenia;

      this.pesel_IV_P1 = parPesel_IV_P1;
      this.nip_IV_P2 = parNip_IV_P2;
      this.rodzajDokumentu_IV_P3 = parRodzajDokumentu_IV_P3;
      this.seriaNrDokumentu_IV_P4 = parSeriaNrDokumentu_IV_P4;
      this.nazwisko_IV_P5 = parNazwisko_IV_P5;
      this.imiePierwsze_IV_P6 = parImiePierwsze_IV_P6;
      this.dataUrodzenia_IV_P7 = parDataUrodzenia_IV_P7;
    }
  }
}
