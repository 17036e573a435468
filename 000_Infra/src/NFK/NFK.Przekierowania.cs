// NFK.dll: program szuka klas księgowości przez Assembly.LoadFile(BaseDirectory + "NFK.dll") i GetType.
// Klasy Infra.NFK są w Infra.dll (tam ustawia je start: SetBaza, SetUprawnienia), więc NFK.dll
// (NFK.csproj, stała NFK_DLL) tylko przekierowuje do nich typy; w Infra.dll ten plik jest pusty.
#if NFK_DLL
using System.Runtime.CompilerServices;

[assembly: TypeForwardedTo(typeof(Infra.NFK.FKDekrety))]
[assembly: TypeForwardedTo(typeof(Infra.NFK.FKDekretyWaluta))]
[assembly: TypeForwardedTo(typeof(Infra.NFK.FKDokKontrahenci))]
[assembly: TypeForwardedTo(typeof(Infra.NFK.FKDokNag))]
[assembly: TypeForwardedTo(typeof(Infra.NFK.FKDokNagWaluta))]
[assembly: TypeForwardedTo(typeof(Infra.NFK.FKDokPoz))]
[assembly: TypeForwardedTo(typeof(Infra.NFK.FKDokPozWaluta))]
[assembly: TypeForwardedTo(typeof(Infra.NFK.FKDokVat))]
[assembly: TypeForwardedTo(typeof(Infra.NFK.FKDokumenty))]
[assembly: TypeForwardedTo(typeof(Infra.NFK.FKDowNag))]
[assembly: TypeForwardedTo(typeof(Infra.NFK.FKGruntyOplaty))]
[assembly: TypeForwardedTo(typeof(Infra.NFK.FKGruntyRejestr))]
[assembly: TypeForwardedTo(typeof(Infra.NFK.FKParGlob))]
[assembly: TypeForwardedTo(typeof(Infra.NFK.FKParGrunty))]
[assembly: TypeForwardedTo(typeof(Infra.NFK.FKRDekrety))]
[assembly: TypeForwardedTo(typeof(Infra.NFK.FKRejestry))]
[assembly: TypeForwardedTo(typeof(Infra.NFK.FKRejestryDokumenty))]
[assembly: TypeForwardedTo(typeof(Infra.NFK.FKRejestryRodzaje))]
[assembly: TypeForwardedTo(typeof(Infra.NFK.FKRozrachTran))]
[assembly: TypeForwardedTo(typeof(Infra.NFK.FKTPKDefinicjaKonta))]
[assembly: TypeForwardedTo(typeof(Infra.NFK.FKTabela))]
[assembly: TypeForwardedTo(typeof(Infra.NFK.FKZrodloDanych))]
[assembly: TypeForwardedTo(typeof(Infra.NFK.Przelewy.CntrlPrzelewy))]
[assembly: TypeForwardedTo(typeof(Infra.NFK.Rejestry.CntrlRejestry))]
#endif
