namespace Infra.KP.FormularzeZUS_2_1
{
  using System;
  using System.Xml;


  using Infra.KP.ZUSKedu_2_1;


  /// <summary>
  /// Klasa tworząca dokument XML - formularz ZGŁOSZENIE DO UBEZPIECZENIA (ZZA)
  /// </summary>
  public class ZUS_ZZA : FormularzZUS
  {
    /// <summary>
    /// Builds the ZZA form for a single person. Which health-insurance section gets filled depends
    /// on whether the insurance-title code starts with "24".
    /// </summary>
    private ZUS_ZZA_Item pozycjaFormularza;
    private bool ZgloszenieDoUb;
    private string ZgloszenieZmiany;
    /// <summary>
    /// Konstruktor
    /// </summary>
    public ZUS_ZZA()
    { }

    /// <summary>
    /// Metoda inicjuje zdefiniowane w zmiennych dane i sekwencyjnie realizuje wszystkie metody programu, 
    /// tworzenia dokumentu formularza
    /// </summary>
    /// <param name="pozycjaFormularza">osoba, którą powinny odnosić się dane formularza</param>
    /// <param name="nrKolejny">Wartość informacyjna, określająca numer kolejny formularza, jako że reguly ZUS 
    /// nie wymagaja numerów kolejnych, to zmmienna nie jest zapisywana do formularza</param>
    /// <param name="parDataDokumentu">data wystawienia dokumentu</param>
    /// <returns>XmlDocument, wygenerowany dokument wypełniający formularz ZZA</returns>
    public XmlDocument TworzFormularz(ZUS_ZZA_Item parPozycjaFormularza, bool parZgloszenieDoUb, string parZgloszenieZmiany, int nrKolejny, DateTime parDataDokumentu)
    {
      // The section builders read these fields, so they must be set before ZZA() runs.
      this.pozycjaFormularza = parPozycjaFormularza;
      this.ZgloszenieDoUb = parZgloszenieDoUb;
      this.ZgloszenieZmiany = parZgloszenieZmiany;
      this.dataDokumentu = parDataDokumentu;
      // The form object is the only entry in Items, replacing anything Kedu held before.
      this.Kedu.Items = ZZA();
      System.Xml.Serialization.XmlSerializer xmlSerializer = new System.Xml.Serialization.XmlSerializer(typeof(Infra.KP.ZUSKedu_2_1.t_KEDU));
      XmlDocument xDokument = new XmlDocument();
      // The form is serialised to memory and reloaded as an XmlDocument for cleaning. Position is
      // reset to 0 so that the reader sees the whole stream.
      using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
      {
        xmlSerializer.Serialize(ms, Kedu);
        ms.Position = 0;
        using (XmlReader reader = XmlReader.Create(ms))
        {
          xDokument.Load(reader);
          reader.Close();
        }
        ms.Close();
      }

      // Cleaning runs after serialisation and before saving, so the saved file and the returned
      // document match.
      xDokument = new WalidacjaXML().DajPoprawneStringi(xDokument);

      // The file is named by the trimmed surname and first name and the sequence number in the
      // batch.
      xDokument.Save(this.katalogZapisu + "ZUS_ZZA_" + pozycjaFormularza.nazwisko.Trim() + "_" + pozycjaFormularza.imiePierwsze.Trim() + "_" + nrKolejny +".XML");
      return xDokument;
    }

    /// <summary>
    /// Metoda tworzy kolejne sekcje dokumentu XML, zawierajacego informacje wynikowe
    /// </summary>
    /// <returns>Object[] sekcji dokumentu XML opisujacego Formularz ZZA</returns>
    private object[] ZZA()
    {
      t_ZZA result = new t_ZZA();

      // All eleven sections are filled in form order. Sections VI and VII are both always created,
      // but only one of them gets data.
      result.I = ZZA_I();
      result.II = ZZA_II();
      result.III = ZZA_III();
      result.IV = ZZA_IV();
      result.V = ZZA_V();
      result.VI = ZZA_VI();
      result.VII = ZZA_VII();
      result.VIII = ZZA_VIII();
      result.IX = ZZA_IX();
      result.X = ZZA_X();
      result.XI = ZZA_XI();

      return new object[1] { result };
    }

