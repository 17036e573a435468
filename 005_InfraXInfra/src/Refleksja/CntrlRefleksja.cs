/*
 * Maps a short dictionary symbol to the code that handles that dictionary. The dispatchers branch
 * on the symbol's first character, and symbols starting with 'X' are matched in full. Each
 * dispatcher then opens a search dialog, shows the dictionary, builds one object from a key, or
 * fills a DataSet with all rows. Many handlers are reached by reflection, either in this class's
 * own assembly or in a DLL loaded by file name from the application base directory. Controller
 * handlers follow two steps: get a controller from the static DajUchwyt, passing the shared
 * permissions object, then invoke a named method on it. The I_ members accept newline-joined keys
 * and route them back through DajObiekt.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Data;
using System.Globalization;

using Infra.Standardy;
using Infra.Reflection;
using Infra.Bezpieczenstwo;
using Infra.XInfra.XKP;

namespace Infra.XInfra.Refleksja
{
		/// <summary>
		/// Na podstawie kodu slownika zwraca obiekt, szuka slownika, wywołuje w zależności od kodu parametry
		/// </summary>
		public class CntrlRefleksja : IKlasaDziedzinowa
		{
				/// <summary>
				/// Permissions object handed to every controller, constructor and DajUchwyt call
				/// below. It stays null when the parameterless constructor is used, and that null
				/// is then passed along as is.
				/// </summary>
				private Uprawnienia upr = null;

				/// <summary>
				/// Stores the permissions used for all later reflective calls; the instance keeps
				/// no other state.
				/// </summary>
				public CntrlRefleksja(Uprawnienia upr)
				{
						this.upr = upr;
				}

				/// <summary>
				/// Leaves upr null. Controllers reached through this instance therefore receive a
				/// null permissions argument.
				/// </summary>
				public CntrlRefleksja()
				{
				}

				/// <summary>
				/// <para>Szuka słownika.</para>
        /// Parametry: symKlasy wyznacza, którą klasę mamy wywołać (wybiera ona wyłącznie pierwszy znak; nazwa klasy musi mieć 1 do 3 znaków)
				/// informacja o słowniku
				/// </summary>
				public IKlasaDziedzinowa DajObiektSzukanie(string sySlow, IWin32Window oknoRodzica)
				{
						// Stays null for any symbol no case below handles, so the caller gets
						// null, not an exception.
						IKlasaDziedzinowa iRes = null;
						// The first character picks the family, so "KAB" and "K" both go to
						// DajKSzukanie. An empty string throws IndexOutOfRangeException here and a
						// null one throws NullReferenceException.
						switch (sySlow[0])
						{
								case 'K':
										iRes = DajKSzukanie(sySlow, oknoRodzica);
										break;
								// 'I' and 'R' symbols share one handler, which passes the full
								// symbol into the NFK controller.
								case 'I':
										iRes = DajIRSzukanie(sySlow, oknoRodzica);
										break;
								case 'R':
										iRes = DajIRSzukanie(sySlow, oknoRodzica);
										break;
								case 'O':
										iRes = DajOSzukanie(sySlow, oknoRodzica);
										break;
								case 'S':
										iRes = DajSSzukanie(sySlow, oknoRodzica);
										break;
								// Inside the 'X' family the whole string must match exactly. "XSZ"
								// reaches DajXSZSzukanie, but "XSZ1" or "xsz" matches nothing and
								// the method returns null.
								case 'X':
										switch (sySlow)
										{
												case "XUS":
														iRes = DajXUSSzukanie(oknoRodzica);
														break;
												// XKP reuses the 'O' path with its own symbol, so
												// both are served by the same menu controller
												// method.
												case "XKP":
														iRes = DajOSzukanie(sySlow, oknoRodzica);
														break;
												case "XSK":
														iRes = DajXSKSzukanie(oknoRodzica);
														break;
												case "XSS":
														iRes = DajXSSSzukanie(oknoRodzica);
														break;
												case "XSW":
														iRes = DajXSWSzukanie(oknoRodzica);
														break;
												case "XSZ":
														iRes = DajXSZSzukanie(oknoRodzica);
														break;
												case "XSM":
														iRes = DajXSMSzukanie(oknoRodzica);
														break;
												case "XST":
														iRes = DajXSTSzukanie(oknoRodzica);
														break;
												// XGA, XRA, XTA and XPA have no search dialog here;
												// they leave iRes null. They do have object and
												// full-table handlers further down.
												case "XGA":
														break;
												case "XRA":
														break;
												case "XTA":
														break;
												case "XPA":
														break;
												case "XMW":
														iRes = DajXMWSzukanie(oknoRodzica);
														break;
										}
										break;
						}
						return iRes;
				}

				/// <summary>
				/// The contractor controller takes an array of symbols, so the single symbol is
				/// wrapped in a one-element array.
				/// </summary>
				private IKlasaDziedzinowa DajKSzukanie(string sySlow, IWin32Window oknoRodzica)
				{
						CntrlXSlKth cntrl = CntrlXSlKth.DajUchwyt(upr);
						return cntrl.Szukaj(new string[] { sySlow }, oknoRodzica);
				}

				/// <summary>
				/// Symbols starting with 'S' are passed on whole to the XSlowSO controller's
				/// search.
				/// </summary>
				private IKlasaDziedzinowa DajSSzukanie(string sySlow, IWin32Window oknoRodzica)
				{
						CntrlXSlowSO cntrl = CntrlXSlowSO.DajUchwyt(upr);
						return cntrl.Szukaj(sySlow, oknoRodzica);
				}

				/// <summary>
				/// Loads NFK.dll from the base directory by concatenation, which relies on
				/// BaseDirectory ending with a path separator. The DajUchwyt overload taking
				/// (string, Uprawnienia) is chosen explicitly, so the controller is bound to this
				/// symbol before Szukaj runs.
				/// </summary>
				private IKlasaDziedzinowa DajIRSzukanie(string sySlow, IWin32Window oknoRodzica)
				{
						Assembly asm = Assembly.LoadFile(AppDomain.CurrentDomain.BaseDirectory + @"NFK.dll");
						Type type = asm.GetType(@"Infra.NFK.WykazAnalityk.CntrlXSlAnal");
						MethodInfo cntrlDajUchwyt = type.GetMethod("DajUchwyt", new Type[] { typeof(string), typeof(Uprawnienia) });
						// A null target is used because DajUchwyt is static. The returned
						// controller instance is the target of the second Invoke below.
						Object cntrlXSlAnal = cntrlDajUchwyt.Invoke(null, BindingFlags.InvokeMethod, new SimpleBinder(), new object[] { sySlow, upr }, CultureInfo.CurrentUICulture);

						cntrlDajUchwyt = type.GetMethod("Szukaj", new Type[] { typeof(IWin32Window) });
						// The `as` cast turns a null result or a result of another type into null,
						// with no exception.
						IKlasaDziedzinowa ret = cntrlDajUchwyt.Invoke(cntrlXSlAnal, BindingFlags.InvokeMethod, new SimpleBinder(), new object[] { oknoRodzica }, CultureInfo.CurrentUICulture) as IKlasaDziedzinowa;
						return ret;
				}

				/// <summary>
				/// The type is looked up in this class's own assembly. If the name is not found,
				/// GetType returns null and the next GetMethod call throws NullReferenceException.
				/// </summary>
				private IKlasaDziedzinowa DajOSzukanie(string sySlow, IWin32Window oknoRodzica)
				{
						Assembly asm = typeof(CntrlRefleksja).Assembly;
						Type type = asm.GetType(@"Infra.XInfra.OKPEWOS.CntrlOKPEWOSParWywolanieMenu");
						// GetMethod with no parameter types throws AmbiguousMatchException if the
						// type declares more than one DajUchwyt, so this relies on a single
						// overload.
						MethodInfo cntrlDajUchwyt = type.GetMethod("DajUchwyt");
						Object CtrlKPSlHYwT = cntrlDajUchwyt.Invoke(null, BindingFlags.InvokeMethod, new SimpleBinder(), new object[] { upr }, CultureInfo.CurrentUICulture);

						// XSLKOPSzukanie receives the full symbol, for example "O12" or "XKP", so
						// one controller method can serve every symbol in the 'O' family.
						cntrlDajUchwyt = type.GetMethod("XSLKOPSzukanie", new Type[] { typeof(string), typeof(IWin32Window) });
						IKlasaDziedzinowa ret = cntrlDajUchwyt.Invoke(CtrlKPSlHYwT, BindingFlags.InvokeMethod, new SimpleBinder(), new object[] { sySlow, oknoRodzica }, CultureInfo.CurrentUICulture) as IKlasaDziedzinowa;
						return ret;
				}

				/// <summary>
				/// The user dictionary needs no symbol; the controller from DajUchwyt opens its
				/// search directly.
				/// </summary>
				private IKlasaDziedzinowa DajXUSSzukanie(IWin32Window oknoRodzica)
				{
						CntrlXSlUS cntrl = CntrlXSlUS.DajUchwyt(upr);
						return cntrl.Szukaj(oknoRodzica);
				}

				/// <summary>
				/// The second call gets the current firm period, the parent window and a null third
				/// string argument. The period is read from CntrlXOkresy.okresFirmy at the moment
				/// of the call.
				/// </summary>
				private IKlasaDziedzinowa DajXSKSzukanie(IWin32Window oknoRodzica)
				{
						Assembly asm = typeof(CntrlRefleksja).Assembly;
						Type type = asm.GetType(@"Infra.KP.Slowniki.CtrlKPSlKOrg");
						MethodInfo cntrlDajUchwyt = type.GetMethod("DajUchwyt");
						Object ctrlKPSlKOrg = cntrlDajUchwyt.Invoke(null, BindingFlags.InvokeMethod, new SimpleBinder(), new object[] { upr }, CultureInfo.CurrentUICulture);

						cntrlDajUchwyt = type.GetMethod("WywolanieSlKOrgPomocZPelnaObsluga", new Type[] { typeof(int), typeof(IWin32Window), typeof(string) });
						// okresO is a static value shared across the program. Changing the active
						// period before this call changes which period the dialog searches.
						IKlasaDziedzinowa ret = cntrlDajUchwyt.Invoke(ctrlKPSlKOrg, BindingFlags.InvokeMethod, new SimpleBinder(), new object[] { CntrlXOkresy.okresFirmy.okresO, oknoRodzica, null }, CultureInfo.CurrentUICulture) as IKlasaDziedzinowa;
						return ret;
				}

				/// <summary>
				/// Same two-step pattern as the XSK search, but the help method takes only (int,
				/// IWin32Window), with no third string.
				/// </summary>
				private IKlasaDziedzinowa DajXSSSzukanie(IWin32Window oknoRodzica)
				{
						Assembly asm = typeof(CntrlRefleksja).Assembly;
						Type type = asm.GetType(@"Infra.KP.Slowniki.CtrlKPSlStPr");
						MethodInfo cntrlDajUchwyt = type.GetMethod("DajUchwyt");
						Object cntrlKPSlStPr = cntrlDajUchwyt.Invoke(null, BindingFlags.InvokeMethod, new SimpleBinder(), new object[] { upr }, CultureInfo.CurrentUICulture);

						cntrlDajUchwyt = type.GetMethod("WywolanieSlStPrPomocZPelnaObsluga", new Type[] { typeof(int), typeof(IWin32Window) });
						IKlasaDziedzinowa ret = cntrlDajUchwyt.Invoke(cntrlKPSlStPr, BindingFlags.InvokeMethod, new SimpleBinder(), new object[] { CntrlXOkresy.okresFirmy.okresO, oknoRodzica }, CultureInfo.CurrentUICulture) as IKlasaDziedzinowa;
						return ret;
				}

				/// <summary>
				/// Looks up CtrlKPSlSysPl with the same (int, IWin32Window, string) signature as
				/// the XSK search; the string argument is passed as null.
				/// </summary>
				private IKlasaDziedzinowa DajXSWSzukanie(IWin32Window oknoRodzica)
				{
						Assembly asm = typeof(CntrlRefleksja).Assembly;
						Type type = asm.GetType(@"Infra.KP.Slowniki.CtrlKPSlSysPl");
						MethodInfo cntrlDajUchwyt = type.GetMethod("DajUchwyt");
						Object ctrlKPSlHYwT = cntrlDajUchwyt.Invoke(null, BindingFlags.InvokeMethod, new SimpleBinder(), new object[] { upr }, CultureInfo.CurrentUICulture);

						cntrlDajUchwyt = type.GetMethod("WywolanieSlSysPlPomocZPelnaObsluga", new Type[] { typeof(int), typeof(IWin32Window), typeof(string) });
						IKlasaDziedzinowa ret = cntrlDajUchwyt.Invoke(ctrlKPSlHYwT, BindingFlags.InvokeMethod, new SimpleBinder(), new object[] { CntrlXOkresy.okresFirmy.okresO, oknoRodzica, null }, CultureInfo.CurrentUICulture) as IKlasaDziedzinowa;
						return ret;
				}

				/// <summary>
				/// Builds a fresh CntrlXZaklady with the permissions, not a DajUchwyt handle, and
				/// calls its Search.
				/// </summary>
				private IKlasaDziedzinowa DajXSZSzukanie(IWin32Window oknoRodzica)
				{
						CntrlXZaklady cntrl = new CntrlXZaklady(upr);
						return cntrl.Search(oknoRodzica);
				}

				/// <summary>
				/// Same load-and-invoke sequence as the 'I'/'R' search, but with Emat.dll and the
				/// parameterless-lookup DajUchwyt that takes only permissions.
				/// </summary>
				private IKlasaDziedzinowa DajXSMSzukanie(IWin32Window oknoRodzica)
				{
						Assembly asm = Assembly.LoadFile(AppDomain.CurrentDomain.BaseDirectory + @"Emat.dll");
						Type type = asm.GetType(@"Infra.NEM.CntrlEMMagazyny");
						MethodInfo cntrlDajUchwyt = type.GetMethod("DajUchwyt");
						Object CtrlKPSlHYwT = cntrlDajUchwyt.Invoke(null, BindingFlags.InvokeMethod, new SimpleBinder(), new object[] { upr }, CultureInfo.CurrentUICulture);

						cntrlDajUchwyt = type.GetMethod("Szukaj", new Type[] { typeof(IWin32Window) });
						IKlasaDziedzinowa ret = cntrlDajUchwyt.Invoke(CtrlKPSlHYwT, BindingFlags.InvokeMethod, new SimpleBinder(), new object[] { oknoRodzica }, CultureInfo.CurrentUICulture) as IKlasaDziedzinowa;
						return ret;
				}

				/// <summary>
				/// Passes the current firm period and the window to the help-mode method of
				/// CtrlKPSlMWyp; a non-IKlasaDziedzinowa result becomes null.
				/// </summary>
				private IKlasaDziedzinowa DajXMWSzukanie(IWin32Window oknoRodzica)
				{
						Assembly asm = typeof(CntrlRefleksja).Assembly;
						Type type = asm.GetType(@"Infra.KP.Slowniki.CtrlKPSlMWyp");
						MethodInfo cntrlDajUchwyt = type.GetMethod("DajUchwyt");
						Object CtrlKPSlHYwT = cntrlDajUchwyt.Invoke(null, BindingFlags.InvokeMethod, new SimpleBinder(), new object[] { upr }, CultureInfo.CurrentUICulture);

						cntrlDajUchwyt = type.GetMethod("WywolanieSlMWypPomocZPelnaObsluga", new Type[] { typeof(int), typeof(IWin32Window) });
						IKlasaDziedzinowa ret = cntrlDajUchwyt.Invoke(CtrlKPSlHYwT, BindingFlags.InvokeMethod, new SimpleBinder(), new object[] { CntrlXOkresy.okresFirmy.okresO, oknoRodzica }, CultureInfo.CurrentUICulture) as IKlasaDziedzinowa;
						return ret;
				}

				/// <summary>
				/// Builds a new CntrlXStanKosz per call, like the XSZ handler.
				/// </summary>
				private IKlasaDziedzinowa DajXSTSzukanie(IWin32Window oknoRodzica)
				{
						CntrlXStanKosz cntrl = new CntrlXStanKosz(upr);
						return cntrl.Szukaj(oknoRodzica);
				}

				/// <summary>
				/// A public entry point outside the symbol switch: a search over the
				/// CntrlKPSlRodzPrzy dictionary with no filter argument.
				/// </summary>
				public IKlasaDziedzinowa DajKPSlRodzPrzySzukanie(IWin32Window oknoRodzica)
				{
						Assembly asm = typeof(CntrlRefleksja).Assembly;
						Type type = asm.GetType(@"Infra.KP.Slowniki.CntrlKPSlRodzPrzy");
						MethodInfo cntrlDajUchwyt = type.GetMethod("DajUchwyt");
						Object CtrlKPSlHYwT = cntrlDajUchwyt.Invoke(null, BindingFlags.InvokeMethod, new SimpleBinder(), new object[] { upr }, CultureInfo.CurrentUICulture);

						cntrlDajUchwyt = type.GetMethod("Szukaj", new Type[] { typeof(IWin32Window) });
						IKlasaDziedzinowa ret = cntrlDajUchwyt.Invoke(CtrlKPSlHYwT, BindingFlags.InvokeMethod, new SimpleBinder(), new object[] { oknoRodzica }, CultureInfo.CurrentUICulture) as IKlasaDziedzinowa;
						return ret;
				}

				/// <summary>
				/// Overload that forwards kodPrzych to SzukajRodzajPrzych, so the search starts
				/// from a given income-kind code.
				/// </summary>
				public IKlasaDziedzinowa DajKPSlRodzPrzySzukanie(string kodPrzych, IWin32Window oknoRodzica)
				{
						Assembly asm = typeof(CntrlRefleksja).Assembly;
						Type type = asm.GetType(@"Infra.KP.Slowniki.CntrlKPSlRodzPrzy");
						MethodInfo cntrlDajUchwyt = type.GetMethod("DajUchwyt");
						Object CtrlKPSlHYwT = cntrlDajUchwyt.Invoke(null, BindingFlags.InvokeMethod, new SimpleBinder(), new object[] { upr }, CultureInfo.CurrentUICulture);

						cntrlDajUchwyt = type.GetMethod("SzukajRodzajPrzych", new Type[] { typeof(string), typeof(IWin32Window) });
						IKlasaDziedzinowa ret = cntrlDajUchwyt.Invoke(CtrlKPSlHYwT, BindingFlags.InvokeMethod, new SimpleBinder(), new object[] { kodPrzych, oknoRodzica }, CultureInfo.CurrentUICulture) as IKlasaDziedzinowa;
						return ret;
				}

				/// <summary>
				/// <para>Pokazuje słownik.</para>
        /// Parametry: symKlasy wyznacza, którą klasę mamy wywołać (wybiera ona wyłącznie pierwszy znak; nazwa klasy musi mieć 1 do 3 znaków)
				/// okienko, na którym wyświetla formualrz
				/// </summary>
				public void DajSlownik(string sySlow, IWin32Window oknoRodzica)
				{
						// Mirrors the search dispatch but returns nothing. Unmatched symbols,
						// including XGA, XRA, XTA and XPA, do nothing, and an empty symbol throws
						// IndexOutOfRangeException.
						switch (sySlow[0])
						{
								case 'K':
										DajKSlownik(sySlow, oknoRodzica);
										break;
								case 'I':
										DajIRSlownik(sySlow, oknoRodzica);
										break;
								case 'R':
										DajIRSlownik(sySlow, oknoRodzica);
										break;
								case 'O':
										DajOSlownik(sySlow, oknoRodzica);
										break;
								case 'S':
										DajSSlownik(sySlow, oknoRodzica);
										break;
								case 'X':
										switch (sySlow)
										{
												case "XUS":
														DajXUSSlownik(oknoRodzica);
														break;
												case "XKP":
														DajOSlownik(sySlow, oknoRodzica);
														break;
												case "XSK":
														DajXSKSlownik(oknoRodzica);
														break;
												case "XSS":
														DajXSSSlownik(oknoRodzica);
														break;
												case "XSW":
														DajXSWSlownik(oknoRodzica);
														break;
												case "XSZ":
														DajXSZSlownik(oknoRodzica);
														break;
												case "XSM":
														DajXSMSlownik(oknoRodzica);
														break;
												case "XST":
														DajXSTSlownik(oknoRodzica);
														break;
												case "XGA":
														break;
												case "XRA":
														break;
												case "XTA":
														break;
												case "XPA":
														break;
												case "XMW":
														DajXMWSlownik(oknoRodzica);
														break;
										}
										break;
						}
				}

				/// <summary>
				/// Like the search path, the contractor controller receives the symbol wrapped in a
				/// one-element array.
				/// </summary>
				private void DajKSlownik(string sySlow, IWin32Window oknoRodzica)
				{
						CntrlXSlKth cntrl = CntrlXSlKth.DajUchwyt(upr);
						cntrl.PokazSlownik(new string[] { sySlow }, oknoRodzica);
				}

				/// <summary>
				/// Creates the NFK controller bound to the symbol and calls its PokazSlownik; any
				/// return value is discarded.
				/// </summary>
				private void DajIRSlownik(string sySlow, IWin32Window oknoRodzica)
				{
						Assembly asm = Assembly.LoadFile(AppDomain.CurrentDomain.BaseDirectory + @"NFK.dll");
						Type type = asm.GetType(@"Infra.NFK.WykazAnalityk.CntrlXSlAnal");
						MethodInfo cntrlDajUchwyt = type.GetMethod("DajUchwyt", new Type[] { typeof(string), typeof(Uprawnienia) });
						Object cntrlXSlAnal = cntrlDajUchwyt.Invoke(null, BindingFlags.InvokeMethod, new SimpleBinder(), new object[] { sySlow, upr }, CultureInfo.CurrentUICulture);

						cntrlDajUchwyt = type.GetMethod("PokazSlownik", new Type[] { typeof(IWin32Window) });
						cntrlDajUchwyt.Invoke(cntrlXSlAnal, BindingFlags.InvokeMethod, new SimpleBinder(), new object[] { oknoRodzica }, CultureInfo.CurrentUICulture);
				}

				/// <summary>
				/// XSLKOP is the display counterpart of XSLKOPSzukanie and takes the same (string,
				/// IWin32Window) arguments.
				/// </summary>
				private void DajOSlownik(string sySlow, IWin32Window oknoRodzica)
				{
						Assembly asm = typeof(CntrlRefleksja).Assembly;
						Type type = asm.GetType(@"Infra.XInfra.OKPEWOS.CntrlOKPEWOSParWywolanieMenu");
						MethodInfo cntrlDajUchwyt = type.GetMethod("DajUchwyt");
						Object CtrlKPSlHYwT = cntrlDajUchwyt.Invoke(null, BindingFlags.InvokeMethod, new SimpleBinder(), new object[] { upr }, CultureInfo.CurrentUICulture);

						cntrlDajUchwyt = type.GetMethod("XSLKOP", new Type[] { typeof(string), typeof(IWin32Window) });
						cntrlDajUchwyt.Invoke(CtrlKPSlHYwT, BindingFlags.InvokeMethod, new SimpleBinder(), new object[] { sySlow, oknoRodzica }, CultureInfo.CurrentUICulture);
				}

				private void DajSSlownik(string sySlow, IWin32Window oknoRodzica)
				{
						CntrlXSlowSO cntrl = CntrlXSlowSO.DajUchwyt(upr);
						cntrl.PokazSlownik(sySlow, oknoRodzica);
				}

				private void DajXUSSlownik(IWin32Window oknoRodzica)
				{
						CntrlXSlUS cntrl = CntrlXSlUS.DajUchwyt(upr);
						// Passes true as the first argument of the user dictionary's PokazSlownik.
						cntrl.PokazSlownik(true, oknoRodzica);
				}

				/// <summary>
				/// The full-handling display method takes only the parent window. Unlike the XSK
				/// search, it gets no period argument.
				/// </summary>
				private void DajXSKSlownik(IWin32Window oknoRodzica)
				{
						Assembly asm = typeof(CntrlRefleksja).Assembly;
						Type type = asm.GetType(@"Infra.KP.Slowniki.CtrlKPSlKOrg");
						MethodInfo cntrlDajUchwyt = type.GetMethod("DajUchwyt");
						Object CtrlKPSlHYwT = cntrlDajUchwyt.Invoke(null, BindingFlags.InvokeMethod, new SimpleBinder(), new object[] { upr }, CultureInfo.CurrentUICulture);

						cntrlDajUchwyt = type.GetMethod("WywolanieSlKOrgPelnaObsluga", new Type[] { typeof(IWin32Window) });
						cntrlDajUchwyt.Invoke(CtrlKPSlHYwT, BindingFlags.InvokeMethod, new SimpleBinder(), new object[] { oknoRodzica }, CultureInfo.CurrentUICulture);
				}

				/// <summary>
				/// Display counterpart of DajXSSSzukanie; it calls the full-handling method with
				/// only the window.
				/// </summary>
				private void DajXSSSlownik(IWin32Window oknoRodzica)
				{
						Assembly asm = typeof(CntrlRefleksja).Assembly;
						Type type = asm.GetType(@"Infra.KP.Slowniki.CtrlKPSlStPr");
						MethodInfo cntrlDajUchwyt = type.GetMethod("DajUchwyt");
						Object cntrlKPSlStPr = cntrlDajUchwyt.Invoke(null, BindingFlags.InvokeMethod, new SimpleBinder(), new object[] { upr }, CultureInfo.CurrentUICulture);

						cntrlDajUchwyt = type.GetMethod("WywolanieSlStPrPelnaObsluga", new Type[] { typeof(IWin32Window) });
						cntrlDajUchwyt.Invoke(cntrlKPSlStPr, BindingFlags.InvokeMethod, new SimpleBinder(), new object[] { oknoRodzica }, CultureInfo.CurrentUICulture);
				}

				/// <summary>
				/// Display counterpart of DajXSWSzukanie; only the window is passed.
				/// </summary>
				private void DajXSWSlownik(IWin32Window oknoRodzica)
				{
						Assembly asm = typeof(CntrlRefleksja).Assembly;
						Type type = asm.GetType(@"Infra.KP.Slowniki.CtrlKPSlSysPl");
						MethodInfo cntrlDajUchwyt = type.GetMethod("DajUchwyt");
						Object CtrlKPSlHYwT = cntrlDajUchwyt.Invoke(null, BindingFlags.InvokeMethod, new SimpleBinder(), new object[] { upr }, CultureInfo.CurrentUICulture);

						cntrlDajUchwyt = type.GetMethod("WywolanieSlSysPlPelnaObsluga", new Type[] { typeof(IWin32Window) });
						cntrlDajUchwyt.Invoke(CtrlKPSlHYwT, BindingFlags.InvokeMethod, new SimpleBinder(), new object[] { oknoRodzica }, CultureInfo.CurrentUICulture);
				}

				private void DajXSZSlownik(IWin32Window oknoRodzica)
				{
						CntrlXZaklady cntrl = new CntrlXZaklady(upr);
						cntrl.PokazSlownik(oknoRodzica);
				}

				/// <summary>
				/// Loads the warehouse controller from emat.dll and shows its dictionary modally to
				/// the given window's owner chain, with the result discarded.
				/// </summary>
				private void DajXSMSlownik(IWin32Window oknoRodzica)
				{
						Assembly asm = Assembly.LoadFile(AppDomain.CurrentDomain.BaseDirectory + @"emat.dll");
						Type type = asm.GetType(@"Infra.NEM.CntrlEMMagazyny");
						MethodInfo cntrlDajUchwyt = type.GetMethod("DajUchwyt");
						Object CtrlKPSlHYwT = cntrlDajUchwyt.Invoke(null, BindingFlags.InvokeMethod, new SimpleBinder(), new object[] { upr }, CultureInfo.CurrentUICulture);

						cntrlDajUchwyt = type.GetMethod("PokazSlownik", new Type[] { typeof(IWin32Window) });
						cntrlDajUchwyt.Invoke(CtrlKPSlHYwT, BindingFlags.InvokeMethod, new SimpleBinder(), new object[] { oknoRodzica }, CultureInfo.CurrentUICulture);
				}

				/// <summary>
				/// Display counterpart of DajXMWSzukanie; only the window is passed.
				/// </summary>
				private void DajXMWSlownik(IWin32Window oknoRodzica)
				{
						Assembly asm = typeof(CntrlRefleksja).Assembly;
						Type type = asm.GetType(@"Infra.KP.Slowniki.CtrlKPSlMWyp");
						MethodInfo cntrlDajUchwyt = type.GetMethod("DajUchwyt");
						Object CtrlKPSlHYwT = cntrlDajUchwyt.Invoke(null, BindingFlags.InvokeMethod, new SimpleBinder(), new object[] { upr }, CultureInfo.CurrentUICulture);

						cntrlDajUchwyt = type.GetMethod("WywolanieSlMWypPelnaObsluga", new Type[] { typeof(IWin32Window) });
						cntrlDajUchwyt.Invoke(CtrlKPSlHYwT, BindingFlags.InvokeMethod, new SimpleBinder(), new object[] { oknoRodzica }, CultureInfo.CurrentUICulture);
				}

				private void DajXSTSlownik(IWin32Window oknoRodzica)
				{
						CntrlXStanKosz cntrl = new CntrlXStanKosz(upr);
						cntrl.PokazSlownik(oknoRodzica);
				}

				/// <summary>
				/// <para>Zwraca nowy obiekt określonego słownika.</para>
        /// Parametry: symKlasy wyznacza, którą klasę mamy wywołać (wybiera ona wyłącznie pierwszy znak; nazwa klasy musi mieć 1 do 3 znaków)
				/// informacja o słowniku
				/// </summary>
				public IKlasaDziedzinowa DajObiekt(string sySlow, string klucz)
				{
						// Uses the period that is current in CntrlXOkresy.okresFirmy when the call
						// is made.
						return DajObiekt(sySlow, klucz, CntrlXOkresy.okresFirmy.okresO);
				}

				/// <summary>
				/// <para>Zwraca nowy obiekt określonego słownika.</para>
        /// Parametry: symKlasy wyznacza, którą klasę mamy wywołać (wybiera ona wyłącznie pierwszy znak; nazwa klasy musi mieć 1 do 3 znaków)
				/// informacja o słowniku
				/// </summary>
				public IKlasaDziedzinowa DajObiekt(string sySlow, string klucz, int okresO)
				{
						// Null is returned for any unhandled symbol. This is the value
						// I_SprawdzPoprawnosc treats as "invalid key".
						IKlasaDziedzinowa iRes = null;
						// Handles more 'X' codes than search or display do: XGA, XRA, XTA, XPA and
						// XFP also yield objects here. Handlers for 'K', 'O', XUS, XKP, XSK, XSS,
						// XSW, XMW and XFP ignore okresO.
						switch (sySlow[0])
						{
								case 'K':
										iRes = DajK(klucz, sySlow);
										break;
								case 'I':
										iRes = DajIR(klucz, sySlow, okresO);
										break;
								case 'R':
										iRes = DajIR(klucz, sySlow, okresO);
										break;
								case 'O':
										// 'O' symbols and XKP both go to DajOXKP, which requires a
										// numeric key.
										iRes = DajOXKP(klucz, sySlow);
										break;
								case 'S':
										iRes = DajS(klucz, sySlow, okresO);
										break;
								case 'X':
										switch (sySlow)
										{
												case "XUS":
														iRes = DajXUS(klucz);
														break;
												case "XKP":
														iRes = DajOXKP(klucz, sySlow);
														break;
												case "XSK":
														iRes = DajXSK(klucz, sySlow);
														break;
												case "XSS":
														iRes = DajXSS(klucz, sySlow);
														break;
												case "XSW":
														iRes = DajXSW(klucz, sySlow);
														break;
												case "XSZ":
														iRes = DajXSZ(klucz, sySlow, okresO);
														break;
												case "XSM":
														iRes = DajXSM(klucz, sySlow, okresO);
														break;
												case "XST":
														iRes = DajXST(klucz, sySlow, okresO);
														break;
												case "XGA":
														iRes = DajXGA(klucz, sySlow, okresO);
														break;
												case "XRA":
														iRes = DajXRA(klucz, sySlow, okresO);
														break;
												case "XTA":
														iRes = DajXTA(klucz, sySlow, okresO);
														break;
												case "XPA":
														iRes = DajXPA(klucz, sySlow, okresO);
														break;
												case "XMW":
														iRes = DajXMW(klucz, sySlow);
														break;
												case "XFP":
														iRes = DajXFP(klucz);
														break;
										}
										break;
						}
						return iRes;
				}

				/// <summary>
				/// XSlKth.DajObiekt takes the symbol first and the key second, which is the reverse
				/// of this helper's own parameter order.
				/// </summary>
				private IKlasaDziedzinowa DajK(string klucz, string sySlow)
				{
						return XSlKth.DajObiekt(sySlow, klucz);
				}

				/// <summary>
				/// Analytics lookups are scoped by period, symbol and key, in that order.
				/// </summary>
				private IKlasaDziedzinowa DajIR(string klucz, string sySlow, int okresO)
				{
						return XSlAnal.DajObiekt(okresO, sySlow, klucz);
				}

				private IKlasaDziedzinowa DajOXKP(string klucz, string sySlow)
				{
						// int.Parse uses the current culture and throws FormatException for a
						// non-numeric key such as "A1", and ArgumentNullException for null.
						return XKOP.DajObiekt(sySlow, int.Parse(klucz));
				}

				/// <summary>
				/// Note the argument order: symbol, period, key.
				/// </summary>
				private IKlasaDziedzinowa DajS(string klucz, string sySlow, int okresO)
				{
						return XSlowSO.DajObiekt(sySlow, okresO, klucz);
				}

				private IKlasaDziedzinowa DajXUS(string klucz)
				{
						return XSlUS.DajObiekt(klucz);
				}

				/// <summary>
				/// Creates an empty KPSlKOrg with its parameterless constructor and asks it to load
				/// itself from a composite key. For symbol "XSK" and key "12" the key passed is
				/// "XSK\n12".
				/// </summary>
				private IKlasaDziedzinowa DajXSK(string klucz, string sySlow)
				{
						Assembly asm = typeof(CntrlRefleksja).Assembly;
						Type type = asm.GetType(@"Infra.KP.Slowniki.KPSlKOrg");
						ConstructorInfo konstruktor = type.GetConstructor(new Type[] { });

						// If the created object does not implement IKlasaDziedzinowa, iRes is null
						// and the next line throws NullReferenceException.
						IKlasaDziedzinowa iRes = konstruktor.Invoke(new object[] { }) as IKlasaDziedzinowa;

						return iRes.I_PobierzObiekt(sySlow + "\n" + klucz);
				}

				/// <summary>
				/// Same construct-then-load sequence for KPSlStPr, with the key "symbol\nkey".
				/// </summary>
				private IKlasaDziedzinowa DajXSS(string klucz, string sySlow)
				{
						Assembly asm = typeof(CntrlRefleksja).Assembly;
						Type type = asm.GetType(@"Infra.KP.Slowniki.KPSlStPr");
						ConstructorInfo konstruktor = type.GetConstructor(new Type[] { });

						IKlasaDziedzinowa iRes = konstruktor.Invoke(new object[] { }) as IKlasaDziedzinowa;

						return iRes.I_PobierzObiekt(sySlow + "\n" + klucz);
				}

				/// <summary>
				/// Same construct-then-load sequence for KPSlSysPl, with the key "symbol\nkey".
				/// </summary>
				private IKlasaDziedzinowa DajXSW(string klucz, string sySlow)
				{
						Assembly asm = typeof(CntrlRefleksja).Assembly;
						Type type = asm.GetType(@"Infra.KP.Slowniki.KPSlSysPl");
						ConstructorInfo konstruktor = type.GetConstructor(new Type[] { });

						IKlasaDziedzinowa iRes = konstruktor.Invoke(new object[] { }) as IKlasaDziedzinowa;

						return iRes.I_PobierzObiekt(sySlow + "\n" + klucz);
				}

				/// <summary>
				/// Plant objects are looked up by period and key only.
				/// </summary>
				private IKlasaDziedzinowa DajXSZ(string klucz, string sySlow, int okresO)
				{
						return XZaklady.DajObiekt(okresO, klucz);
				}

				private IKlasaDziedzinowa DajXSM(string klucz, string sySlow, int okresO)
				{
						// Emat types are keyed by period instead of symbol. With okresO 3 and
						// klucz "M1" the loader receives "3\nM1".
						Assembly asm = Assembly.LoadFile(AppDomain.CurrentDomain.BaseDirectory + @"emat.dll");
						Type type = asm.GetType(@"Infra.NEM.EMMagazyny");
						ConstructorInfo konstruktor = type.GetConstructor(new Type[] { });

						IKlasaDziedzinowa iRes = konstruktor.Invoke(new object[] { }) as IKlasaDziedzinowa;

						return iRes.I_PobierzObiekt(okresO.ToString() + "\n" + klucz);
				}

				/// <summary>
				/// Cost-state objects are looked up by period and key only.
				/// </summary>
				private IKlasaDziedzinowa DajXST(string klucz, string sySlow, int okresO)
				{
						return XStanKosz.DajObiekt(okresO, klucz);
				}

				/// <summary>
				/// Assortment group object built from emat.dll with a "period\nkey" composite key.
				/// </summary>
				private IKlasaDziedzinowa DajXGA(string klucz, string sySlow, int okresO)
				{
						Assembly asm = Assembly.LoadFile(AppDomain.CurrentDomain.BaseDirectory + @"emat.dll");
						Type type = asm.GetType(@"Infra.NEM.EMGrAsort");
						ConstructorInfo konstruktor = type.GetConstructor(new Type[] { });

						IKlasaDziedzinowa iRes = konstruktor.Invoke(new object[] { }) as IKlasaDziedzinowa;

						return iRes.I_PobierzObiekt(okresO.ToString() + "\n" + klucz);
				}

				/// <summary>
				/// Same pattern for EMRoAsort: a parameterless constructor, then I_PobierzObiekt
				/// with "period\nkey".
				/// </summary>
				private IKlasaDziedzinowa DajXRA(string klucz, string sySlow, int okresO)
				{
						Assembly asm = Assembly.LoadFile(AppDomain.CurrentDomain.BaseDirectory + @"emat.dll");
						Type type = asm.GetType(@"Infra.NEM.EMRoAsort");
						ConstructorInfo konstruktor = type.GetConstructor(new Type[] { });

						IKlasaDziedzinowa iRes = konstruktor.Invoke(new object[] { }) as IKlasaDziedzinowa;

						return iRes.I_PobierzObiekt(okresO.ToString() + "\n" + klucz);
				}

				/// <summary>
				/// Same pattern for EMTypyAsort with "period\nkey".
				/// </summary>
				private IKlasaDziedzinowa DajXTA(string klucz, string sySlow, int okresO)
				{
						Assembly asm = Assembly.LoadFile(AppDomain.CurrentDomain.BaseDirectory + @"emat.dll");
						Type type = asm.GetType(@"Infra.NEM.EMTypyAsort");
						ConstructorInfo konstruktor = type.GetConstructor(new Type[] { });

						IKlasaDziedzinowa iRes = konstruktor.Invoke(new object[] { }) as IKlasaDziedzinowa;

						return iRes.I_PobierzObiekt(okresO.ToString() + "\n" + klucz);
				}

				/// <summary>
				/// Same pattern for EMParRoAsort with "period\nkey".
				/// </summary>
				private IKlasaDziedzinowa DajXPA(string klucz, string sySlow, int okresO)
				{
						Assembly asm = Assembly.LoadFile(AppDomain.CurrentDomain.BaseDirectory + @"emat.dll");
						Type type = asm.GetType(@"Infra.NEM.EMParRoAsort");
						ConstructorInfo konstruktor = type.GetConstructor(new Type[] { });

						IKlasaDziedzinowa iRes = konstruktor.Invoke(new object[] { }) as IKlasaDziedzinowa;

						return iRes.I_PobierzObiekt(okresO.ToString() + "\n" + klucz);
				}

				/// <summary>
				/// KPSlMWyp is loaded from the bare key, with no symbol or period prefix.
				/// </summary>
				private IKlasaDziedzinowa DajXMW(string klucz, string sySlow)
				{
						Assembly asm = typeof(CntrlRefleksja).Assembly;
						Type type = asm.GetType(@"Infra.KP.Slowniki.KPSlMWyp");
						ConstructorInfo konstruktor = type.GetConstructor(new Type[] { });

						IKlasaDziedzinowa iRes = konstruktor.Invoke(new object[] { }) as IKlasaDziedzinowa;

						return iRes.I_PobierzObiekt(klucz);
				}

				/// <summary>
				/// Legal forms come from a static lookup that takes only the key.
				/// </summary>
				private IKlasaDziedzinowa DajXFP(string klucz)
				{
						return XFormyPrawne.DajXFormyPrawne(klucz);
				}

				/// <summary>
				/// <para>Pobiera z DataSetXInfra wszystkie potrzebne informacje.</para>
        /// Parametry: symKlasy wyznacza, którą klasę mamy wywołać (wybiera ona wyłącznie pierwszy znak; nazwa klasy musi mieć 1 do 3 znaków)
				/// </summary>
				public DataTable DajWszystko(string sySlow)
				{
						// The helpers fill this DataSet in place. Their return values are ignored,
						// and the method relies on the first table they add.
						DataSet ds = new DataSet(); // tworzymy nowy DataSet
						// Same symbol routing as DajObiekt, including XFP, so every symbol that
						// yields an object can also yield its full table.
						switch (sySlow[0])
						{
								case 'K':
										DajWszystkoK(sySlow, ds);
										break;
								case 'I':
										DajWszystkoIR(sySlow, ds);
										break;
								case 'R':
										DajWszystkoIR(sySlow, ds);
										break;
								case 'O':
										DajWszystkoOXKP(sySlow, ds);
										break;
								case 'S':
										DajWszystkoS(sySlow, ds);
										break;
								case 'X':
										switch (sySlow)
										{
												case "XUS":
														DajWszystkoXUS(sySlow, ds);
														break;
												case "XKP":
														DajWszystkoOXKP(sySlow, ds);
														break;
												case "XSK":
														DajWszystkoXSK(sySlow, ds);
														break;
												case "XSS":
														DajWszystkoXSS(sySlow, ds);
														break;
												case "XSW":
														DajWszystkoXSW(sySlow, ds);
														break;
												case "XSZ":
														DajWszystkoXSZ(sySlow, ds);
														break;
												case "XSM":
														DajWszystkoXSM(sySlow, ds);
														break;
												case "XST":
														DajWszystkoXST(sySlow, ds);
														break;
												case "XGA":
														DajWszystkoXGA(sySlow, ds);
														break;
												case "XRA":
														DajWszystkoXRA(sySlow, ds);
														break;
												case "XTA":
														DajWszystkoXTA(sySlow, ds);
														break;
												case "XPA":
														DajWszystkoXPA(sySlow, ds);
														break;
												case "XMW":
														DajWszystkoXMW(sySlow, ds);
														break;
												case "XFP":
														DajWszystkoXFP(sySlow, ds);
														break;
										}
										break;
						}
						// When the symbol matches no case, no table is added and this index
						// throws, unlike the other dispatchers, which return null or do nothing.
						return ds.Tables[0];
				}

				/// <summary>
				/// Compiled-in dictionary types are created directly and fill the DataSet through
				/// DajWszystkoOkresO with the symbol.
				/// </summary>
				private DataSet DajWszystkoK(string sySlow, DataSet ds)
				{
						XSlKth iRes = new XSlKth();
						return iRes.DajWszystkoOkresO(ds, sySlow);
				}

				private DataSet DajWszystkoIR(string sySlow, DataSet ds)
				{
						XSlAnal iRes = new XSlAnal();
						return iRes.DajWszystkoOkresO(ds, sySlow);
				}

				private DataSet DajWszystkoOXKP(string sySlow, DataSet ds)
				{
						XKOP iRes = new XKOP();
						return iRes.DajWszystkoOkresO(ds, sySlow);
				}

				private DataSet DajWszystkoS(string sySlow, DataSet ds)
				{
						XSlowSO iRes = new XSlowSO();
						return iRes.DajWszystkoOkresO(ds, sySlow);
				}

				private DataSet DajWszystkoXUS(string sySlow, DataSet ds)
				{
						XSlUS iRes = new XSlUS();
						return iRes.DajWszystkoOkresO(ds, sySlow);
				}

				/// <summary>
				/// Reflection-created types are cast to IDajWszystko. A type that does not
				/// implement it gives null and a NullReferenceException on the next line.
				/// </summary>
				private DataSet DajWszystkoXSK(string sySlow, DataSet ds)
				{
						Assembly asm = typeof(CntrlRefleksja).Assembly;
						Type type = asm.GetType(@"Infra.KP.Slowniki.KPSlKOrg");
						ConstructorInfo konstruktor = type.GetConstructor(new Type[] { });

						IDajWszystko iRes = konstruktor.Invoke(new object[] { }) as IDajWszystko;
						return iRes.DajWszystkoOkresO(ds, sySlow);
				}

				private DataSet DajWszystkoXSS(string sySlow, DataSet ds)
				{
						Assembly asm = typeof(CntrlRefleksja).Assembly;
						Type type = asm.GetType(@"Infra.KP.Slowniki.KPSlStPr");
						ConstructorInfo konstruktor = type.GetConstructor(new Type[] { });

						IDajWszystko iRes = konstruktor.Invoke(new object[] { }) as IDajWszystko;
						return iRes.DajWszystkoOkresO(ds, sySlow);
				}

				private DataSet DajWszystkoXSW(string sySlow, DataSet ds)
				{
						Assembly asm = typeof(CntrlRefleksja).Assembly;
						Type type = asm.GetType(@"Infra.KP.Slowniki.KPSlSysPl");
						ConstructorInfo konstruktor = type.GetConstructor(new Type[] { });

						IDajWszystko iRes = konstruktor.Invoke(new object[] { }) as IDajWszystko;
						return iRes.DajWszystkoOkresO(ds, sySlow);
				}

				private DataSet DajWszystkoXSZ(string sySlow, DataSet ds)
				{
						XZaklady iRes = new XZaklady();
						return iRes.DajWszystkoOkresO(ds, sySlow);
				}

				/// <summary>
				/// Emat types are also filled with the symbol, not the period, even though their
				/// object keys use the period.
				/// </summary>
				private DataSet DajWszystkoXSM(string sySlow, DataSet ds)
				{
						Assembly asm = Assembly.LoadFile(AppDomain.CurrentDomain.BaseDirectory + @"emat.dll");
						Type type = asm.GetType(@"Infra.NEM.EMMagazyny");
						ConstructorInfo konstruktor = type.GetConstructor(new Type[] { });

						IDajWszystko iRes = konstruktor.Invoke(new object[] { }) as IDajWszystko;
						return iRes.DajWszystkoOkresO(ds, sySlow);
				}

				private DataSet DajWszystkoXST(string sySlow, DataSet ds)
				{
						XStanKosz iRes = new XStanKosz();
						return iRes.DajWszystkoOkresO(ds, sySlow);
				}

				private DataSet DajWszystkoXGA(string sySlow, DataSet ds)
				{
						Assembly asm = Assembly.LoadFile(AppDomain.CurrentDomain.BaseDirectory + @"emat.dll");
						Type type = asm.GetType(@"Infra.NEM.EMGrAsort");
						ConstructorInfo konstruktor = type.GetConstructor(new Type[] { });

						IDajWszystko iRes = konstruktor.Invoke(new object[] { }) as IDajWszystko;
						return iRes.DajWszystkoOkresO(ds, sySlow);
				}

				private DataSet DajWszystkoXRA(string sySlow, DataSet ds)
				{
						Assembly asm = Assembly.LoadFile(AppDomain.CurrentDomain.BaseDirectory + @"emat.dll");
						Type type = asm.GetType(@"Infra.NEM.EMRoAsort");
						ConstructorInfo konstruktor = type.GetConstructor(new Type[] { });

						IDajWszystko iRes = konstruktor.Invoke(new object[] { }) as IDajWszystko;
						return iRes.DajWszystkoOkresO(ds, sySlow);
				}

				private DataSet DajWszystkoXTA(string sySlow, DataSet ds)
				{
						Assembly asm = Assembly.LoadFile(AppDomain.CurrentDomain.BaseDirectory + @"emat.dll");
						Type type = asm.GetType(@"Infra.NEM.EMTypyAsort");
						ConstructorInfo konstruktor = type.GetConstructor(new Type[] { });

						IDajWszystko iRes = konstruktor.Invoke(new object[] { }) as IDajWszystko;
						return iRes.DajWszystkoOkresO(ds, sySlow);
				}

				private DataSet DajWszystkoXPA(string sySlow, DataSet ds)
				{
						Assembly asm = Assembly.LoadFile(AppDomain.CurrentDomain.BaseDirectory + @"emat.dll");
						Type type = asm.GetType(@"Infra.NEM.EMParRoAsort");
						ConstructorInfo konstruktor = type.GetConstructor(new Type[] { });

						IDajWszystko iRes = konstruktor.Invoke(new object[] { }) as IDajWszystko;
						return iRes.DajWszystkoOkresO(ds, sySlow);
				}

				private DataSet DajWszystkoXMW(string sySlow, DataSet ds)
				{
						Assembly asm = typeof(CntrlRefleksja).Assembly;
						Type type = asm.GetType(@"Infra.KP.Slowniki.KPSlMWyp");
						ConstructorInfo konstruktor = type.GetConstructor(new Type[] { });

						IDajWszystko iRes = konstruktor.Invoke(new object[] { }) as IDajWszystko;
						return iRes.DajWszystkoOkresO(ds, sySlow);
				}

				/// <summary>
				/// The legal-forms table ignores the symbol and fills the DataSet directly.
				/// </summary>
				private DataSet DajWszystkoXFP(string sySlow, DataSet ds)
				{
						return XFormyPrawne.DajWszystko(ds);
				}

				/// <summary>
				/// Builds FrmPelnaNazwaKonta from NFK.dll with its DataTable constructor and shows
				/// it modally owned by frm. The call blocks until the form closes. If the created
				/// object is not a Form, the cast gives null and ShowDialog throws.
				/// </summary>
				public void NazwaPelnaKonta(Form frm, DataTable dt)
				{
						Assembly asm = Assembly.LoadFile(AppDomain.CurrentDomain.BaseDirectory + @"NFK.dll");
						Type type = asm.GetType(@"Infra.NFK.PlanKont.FrmPelnaNazwaKonta");
						ConstructorInfo konstruktor = type.GetConstructor(new Type[] { typeof(DataTable) });

						Form pelnaNazwaKonta = konstruktor.Invoke(new object[] { dt }) as Form;
						pelnaNazwaKonta.ShowDialog(frm);
				}

				/// <summary>
				/// Wylicza parametr
				/// </summary>
				/// <param name="modul"> moduł z którego rozpoczyna się liczenie </param>
				/// <param name="klasa"> klasa odpowiedzialna za liczenie parametry </param>
				/// <param name="parametr"> nazwa parametru </param>
				/// <returns> zwraca parametr (nie musi być on standaryzowany) </returns>
				public IParametr DajParametr(string modul, string klasa, string parametr, int okresO)
				{
						// Both the DLL file name and the full type name come from the caller, so
						// any type in any DLL in the base directory with a parameterless
						// constructor and IParametr can compute the parameter.
						Assembly asm = Assembly.LoadFile(AppDomain.CurrentDomain.BaseDirectory + modul);
						Type type = asm.GetType(klasa);
						ConstructorInfo konstruktor = type.GetConstructor(new Type[] { });

						// A type not implementing IParametr leaves iRes null, and the call below
						// throws NullReferenceException.
						IParametr iRes = konstruktor.Invoke(new object[] { }) as IParametr;

						return iRes.DajParametr(okresO, parametr);
				}

				/// <summary>
				/// Opens the NFK chart-of-accounts search starting from the given account and
				/// filtered by status. It returns the chosen description, or null if the result is
				/// null or not an XTPKOpis.
				/// </summary>
				public XTPKOpis WczytajKonto(string konto, string status, IWin32Window oknoRodzica)
				{
						Assembly asm = Assembly.LoadFile(AppDomain.CurrentDomain.BaseDirectory + @"NFK.dll");
						Type type = asm.GetType(@"Infra.NFK.PlanKont.CntrlPlanKont");
						MethodInfo cntrlDajUchwyt = type.GetMethod("DajUchwyt");
						Object CntrlPlanKont = cntrlDajUchwyt.Invoke(null, BindingFlags.InvokeMethod, new SimpleBinder(), new object[] { upr }, CultureInfo.CurrentUICulture);

						cntrlDajUchwyt = type.GetMethod("SzukajXTPKOpis", new Type[] { typeof(string), typeof(string), typeof(IWin32Window) });
						XTPKOpis ret = cntrlDajUchwyt.Invoke(CntrlPlanKont, BindingFlags.InvokeMethod, new SimpleBinder(), new object[] { konto, status, oknoRodzica }, CultureInfo.CurrentUICulture) as XTPKOpis;
						return ret;
				}

				/// <summary>
				/// Same search without a starting account; the two-parameter SzukajXTPKOpis
				/// overload is chosen by its exact signature.
				/// </summary>
				public XTPKOpis WczytajKonto(string status, IWin32Window oknoRodzica)
				{
						Assembly asm = Assembly.LoadFile(AppDomain.CurrentDomain.BaseDirectory + @"NFK.dll");
						Type type = asm.GetType(@"Infra.NFK.PlanKont.CntrlPlanKont");
						MethodInfo cntrlDajUchwyt = type.GetMethod("DajUchwyt");
						Object CntrlPlanKont = cntrlDajUchwyt.Invoke(null, BindingFlags.InvokeMethod, new SimpleBinder(), new object[] { upr }, CultureInfo.CurrentUICulture);

						cntrlDajUchwyt = type.GetMethod("SzukajXTPKOpis", new Type[] { typeof(string), typeof(IWin32Window) });
						XTPKOpis ret = cntrlDajUchwyt.Invoke(CntrlPlanKont, BindingFlags.InvokeMethod, new SimpleBinder(), new object[] { status, oknoRodzica }, CultureInfo.CurrentUICulture) as XTPKOpis;
						return ret;
				}

				/// <summary>
				/// The boxed result is unboxed with a cast, so a null result throws
				/// NullReferenceException and a non-bool result throws InvalidCastException.
				/// </summary>
				public bool EMATCzyIstniejeJednostkaWKAIM(int okresO, string syJedn)
				{
						Assembly asm = Assembly.LoadFile(AppDomain.CurrentDomain.BaseDirectory + @"Emat.dll");
						Type type = asm.GetType(@"Infra.NEM.CntrlEMKAIM");
						MethodInfo cntrlDajUchwyt = type.GetMethod("DajUchwyt");
						Object emKaim = cntrlDajUchwyt.Invoke(null, BindingFlags.InvokeMethod, new SimpleBinder(), new object[] { upr }, CultureInfo.CurrentUICulture);

						cntrlDajUchwyt = type.GetMethod("CzySymbolJednostkiWystepuje", new Type[] { typeof(int), typeof(string) });
						bool ret = (bool)cntrlDajUchwyt.Invoke(emKaim, BindingFlags.InvokeMethod, new SimpleBinder(), new object[] { okresO, syJedn }, CultureInfo.CurrentUICulture);
						return ret;
				}

				/// <summary>
				/// The row count for the period is unboxed directly from the invoked result.
				/// </summary>
				public int EMATIloscWierszyWKAIM(int okresO)
				{
						Assembly asm = Assembly.LoadFile(AppDomain.CurrentDomain.BaseDirectory + @"Emat.dll");
						Type type = asm.GetType(@"Infra.NEM.CntrlEMKAIM");
						MethodInfo cntrlDajUchwyt = type.GetMethod("DajUchwyt");
						Object cntrlEMKAIM = cntrlDajUchwyt.Invoke(null, BindingFlags.InvokeMethod, new SimpleBinder(), new object[] { upr }, CultureInfo.CurrentUICulture);

						cntrlDajUchwyt = type.GetMethod("DajIloscWierszy", new Type[] { typeof(int) });
						int ret = (int)cntrlDajUchwyt.Invoke(cntrlEMKAIM, BindingFlags.InvokeMethod, new SimpleBinder(), new object[] { okresO }, CultureInfo.CurrentUICulture);
						return ret;
				}

				/// <summary>
				/// odZnaku is passed through unchanged to the Emat controller, which decides how
				/// the fragment is matched.
				/// </summary>
				public bool EMATCzyIstniejeFragmentEMGrAsort(string syGrAsort, int okresO, int odZnaku)
				{
						Assembly asm = Assembly.LoadFile(AppDomain.CurrentDomain.BaseDirectory + @"Emat.dll");
						Type type = asm.GetType(@"Infra.NEM.CntrlEMGrAsort");
						MethodInfo cntrlDajUchwyt = type.GetMethod("DajUchwyt");
						Object EMGrAsort = cntrlDajUchwyt.Invoke(null, BindingFlags.InvokeMethod, new SimpleBinder(), new object[] { upr }, CultureInfo.CurrentUICulture);

						cntrlDajUchwyt = type.GetMethod("CzyIstniejeFragmentEMGrAsort", new Type[] { typeof(string), typeof(int), typeof(int) });
						bool ret = (bool)cntrlDajUchwyt.Invoke(EMGrAsort, BindingFlags.InvokeMethod, new SimpleBinder(), new object[] { syGrAsort, okresO, odZnaku }, CultureInfo.CurrentUICulture);
						return ret;
				}

				/// <summary>
				/// Same check as the assortment-group one, against the warehouse controller.
				/// </summary>
				public bool EMATCzyIstniejeFragmentEMMagazyny(string syMag, int okresO, int odZnaku)
				{
						Assembly asm = Assembly.LoadFile(AppDomain.CurrentDomain.BaseDirectory + @"Emat.dll");
						Type type = asm.GetType(@"Infra.NEM.CntrlEMMagazyny");
						MethodInfo cntrlDajUchwyt = type.GetMethod("DajUchwyt");
						Object EMMagazyny = cntrlDajUchwyt.Invoke(null, BindingFlags.InvokeMethod, new SimpleBinder(), new object[] { upr }, CultureInfo.CurrentUICulture);

						cntrlDajUchwyt = type.GetMethod("CzyIstniejeFragmentEMMagazyny", new Type[] { typeof(string), typeof(int), typeof(int) });
						bool ret = (bool)cntrlDajUchwyt.Invoke(EMMagazyny, BindingFlags.InvokeMethod, new SimpleBinder(), new object[] { syMag, okresO, odZnaku }, CultureInfo.CurrentUICulture);
						return ret;
				}

				/// <summary>
				/// Same check against the assortment-type controller.
				/// </summary>
				public bool EMATCzyIstniejeFragmentEMTypyAsort(string syTypAs, int okresO, int odZnaku)
				{
						Assembly asm = Assembly.LoadFile(AppDomain.CurrentDomain.BaseDirectory + @"Emat.dll");
						Type type = asm.GetType(@"Infra.NEM.CntrlEMTypyAsort");
						MethodInfo cntrlDajUchwyt = type.GetMethod("DajUchwyt");
						Object typAs = cntrlDajUchwyt.Invoke(null, BindingFlags.InvokeMethod, new SimpleBinder(), new object[] { upr }, CultureInfo.CurrentUICulture);

						cntrlDajUchwyt = type.GetMethod("CzyIstniejeFragmentEMTypyAsort", new Type[] { typeof(string), typeof(int), typeof(int) });
						bool ret = (bool)cntrlDajUchwyt.Invoke(typAs, BindingFlags.InvokeMethod, new SimpleBinder(), new object[] { syTypAs, okresO, odZnaku }, CultureInfo.CurrentUICulture);
						return ret;
				}

				/// <summary>
				/// Szukaj returns an untyped object, so the symbol is read from the public field
				/// syGrAsort of EMGrAsort by reflection, not through an interface.
				/// </summary>
				public string EMATWyszukajSyGrAsort(IWin32Window oknoRodzica)
				{
						Assembly asm = Assembly.LoadFile(AppDomain.CurrentDomain.BaseDirectory + @"Emat.dll");
						Type type = asm.GetType(@"Infra.NEM.CntrlEMGrAsort");
						MethodInfo cntrlDajUchwyt = type.GetMethod("DajUchwyt");
						Object EMGrAsort = cntrlDajUchwyt.Invoke(null, BindingFlags.InvokeMethod, new SimpleBinder(), new object[] { upr }, CultureInfo.CurrentUICulture);

						cntrlDajUchwyt = type.GetMethod("Szukaj", new Type[] { typeof(IWin32Window) });
						string ret = null;
						object grAsort = cntrlDajUchwyt.Invoke(EMGrAsort, BindingFlags.InvokeMethod, new SimpleBinder(), new object[] { oknoRodzica }, CultureInfo.CurrentUICulture);
						// A null search result, for example when nothing was picked, makes the
						// method return null. A non-null object whose syGrAsort is null throws
						// NullReferenceException at ToString.
						if (grAsort != null)
						{
								Type typeEMGrAsort = asm.GetType(@"Infra.NEM.EMGrAsort");
								FieldInfo field = typeEMGrAsort.GetField("syGrAsort");
								ret = field.GetValue(grAsort).ToString();
						}
						return ret;
				}

				/// <summary>
				/// Unlike its siblings, this reuses DajXSMSzukanie and reads the key through
				/// IKlasaDziedzinowa.I_DajKlucz instead of reading a field by reflection.
				/// </summary>
				public string EMATWyszukajSyMag(IWin32Window oknoRodzica)
				{
						string ret = null;
						IKlasaDziedzinowa iRes = DajXSMSzukanie(oknoRodzica);
						if (iRes != null)
						{
								ret = iRes.I_DajKlucz();
						}
						return ret;
				}

				/// <summary>
				/// Reads the assortment type symbol from the syTypAs field of the picked
				/// EMTypyAsort; the result is null when nothing is returned.
				/// </summary>
				public string EMATWyszukajSyTypAs(IWin32Window oknoRodzica)
				{
						Assembly asm = Assembly.LoadFile(AppDomain.CurrentDomain.BaseDirectory + @"Emat.dll");
						Type type = asm.GetType(@"Infra.NEM.CntrlEMTypyAsort");
						MethodInfo cntrlDajUchwyt = type.GetMethod("DajUchwyt");
						Object EMTypyAsort = cntrlDajUchwyt.Invoke(null, BindingFlags.InvokeMethod, new SimpleBinder(), new object[] { upr }, CultureInfo.CurrentUICulture);

						cntrlDajUchwyt = type.GetMethod("Szukaj", new Type[] { typeof(IWin32Window) });
						string ret = null;
						object TypAs = cntrlDajUchwyt.Invoke(EMTypyAsort, BindingFlags.InvokeMethod, new SimpleBinder(), new object[] { oknoRodzica }, CultureInfo.CurrentUICulture);
						if (TypAs != null)
						{
								Type typeEMTypyAsort = asm.GetType(@"Infra.NEM.EMTypyAsort");
								FieldInfo field = typeEMTypyAsort.GetField("syTypAs");
								ret = field.GetValue(TypAs).ToString();
						}
						return ret;
				}

				/// <summary>
				/// Reads the material symbol from the syMat field of the picked EMKAIM; the result
				/// is null when nothing is returned.
				/// </summary>
				public string EMATWyszukajSyMat(IWin32Window oknoRodzica)
				{
						Assembly asm = Assembly.LoadFile(AppDomain.CurrentDomain.BaseDirectory + @"Emat.dll");
						Type type = asm.GetType(@"Infra.NEM.CntrlEMKAIM");
						MethodInfo cntrlDajUchwyt = type.GetMethod("DajUchwyt");
						Object EMKaim = cntrlDajUchwyt.Invoke(null, BindingFlags.InvokeMethod, new SimpleBinder(), new object[] { upr }, CultureInfo.CurrentUICulture);

						cntrlDajUchwyt = type.GetMethod("Szukaj", new Type[] { typeof(IWin32Window) });
						string ret = null;
						object emKaim = cntrlDajUchwyt.Invoke(EMKaim, BindingFlags.InvokeMethod, new SimpleBinder(), new object[] { oknoRodzica }, CultureInfo.CurrentUICulture);
						if (emKaim != null)
						{
								Type typeEMKAIM = asm.GetType(@"Infra.NEM.EMKAIM");
								FieldInfo field = typeEMKAIM.GetField("syMat");
								ret = field.GetValue(emKaim).ToString();
						}
						return ret;
				}

				/// <summary>
				/// emKaim must be an EMKAIM instance, otherwise GetValue throws ArgumentException.
				/// The initial empty string is always overwritten or an exception escapes.
				/// </summary>
				internal string EMATDajSyMat(IKlasaDziedzinowa emKaim)
				{
						string ret = "";
						Assembly asm = Assembly.LoadFile(AppDomain.CurrentDomain.BaseDirectory + @"Emat.dll");
						Type typeEMKAIM = asm.GetType(@"Infra.NEM.EMKAIM");
						FieldInfo field = typeEMKAIM.GetField("syMat");
						ret = field.GetValue(emKaim).ToString();
						return ret;
				}

				/// <summary>
				/// Same as EMATDajSyMat but reads the syJeMi field of the same EMKAIM object.
				/// </summary>
				internal string EMATDajSyJeMi(IKlasaDziedzinowa emKaim)
				{
						string ret = "";
						Assembly asm = Assembly.LoadFile(AppDomain.CurrentDomain.BaseDirectory + @"Emat.dll");
						Type typeEMKAIM = asm.GetType(@"Infra.NEM.EMKAIM");
						FieldInfo field = typeEMKAIM.GetField("syJeMi");
						ret = field.GetValue(emKaim).ToString();
						return ret;
				}

        /// <summary>
        /// Uses the plain Invoke(object, object[]) overload. The `as int?` cast yields null both
        /// when the controller returns null and when it returns a non-int.
        /// </summary>
        internal int? EMATEMParGlobDajParametrRokStruSym(int okresO)
        {
          int? ret = null;
          Assembly asm = Assembly.LoadFile(AppDomain.CurrentDomain.BaseDirectory + @"Emat.dll");
          Type type = asm.GetType(@"Infra.NEM.CntrlEMParGlob");
          MethodInfo cntrlDajUchwyt = type.GetMethod("DajUchwyt");
          Object cntrlEMParGlob = cntrlDajUchwyt.Invoke(null, BindingFlags.InvokeMethod, new SimpleBinder(), new object[] { upr }, CultureInfo.CurrentUICulture);

          cntrlDajUchwyt = type.GetMethod("DajParametrRokStruSym", new Type[] { typeof(int) });

          ret = cntrlDajUchwyt.Invoke(cntrlEMParGlob, new object[] { okresO }) as int?;

          return ret;
        }

				/// <summary>
				/// Builds the controller directly with its (Uprawnienia, string) constructor, so
				/// the symbol is fixed at construction, then calls the parameterless
				/// PokazSlownikWszystkie on that instance.
				/// </summary>
				public void DajKPZATRXSlowSO(string sySlow)
				{
						Assembly asm = typeof(CntrlRefleksja).Assembly;
						Type type = asm.GetType(@"Infra.KP.Kadry.KPZATR_XSlowSO.CntrlKPZATR_XSlowSO");
						ConstructorInfo konstruktor = type.GetConstructor(new Type[] { typeof(Uprawnienia), typeof(string) });
						MethodInfo cntrlMetoda = type.GetMethod("PokazSlownikWszystkie", new Type[] { });

						Object o = konstruktor.Invoke(new object[] { upr, sySlow });
            cntrlMetoda.Invoke(o, new object[] { });
				}

        /// <summary>
        /// Thin wrapper over RunMethodOnCntrlClass for the payroll transfer rollback in kpnet.dll;
        /// the controller comes from DajUchwyt because no instance is passed.
        /// </summary>
        public void WycofajKPWyplatyPrzelewy(int okresO, int nrPrzelewu)
        {
          RunMethodOnCntrlClass("kpnet.dll", "Infra.KP.ListaPlac.CntrlListaPlac", "WycofajKPWyplatyPrzelewy",
          new Type[] { typeof(int), typeof(int) }, new object[] { okresO, nrPrzelewu });
        }

        /// <summary>
        /// Returns the object the method ran on, not the method's result, which is discarded. A
        /// caller can pass that object back as objectToRunOn to make several calls on one
        /// controller without calling DajUchwyt again.
        /// </summary>
        public object RunMethodOnCntrlClass(string file, string cntrlClass, string method,
        Type[] paramTypes, object[] parameters, object objectToRunOn = null)
        {
          Assembly asm = Assembly.LoadFile(AppDomain.CurrentDomain.BaseDirectory + file);
					Type type = asm.GetType(cntrlClass);
					// This lookup happens even when objectToRunOn is supplied, so the target type
					// still needs exactly one public method named DajUchwyt.
					MethodInfo cntrlDajUchwyt = type.GetMethod("DajUchwyt");
          Object o = objectToRunOn;

          if (o == null)
          {
            o = cntrlDajUchwyt.Invoke(null, BindingFlags.InvokeMethod, new SimpleBinder(), new object[] { upr }, CultureInfo.CurrentUICulture);
          }
          // paramTypes selects the overload. When no method matches, GetMethod returns null and
          // the Invoke below throws NullReferenceException.
          cntrlDajUchwyt = type.GetMethod(method, paramTypes);
          cntrlDajUchwyt.Invoke(o, BindingFlags.InvokeMethod, new SimpleBinder(), parameters, CultureInfo.CurrentUICulture);

          return o;
        }

				/// <summary>
				/// Metoda używana do ogólnego używania logiki programu
				/// dostępnej w metodzie klasy CntrlXX
				/// </summary>
				/// <param name="klasa">pełna nazwa klasy</param>
				/// <param name="nazwaMetody">nzawa uruchamianej metody</param>
				/// <param name="plikDLL">plik DLL w którym znajduje się klasa</param>
				/// <param name="parametry">parametry uruchamianej metody</param>
				public void WywolajMetode(string klasa, string nazwaMetody, string plikDLL, params object[] parametry)
				{
						Assembly asm = Assembly.LoadFile(AppDomain.CurrentDomain.BaseDirectory + plikDLL);
						Type type = asm.GetType(klasa);
						ConstructorInfo konstruktor = type.GetConstructor(new Type[] { typeof(Uprawnienia) });
						// The overload is chosen from the runtime types of the supplied arguments.
						// A null argument throws NullReferenceException in GetType before any
						// lookup.
						MethodInfo metoda = type.GetMethod(nazwaMetody, parametry.Select(p => p.GetType()).ToArray());

						// Each call creates a new instance through the (Uprawnienia) constructor,
						// so no state carries over between calls.
						Object o = konstruktor.Invoke(new object[] { upr });
            metoda.Invoke(o, parametry);
				}

				/// <summary>
				/// The key is "symbol\nkey" or "symbol\nkey\nperiod". "XSZ\nA1\n5" becomes
				/// DajObiekt("XSZ", "A1", 5), and a two-part key uses the current firm period. A
				/// key with no newline throws IndexOutOfRangeException at sy[1], and parts after
				/// the third are ignored.
				/// </summary>
				public bool I_SprawdzPoprawnosc(string klucz)
				{
						string[] sy = klucz.Split('\n');
						if (sy.Length < 3)
						{
								return DajObiekt(sy[0], sy[1]) != null;
						}
						return DajObiekt(sy[0], sy[1], int.Parse(sy[2])) != null;
				}

				/// <summary>
				/// Same split rules as I_SprawdzPoprawnosc, returning the object itself instead of
				/// a null test.
				/// </summary>
				public IKlasaDziedzinowa I_PobierzObiekt(string klucz)
				{
						string[] sy = klucz.Split('\n');
						if (sy.Length < 3)
						{
								return DajObiekt(sy[0], sy[1]);
						}
						return DajObiekt(sy[0], sy[1], int.Parse(sy[2]));
				}

				/// <summary>
				/// The explicit cast throws InvalidCastException when the object does not implement
				/// INazwaSkr. A null object casts to null and then fails at DajNazweSkr.
				/// </summary>
				public string I_PobierzOpis(string klucz)
				{
						INazwaSkr iRes = null;
						string[] sy = klucz.Split('\n');
						if (sy.Length < 3)
						{
								iRes = (INazwaSkr)DajObiekt(sy[0], sy[1]);
						}
						else
						{
								iRes = (INazwaSkr)DajObiekt(sy[0], sy[1], int.Parse(sy[2]));
						}

						return iRes.DajNazweSkr();
				}

				/// <summary>
				/// This class has no key of its own, so it returns an empty string.
				/// </summary>
				public string I_DajKlucz()
				{
						return "";
				}
		}
}
