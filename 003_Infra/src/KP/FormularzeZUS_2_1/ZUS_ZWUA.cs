namespace Infra.KP.FormularzeZUS_2_1
{
  using System;
  using System.Xml;


  using Infra.KP.ZUSKedu_2_1;

  /// <summary>
  /// Builds the ZWUA deregistration form for a single person. The two flags passed to
  /// TworzFormularz fill section I.
  /// </summary>
  public class ZUS_ZWUA : FormularzZUS
  {
    private ZUS_ZWUA_Item pozycjaFormularza;
    private bool wyrejestrowanie;
    private bool korekta;

    /// <summary>
    /// Konstruktor
    /// </summary>
    public ZUS_ZWUA()
    { }

    /// <summary>
    /// Metoda inicjuje zdefiniowane w zmiennych dane i sekwencyjnie realizuje wszystkie metody programu,
    /// tworzenia dokumentu formularza
    /// </summary>
    /// <param name="pozycjaFormularza">osoba, którą powinny odnosić się dane formularza</param>
    /// <param name="nrKolejny">Wartość informacyjna, określająca numer kolejny formularza, jako że reguly ZUS
    /// nie wymagaja numerów kolejnych, to zmmienna nie jest zapisywana do formularza</param>
    /// <param name="parDataDokumentu">data wystawienia dokumentu</param>
    /// <returns>XmlDocument, wygenerowany dokument wypełniający formularz ZWUA</returns>
    public
    XmlDocument TworzFormularz(ZUS_ZWUA_Item parPozycjaFormularza,bool parWyrejestrowanie,bool parKorektaDanychWyrejestrowania,
        int nrKolejny, DateTime parDataDokumentu)
    {
      // The section builders read these fields, so they must be assigned before ZWUA() runs.
      this.pozycjaFormularza = parPozycjaFormularza;
      this.wyrejestrowanie = parWyrejestrowanie;
      this.korekta = parKorektaDanychWyrejestrowania;
      this.dataDokumentu = parDataDokumentu;

      // The form object is the only entry in Items, replacing anything Kedu held before.
      this.Kedu.Items = ZWUA();

      System.Xml.Serialization.XmlSerializer xmlSerializer = new System.Xml.Serialization.XmlSerializer(
        typeof(Infra.KP.ZUSKedu_2_1.t_KEDU)
        );

      XmlDocument xDokument = new XmlDocument();

      // The form is serialised to memory and reloaded as an XmlDocument for cleaning. Rewinding to
      // Position 0 is required before reading.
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

      // Cleaning happens after all sections are filled and before the file is saved.
      xDokument = new WalidacjaXML().DajPoprawneStringi(xDokument);

      // The file is keyed by the trimmed surname and first name and the sequence number in the
      // batch.
      xDokument.Save(

        this.katalogZapisu + "ZUS_ZWUA_" +
        pozycjaFormularza.nazwisko.Trim() + "_" + pozycjaFormularza.imiePierwsze.Trim() +
        "_" + nrKolejny + ".XML"
        );

      return xDokument;
    }


    /// <summary>
    /// Metoda tworzy kolejne sekcje dokumentu XML, zawierajacego informacje wynikowe
    /// </summary>
    /// <returns>Object[] sekcji dokumentu XML opisujacego Formularz ZWUA</returns>
    private object[] ZWUA()
    {
      t_ZWUA result = new t_ZWUA();

      result.I = ZWUA_I();
      result.II = ZWUA_II();
      result.III = ZWUA_III();
      result.IV = ZWUA_IV();
      result.V = ZWUA_V();

      return new object[1] { result };
    }



    /// <summary>
    /// Metoda tworzy dokumentu XML, sekcji I, tj. znacznik "DOZWUA" formularza ZWUA
    /// </summary>
    /// <returns>t_DOZWUA, sekcja I</returns>
    private t_DOZWUA ZWUA_I()
    {
      t_DOZWUA result = new t_DOZWUA();
      result.p1 = wyrejestrowanie;
      result.p2 = korekta;

      result.p1Specified = ( wyrejestrowanie != null );
      result.p2Specified = ( korekta != null );

      return result;
    }


    /// <summary>
    /// Metoda tworzy dokumentu XML, sekcji II, tj. znacznik "DIPL" formularza ZWUA
    /// </summary>
    /// <returns>t_DIPL, sekcja II</returns>
    private t_DIPL ZWUA_II()
    {
      return this.DIPL();
    }


    /// <summary>
    /// Metoda tworzy dokumentu XML, sekcji III, tj. znacznik "DAU" formularza ZWUA
    /// </summary>
    /// <returns>t_DAU, sekcja III</returns>
    private t_DAU ZWUA_III()
    {
      // The DAU section is taken directly from the item, as it is in ZCNA and ZZA.
      return pozycjaFormularza.DAU;
    }


    /// <summary>
    /// Metoda tworzy dokumentu XML, sekcji IV, tj. znacznik "WUBD" formularza ZWUA
    /// </summary>
    /// <returns>t_WUBD, sekcja IV</returns>
    private t_WUBD ZWUA_IV()
    {
      t_WUBD result = new t_WUBD();

      ZUS_ZWUA_Item item = pozycjaFormularza;

      // The insurance-title code goes through the shared FormularzZUS.KodTytuluUbezpieczenia
      // mapping.
      result.p1 = FormularzZUS.KodTytuluUbezpieczenia(item.kodTytuluUb);

      // When no deregistration date was given to the constructor, this field is still the DateTime
      // default (year 1), and that value is written as it stands.
      result.p2 = item.dataWyrejestrowania;

      result.p3 = DajStr(item.kodPrzyczynyWyrejestrowania);

      return result;
    }



    /// <summary>
    /// Metoda tworzy dokumentu XML, sekcji V, tj. znacznik "OPL1" formularza ZWUA
    /// </summary>
    /// <returns>t_OPL1, sekcja V</returns>
    private t_OPL1 ZWUA_V()
    {
      return this.OPL1();
    }



  }


  /// <summary>
  /// Pozycja formularza ZWUA - dane osoby wyrejestrowywanej
  /// </summary>
  public class ZUS_ZWUA_Item : FormularzZUS_Osoba
  {
    internal string kodTytuluUb;
    internal DateTime dataWyrejestrowania;
    internal string kodPrzyczynyWyrejestrowania;

    /// <summary>
    /// Konstruktor
    /// </summary>
    public ZUS_ZWUA_Item(string parPesel, string parNip, string parRodzajDokumentu, string parSeria_nrdokumentu,
      string parNazwisko, string parImiepierwsze, DateTime parDataUrodzenia,
      string parKodTytuluUb, DateTime? parDataWyrejestrowania, string parKodPrzyczynyWyrejestrowania)
    {
      this.pesel = parPesel;
      this.nip = parNip;
      this.rodzajDokumentu = parRodzajDokumentu;
      this.seria_nrDokumentu = parSeria_nrdokumentu;
      this.nazwisko = parNazwisko;
      this.imiePierwsze = parImiepierwsze;
      this.dataUrodzenia = parDataUrodzenia;

      this.kodTytuluUb = parKodTytuluUb;
      // A null date leaves dataWyrejestrowania at its default value instead of throwing.
      if (parDataWyrejestrowania.HasValue)
        this.dataWyrejestrowania = parDataWyrejestrowania.Value;
      this.kodPrzyczynyWyrejestrowania = parKodPrzyczynyWyrejestrowania;
    }
  }
}