    /// <summary>
    /// Metoda tworzy dokumentu XML, sekcji I, tj. znacznik "DOZZA" formularza ZZA
    /// </summary>
    /// <returns>t_DOZZA, sekcja I</returns>
    private t_DOZZA ZZA_I()
    {
      t_DOZZA result = new t_DOZZA();
      // ZgloszenieDoUb is a bool, so p1 always holds a value.
      result.p1 = ZgloszenieDoUb;
      result.p2 = DajStr(ZgloszenieZmiany);

      result.p1Specified = (result.p1 != null);
      return result;
    }

    /// <summary>
    /// Metoda tworzy dokumentu XML, sekcji II, tj. znacznik "DIPL" formularza ZZA
    /// </summary>
    /// <returns>t_DIPL, sekcja II</returns>
    private t_DIPL ZZA_II()
    {
      return this.DIPL();
    }

    /// <summary>
    /// Metoda tworzy dokumentu XML, sekcji III, tj. znacznik "DAU" formularza ZZA
    /// </summary>
    /// <returns>t_DAU, sekcja III</returns>
    private t_DAU ZZA_III()
    {
      return pozycjaFormularza.DAU;
    }

    /// <summary>
    /// Metoda tworzy dokumentu XML, sekcji IV, tj. znacznik "DEOZ" formularza ZZA
    /// </summary>
    /// <returns>t_DEOZ, sekcja IV</returns>
    private t_DEOZ ZZA_IV()
    {
      t_DEOZ result = new t_DEOZ();

      ZUS_ZZA_Item item = pozycjaFormularza;

      result.p1 = DajStr(item.imieDrugie);
      result.p2 = DajStr(item.nazwiskoRodowe);
      result.p3 = DajStr(item.obywatelstwo);
      // The sex code is worked out by Plec from the cleaned plec value together with the first
      // name.
      result.p4 = Plec( DajStr(item.plec), item.imiePierwsze);

      return result;
    }

    /// <summary>
    /// Metoda tworzy dokumentu XML, sekcji V, tj. znacznik "KodTytuluUbezpieczen" formularza ZZA
    /// </summary>
    /// <returns>t_TYUBZ, sekcja V</returns>
    private t_TYUBZ ZZA_V()
    {
      t_TYUBZ result = new t_TYUBZ();

      result.p1 = FormularzZUS.KodTytuluUbezpieczenia(pozycjaFormularza.kodTytuluUb);

      return result;
    }

    /// <summary>
    /// Metoda tworzy dokumentu XML, sekcji VI, tj. znacznik "DOOU" formularza ZZA
    /// </summary>
    /// <returns>t_DOOU, sekcja VI</returns>
    private t_DOOU ZZA_VI()
    {
      t_DOOU result = new t_DOOU();
      ZUS_ZZA_Item item = pozycjaFormularza;
      // Titles starting with "24" go to voluntary insurance in section VII, so this
      // compulsory-insurance section is left without a date. A null kodTytuluUb throws here.
      if(pozycjaFormularza.kodTytuluUb.StartsWith("24"))
      {
        result.p1Specified = false;
        return result;
      }
      // When no compulsory-insurance date was given to the constructor, this field is still the
      // default DateTime, and the date is then left out.
      result.p1 = item.dataPowstaniaObowUBZdrow;
      result.p2 = item.kodNFZObow;

      result.p1Specified = (result.p1 != default(DateTime));

      return result;
    }

    /// <summary>
    /// Metoda tworzy dokumentu XML, sekcji VII, tj. znacznik "DODU" formularza ZZA
    /// </summary>
    /// <returns>t_DODU, sekcja VII</returns>
    private t_DODU ZZA_VII()
    {
      t_DODU result = new t_DODU();
      ZUS_ZZA_Item item = pozycjaFormularza;
      // This section is the mirror of section VI: it is filled only for titles starting with "24",
      // so exactly one of the two sections carries data. For example, a title of "2400xx" fills
      // section VII and leaves section VI empty.
      if(!pozycjaFormularza.kodTytuluUb.StartsWith("24"))
      {
        result.p1Specified = false;
        return result;
      }
      result.p1 = item.dataPowstaniaDobrUBZdrow;
      result.p2 = item.kodNFZDobr;

      result.p1Specified = (result.p1 != default(DateTime));

      return result;
    }

