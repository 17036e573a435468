namespace Infra.KP.FormularzeZUS_2_1
{
  using System;
  using System.Collections.Generic;
  using System.Xml;


  using Infra.KP.ZUSKedu_2_1;


  /// <summary>
  /// Builds the ZCNA form, which lists family members, from an array of items. Only the first item
  /// supplies the III section and the file name, and every item becomes its own IV entry.
  /// </summary>
  public class ZUS_ZCNA : FormularzZUS
  {
    private ZUS_ZCNA_Item[] pozycjeFormularza;
    /// <summary>
    /// Konstruktor
    /// </summary>
    public ZUS_ZCNA()
    {}

    /// <summary>
    /// Metoda inicjuje zdefiniowane w zmiennych dane i sekwencyjnie realizuje wszystkie metody programu,
    /// tworzenia dokumentu formularza
    /// </summary>
    /// <param name="pozycjeFormularza">tablica osob, które powinny byc wypisane w formularzu</param>
    /// <param name="nrKolejny">Wartość informacyjna, określająca numer kolejny formularza, jako że reguly ZUS
    /// nie wymagaja numerów kolejnych, to zmmienna nie jest zapisywana do formularza</param>
    /// <param name="parDataDokumentu">data wystawienia dokumentu</param>
    /// <returns>XmlDocument, wygenerowany dokument wypełniający formularz ZCNA</returns>
    public XmlDocument TworzFormularz(ZUS_ZCNA_Item[] parPozycjeFormularza, int nrKolejny, DateTime parDataDokumentu)
    {
      // The section builders read this field rather than taking parameters, so it must be set
      // before ZCNA() runs. An instance therefore holds the data of the last form it built.
      pozycjeFormularza = parPozycjeFormularza;
      // dataDokumentu is set here so that the section builders called next can read it.
      this.dataDokumentu = parDataDokumentu;

      // The form object is the only entry in the Items array, so each call replaces whatever Kedu
      // held from an earlier call.
      this.Kedu.Items = ZCNA();

      System.Xml.Serialization.XmlSerializer xmlSerializer = new System.Xml.Serialization.XmlSerializer(
        typeof(Infra.KP.ZUSKedu_2_1.t_KEDU)
        );

      XmlDocument xDokument = new XmlDocument();

      // The form is serialised to memory and read back so that an XmlDocument can be passed to the
      // string cleaning step. Position must go back to 0, or the reader would start at the end of
      // the stream and find nothing.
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

      // Cleaning runs on the finished document, after all sections are filled and before the file
      // is written. The saved file and the returned document are therefore the cleaned version.
      xDokument = new WalidacjaXML().DajPoprawneStringi(xDokument);

      // The file name uses only the first item's surname and first name, trimmed, and the
      // sequence number in the batch. An empty array throws on pozycjeFormularza[0], and a null
      // surname or first name throws on Trim.
      xDokument.Save(

        this.katalogZapisu + "ZUS_ZCNA_" +
        pozycjeFormularza[0].nazwisko.Trim() + "_" + pozycjeFormularza[0].imiePierwsze.Trim() +
        "_" + nrKolejny + ".XML"
        );

      return xDokument;
    }


    /// <summary>
    /// Metoda tworzy kolejne sekcje dokumentu XML, zawierajacego informacje wynikowe
    /// </summary>
    /// <returns>Object[] sekcji dokumentu XML opisujacego Formularz ZCNA</returns>
    private object[] ZCNA()
    {
      // Only sections II, III, IV and VI are filled; no other section is set on the ZCNA object.
      t_ZCNA result = new t_ZCNA();

      result.II = ZCNA_II();
      result.III = ZCNA_III();
      result.IV = ZCNA_IV();
      result.VI = ZCNA_VI();

      return new object[1] { result };
    }



    /// <summary>
    /// Metoda tworzy dokumentu XML, sekcji II, tj. znacznik "DIPL" formularza ZCNA
    /// </summary>
    /// <returns>t_DIPL, sekcja II</returns>
    private t_DIPL ZCNA_II()
    {
      return this.DIPL();
    }


    /// <summary>
    /// Metoda tworzy dokumentu XML, sekcji III, tj. znacznik "DAU" formularza ZCNA
    /// </summary>
    /// <returns>t_DAU, sekcja III</returns>
    private t_DAU ZCNA_III()
    {
      // The DAU section comes straight from the first item, so every family member on this form is
      // recorded under the person in pozycjeFormularza[0].
      return pozycjeFormularza[0].DAU;
    }


    /// <summary>
    /// Metoda tworzy dokumentu XML, sekcji IV, tj. znacznik "DCRAP" formularza ZCNA
    /// </summary>
    /// <returns>t_DCRAP[], sekcja IV</returns>
    private t_DCRAP[] ZCNA_IV()
    {
      List<t_DCRAP> temp = new List<t_DCRAP>();

      // One IV entry is made per item, in array order. Duplicate items are not merged, so a
      // repeated item appears twice.
      foreach ( ZUS_ZCNA_Item item in pozycjeFormularza )
      {
        t_DCRAP result_item = new t_DCRAP();
        result_item.A = new t_DCRAP_A();

        result_item.A.p1 = DajStr(item.zgloszenie_wyrejestrowanie_A_P1);
        result_item.A.p2 = item.dataUzyskania_Utraty_A_P2;
        // PESEL is passed to DajStr with 11 and NIP with 10.
        result_item.A.p3 = DajStr(item.pesel_A_P3, 11);
        result_item.A.p4 = DajStr(item.nip_A_P4, 10);
        // The document kind is mapped through RodzDokum before DajStr.
        result_item.A.p5 = DajStr(RodzDokum(item.rodzajDokumentu_A_P5));
        // The series and number are written only when a document kind is present. Spaces and
        // dashes are removed first. A null seriaNrDokumentu_A_P6 throws here, but only when a
        // document kind was given.
        if( result_item.A.p5 != null && result_item.A.p5 != "" )
          result_item.A.p6 = DajStr(item.seriaNrDokumentu_A_P6.Replace(" ", "").Replace("-", ""));
        result_item.A.p7 = DajStr(item.nazwisko_A_P7);
        result_item.A.p8 = DajStr(item.imiePierwsze_A_P8);
        result_item.A.p9 = item.dataUrodzenia_A_P9;
        // The relationship and disability codes are mapped through their own helpers and not
        // through DajStr.
        result_item.A.p10 = KodStopniaPokrewienstwa(item.kodPokrewienstwa_A_P10);
        result_item.A.p11 = item.czyPozostajeWeWspolnymGospodarstwie_A_P11;
        result_item.A.p12 = KodStopniaNiepelnosprawnosci(item.kodNiepelnosprawnosci_A_P12);

        result_item.A.p2Specified = ( result_item.A.p2.Year > 1900 );
        // The birth date is emitted only when its year is after 1900, so an unset DateTime (year
        // 1) leaves the field out of the XML.
        result_item.A.p9Specified = ( result_item.A.p9.Year > 1900 );
        result_item.A.p11Specified = ( result_item.A.p11 != null );

        result_item.B = new t_DCRAP_B();

        result_item.B.p1 = DajStr(item.kodPocztowy_B_P1);
        result_item.B.p2 = DajStr(item.miejscowosc_B_P2);
        result_item.B.p3 = DajStr(item.gmina_B_P3);
        result_item.B.p4 = DajStr(item.ulica_B_P4);
        result_item.B.p5 = DajStr(item.nrDomu_B_P5);
        result_item.B.p6 = DajStr(item.nrLokalu_B_P6);
        result_item.B.p7 = DajStr(item.nrTelefonu_B_P7);
        result_item.B.p8 = DajStr(item.symbolPanstwa_KodPocztowy_B_P8);

        temp.Add(result_item);
      }

      return temp.ToArray();
    }



    /// <summary>
    /// Metoda tworzy dokumentu XML, sekcji VI, tj. znacznik "OPL1" formularza ZCNA
    /// </summary>
    /// <returns>t_OPL1, sekcja VI</returns>
    private t_OPL1 ZCNA_VI()
    {
      return this.OPL1();
    }



  }


  /// <summary>
  /// Pozycja formularza ZCNA - dane członka rodziny
  /// </summary>
  public class ZUS_ZCNA_Item : FormularzZUS_Osoba
  {
    internal string zgloszenie_wyrejestrowanie_A_P1;
    internal DateTime dataUzyskania_Utraty_A_P2;
    internal string pesel_A_P3;
    internal string nip_A_P4;
    internal string rodzajDokumentu_A_P5;
    internal string seriaNrDokumentu_A_P6;
    internal string nazwisko_A_P7;
    internal string imiePierwsze_A_P8;
    internal DateTime dataUrodzenia_A_P9;
    internal string kodPokrewienstwa_A_P10;
    internal bool czyPozostajeWeWspolnymGospodarstwie_A_P11;
    internal string kodNiepelnosprawnosci_A_P12;
    internal string kodPocztowy_B_P1;
    internal string miejscowosc_B_P2;
    internal string gmina_B_P3;
    internal string ulica_B_P4;
    internal string nrDomu_B_P5;
    internal string nrLokalu_B_P6;
    internal string nrTelefonu_B_P7;
    internal string symbolPanstwa_KodPocztowy_B_P8;

    /// <summary>
    /// Konstruktor
    /// </summary>
    public ZUS_ZCNA_Item(string parPesel, string parNip, string parRodzajDokumentu, string parSeria_nrdokumentu,
      string parNazwisko, string parImiepierwsze, DateTime parDataUrodzenia,
      string parZgloszenie_wyrejestrowanie_A_P1, DateTime parDataUzyskania_Utraty_A_P2, string parPesel_A_P3,
      string parNip_A_P4, string parRodzajDokumentu_A_P5, string parSeriaNrDokumentu_A_P6, string parNazwisko_A_P7,
      string parImiePierwsze_A_P8, DateTime parDataUrodzenia_A_P9, string parKodPokrewienstwa_A_P10,
      bool parCzyPozostajeWeWspolnymGospodarstwie_A_P11, string parKodNiepelnosprawnosci_A_P12,
      string parKodPocztowy_B_P1, string parMiejscowosc_B_P2, string parGmina_B_P3, string parUlica_B_P4,
      string parNrDomu_B_P5, string parNrLokalu_B_P6, string parNrTelefonu_B_P7, string parSymbolPanstwa_KodPocztowy_B_P8)
    {
      this.pesel = parPesel;
      this.nip = parNip;
      this.rodzajDokumentu = parRodzajDokumentu;
      this.seria_nrDokumentu = parSeria_nrdokumentu;
      this.nazwisko = parNazwisko;
      this.imiePierwsze = parImiepierwsze;
      this.dataUrodzenia = parDataUrodzenia;

      this.zgloszenie_wyrejestrowanie_A_P1 = parZgloszenie_wyrejestrowanie_A_P1;
      this.dataUzyskania_Utraty_A_P2 = parDataUzyskania_Utraty_A_P2;
      this.pesel_A_P3 = parPesel_A_P3;
      this.nip_A_P4 = parNip_A_P4;
      this.rodzajDokumentu_A_P5 = parRodzajDokumentu_A_P5;
      this.seriaNrDokumentu_A_P6 = parSeriaNrDokumentu_A_P6;
      this.nazwisko_A_P7 = parNazwisko_A_P7;
      this.imiePierwsze_A_P8 = parImiePierwsze_A_P8;
      this.dataUrodzenia_A_P9 = parDataUrodzenia_A_P9;
      this.kodPokrewienstwa_A_P10 = parKodPokrewienstwa_A_P10;
      this.czyPozostajeWeWspolnymGospodarstwie_A_P11 = parCzyPozostajeWeWspolnymGospodarstwie_A_P11;
      this.kodNiepelnosprawnosci_A_P12 = parKodNiepelnosprawnosci_A_P12;

      // Dashes are stripped from the postal code when the item is built, so a code given as
      // "00-950" is stored as "00950". A null postal code throws here.
      this.kodPocztowy_B_P1 = parKodPocztowy_B_P1.Replace("-", "");
      this.miejscowosc_B_P2 = parMiejscowosc_B_P2;
      this.gmina_B_P3 = parGmina_B_P3;
      this.ulica_B_P4 = parUlica_B_P4;
      this.nrDomu_B_P5 = parNrDomu_B_P5;
      this.nrLokalu_B_P6 = parNrLokalu_B_P6;
      this.nrTelefonu_B_P7 = parNrTelefonu_B_P7;
      this.symbolPanstwa_KodPocztowy_B_P8 = parSymbolPanstwa_KodPocztowy_B_P8;
    }
  }
}
