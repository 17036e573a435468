// XInfra.dll: okno okresów (CntrlXOkresyRefleksja.OtworzOkresXInfra) szuka otwarcia okresu XInfra przez
// Assembly.LoadFile(BaseDirectory + "XInfra.dll") i GetType. Klasa jest w Infra.dll, więc XInfra.dll
// (XInfra.csproj, stała XINFRA_DLL) tylko przekierowuje do niej typ; w Infra.dll ten plik jest pusty.
#if XINFRA_DLL
using System.Runtime.CompilerServices;

[assembly: TypeForwardedTo(typeof(Infra.XInfra.OkresyObrachunkowe.CntrlOkresyObrachunkowe))]
#endif