    /// <summary>
    /// Metoda tworzy dokumentu XML, sekcji VIII, tj. znacznik "Adres zamieszkania w miejscowości stałej" formularza ZZA
    /// </summary>
    /// <returns>t_ADZMAP, sekcja VIII</returns>
    private t_ADZMAP ZZA_VIII()
    {
      t_ADZMAP result = new t_ADZMAP();

      ZUS_ZZA_Item item = pozycjaFormularza;

      // Each postal code is passed to DajStr with 5 and each telephone number with 12. The dashes
      // were already stripped in the constructor, so "00-950" arrives as "00950".
      result.p1 = DajStr(item.kodPocztowySt, 5);
      result.p2 = DajStr(item.miejscowoscSt);
      result.p3 = DajStr(item.gminaSt);
      result.p4 = DajStr(item.ulicaSt);
      result.p5 = DajStr(item.nrDomuSt);
      result.p6 = DajStr(item.nrLokaluSt);
      result.p7 = DajStr(item.nrTelefonuSt, 12);
      result.p8 = DajStr(item.symbolPanstwa_KodSt);

      return result;
    }

    /// <summary>
    /// Metoda tworzy dokumentu XML, sekcji IX, tj. znacznik "Adres zamieszkania w kraju przebywania" formularza ZZA
    /// </summary>
    /// <returns>t_ADKRAP, sekcja IX</returns>
    private t_ADKRAP ZZA_IX()
    {
      t_ADKRAP result = new t_ADKRAP();

      ZUS_ZZA_Item item = pozycjaFormularza;

      result.p1 = DajStr(item.kodPocztowyZam, 5);
      result.p2 = DajStr(item.miejscowoscZam);
      result.p3 = DajStr(item.gminaZam);
      result.p4 = DajStr(item.ulicaZam);
      result.p5 = DajStr(item.nrDomuZam);
      result.p6 = DajStr(item.nrLokaluZam);
      result.p7 = DajStr(item.nrTelefonuZam, 12);
      result.p8 = DajStr(item.symbolPanstwa_KodZam);

      return result;
    }

    /// <summary>
    /// Metoda tworzy dokumentu XML, sekcji X, tj. znacznik "Adres do korespondencji" formularza ZZA
    /// </summary>
    /// <returns>t_ADKB, sekcja X</returns>
    private t_ADKB ZZA_X()
    {
      t_ADKB result = new t_ADKB();

      ZUS_ZZA_Item item = pozycjaFormularza;

      // The correspondence address has no commune field, so there is no p6. Fields p7 to p9 keep
      // their numbers, and p9 carries the e-mail address.
      result.p1 = DajStr(item.kodPocztowyKor, 5);
      result.p2 = DajStr(item.miejscowoscKor);
      result.p3 = DajStr(item.ulicaKor);
      result.p4 = DajStr(item.nrDomuKor);
      result.p5 = DajStr(item.nrLokaluKor);
      result.p7 = DajStr(item.nrTelefonuKor, 12);
      result.p8 = DajStr(item.symbolPanstwa_KodKor);
      result.p9 = DajStr(item.adresEmail);

      return result;
    }

    /// <summary>
    /// Metoda tworzy dokumentu XML, sekcji XI, tj. znacznik "OPL1" formularza ZZA
    /// </summary>
    /// <returns>t_OPL1, sekcja XI</returns>
    private t_OPL1 ZZA_XI()
    {
      return this.OPL1();
    }
  }


  /// <summary>
  /// Pozycja formularza ZZA - dane osoby zgłaszanej do ubezpieczenia zdrowotnego
  /// </summary>
  public class ZUS_ZZA_Item : FormularzZUS_Osoba
  {
    internal string imieDrugie;
    internal string nazwiskoRodowe;
    internal string obywatelstwo;
    internal string plec;
    internal string kodTytuluUb;
    internal DateTime dataPowstaniaObowUBZdrow;
    internal string kodNFZObow;
    internal DateTime dataPowstaniaDobrUBZdrow;
    internal string kodNFZDobr;
    internal string kodPocztowySt;
    internal string miejscowoscSt;
    internal string gminaSt;
    internal string ulicaSt;
    internal string nrDomuSt;
    internal string nrLokaluSt;
    internal string nrTelefonuSt;
    internal string symbolPanstwa_KodSt;
    internal string kodPocztowyZam;
    internal string miejscowoscZam;
    internal string gminaZam;
    internal string ulicaZam;
    internal string nrDomuZam;
    internal string nrLokaluZam;
    internal string nrTelefonuZam;
    internal string symbolPanstwa_KodZam;
    internal string kodPocztowyKor;
    internal string miejscowoscKor;
    internal string ulicaKor;
    internal string nrDomuKor;
    internal string nrLokaluKor;
    internal string nrTelefonuKor;
    internal string symbolPanstwa_KodKor;
    internal string adresEmail;

    /// <summary>
    /// Konstruktor
    /// </summary>
    public ZUS_ZZA_Item(string parPesel, string parNip, string parRodzajDokumentu, string parSeria_nrdokumentu,
      string parNazwisko, string parImiepierwsze, DateTime parDataUrodzenia,
      string parImiedrugie, string parNazwiskoRodowe, string parObywatelstwo, string parPlec, string parKodTytuluUb,
      DateTime? parDataPowstaniaObowUBZdrow, string parKodNFZObow,
      DateTime? parDataPowstaniaDobrUBZdrow, string parKodNFZDobrow,
      string parKodPocztowyStaly, string parMiejscowoscStaly, string parGminaStaly, string parUlicaStaly,
      string parNrDomuStaly, string parNrLokaluStaly, string parNrTelefonuStaly, string parSymbolPanstwa_KodStaly,
      string parKodPocztowyZamieszkania, string parMiejscowoscZamieszkania, string parGminaZamieszkania,
      string parUlicaZamieszkania, string parNrDomuZamieszkania, string parNrLokaluZamieszkania,
      string parNrTelefonuZamieszkania, string parSymbolPanstwa_KodZamieszkania,
      string parKodPocztowyKorespondencja, string parMiejscowoscKorespondencja, string parUlicaKorespondencja,
      string parNrDomuKorespondencja, string parNrLokaluKorespondencja, string parNrTelefonuKorespondencja,
      string parSymbolPanstwa_KodKorespondencja, string parAdresEmail)
    {
      this.pesel = parPesel;
      this.nip = parNip;
      this.rodzajDokumentu = parRodzajDokumentu;
      this.seria_nrDokumentu = parSeria_nrdokumentu;
      this.nazwisko = parNazwisko;
      this.imiePierwsze = parImiepierwsze;
      this.dataUrodzenia = parDataUrodzenia;

      this.imieDrugie = parImiedrugie;
      this.nazwiskoRodowe = parNazwiskoRodowe;
      this.obywatelstwo = parObywatelstwo;
      this.plec = parPlec;
      this.kodTytuluUb = parKodTytuluUb;
      // A null compulsory or voluntary insurance date leaves that field at the DateTime default
      // instead of throwing.
      if (parDataPowstaniaObowUBZdrow.HasValue)
        this.dataPowstaniaObowUBZdrow = parDataPowstaniaObowUBZdrow.Value;
      this.kodNFZObow = parKodNFZObow;
      if (parDataPowstaniaDobrUBZdrow.HasValue)
        this.dataPowstaniaDobrUBZdrow = parDataPowstaniaDobrUBZdrow.Value;
      this.kodNFZDobr = parKodNFZDobrow;

      // Dashes are stripped from all three postal codes here, and a null code throws. This means
      // all three address postal codes must be supplied, even as empty strings.
      this.kodPocztowySt = parKodPocztowyStaly.Replace("-", "");
      this.miejscowoscSt = parMiejscowoscStaly;
      this.gminaSt = parGminaStaly;
      this.ulicaSt = parUlicaStaly;
      this.nrDomuSt = parNrDomuStaly;
      this.nrLokaluSt = parNrLokaluStaly;
      this.nrTelefonuSt = parNrTelefonuStaly;
      this.symbolPanstwa_KodSt = parSymbolPanstwa_KodStaly;

      this.kodPocztowyZam = parKodPocztowyZamieszkania.Replace("-", "");
      this.miejscowoscZam = parMiejscowoscZamieszkania;
      this.gminaZam = parGminaZamieszkania;
      this.ulicaZam = parUlicaZamieszkania;
      this.nrDomuZam = parNrDomuZamieszkania;
      this.nrLokaluZam = parNrLokaluZamieszkania;
      this.nrTelefonuZam = parNrTelefonuZamieszkania;
      this.symbolPanstwa_KodZam = parSymbolPanstwa_KodZamieszkania;

      this.kodPocztowyKor = parKodPocztowyKorespondencja.Replace("-", "");
      this.miejscowoscKor = parMiejscowoscKorespondencja;
      this.ulicaKor = parUlicaKorespondencja;
      this.nrDomuKor = parNrDomuKorespondencja;
      this.nrLokaluKor = parNrLokaluKorespondencja;
      this.nrTelefonuKor = parNrTelefonuKorespondencja;
      this.symbolPanstwa_KodKor = parSymbolPanstwa_KodKorespondencja;
      this.adresEmail = parAdresEmail;
    }
  }
}
