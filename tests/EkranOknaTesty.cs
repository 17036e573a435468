// Co widać na ekranie (zgłoszenie 19, punkt 5): okna, które czytają swoje zasoby (ComponentResourceManager
// w InitializeComponent), mają je w budowie pod nazwą, o którą proszą.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.KP.Kadry.KPEKP;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	[Collection("Czesc003")]
	public class EkranOknaTesty
	{
		/// <summary>
		/// Każdy typ obu budów, który czyta zasoby przez ComponentResourceManager(typeof(X)) (GetString, GetObject,
		/// ApplyResources), ma w budowie zasób X.resources: czytanie nie rzuca MissingManifestResourceException.
		/// </summary>
		[Fact]
		public void ZasobyOkienSaWBudowie()
		{
			List<string> braki = new List<string>();
			foreach (Assembly a in new[] { typeof(CtrlKPEKP).Assembly, Assembly.Load("GenerSQL") })
				foreach (Type t in a.GetTypes())
					foreach (MethodBase m in t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						byte[] il = m.GetMethodBody()?.GetILAsByteArray();
						Type zasoby = null;
						for (int i = 0; il != null && i + 5 <= il.Length; i++)
						{
							int znak = BitConverter.ToInt32(il, i + 1);
							// ldtoken X; call GetTypeFromHandle; newobj ComponentResourceManager(Type)
							if (il[i] == 0xD0 && (znak >> 24 == 1 || znak >> 24 == 2) && i + 15 <= il.Length && il[i + 10] == 0x73 && Wywolanie(t, BitConverter.ToInt32(il, i + 11))?.DeclaringType == typeof(System.ComponentModel.ComponentResourceManager))
								zasoby = t.Module.ResolveType(znak);
							else if ((il[i] == 0x6F || il[i] == 0x28) && zasoby != null && typeof(ResourceManager).IsAssignableFrom(Wywolanie(t, znak)?.DeclaringType)
								&& zasoby.Assembly.GetManifestResourceInfo(zasoby.FullName + ".resources") == null)
							{
								braki.Add(zasoby.FullName + ".resources");
								break;
							}
						}
					}
			Assert.True(braki.Count == 0, string.Join("\n", braki.Distinct()));
		}

		static MethodBase Wywolanie(Type t, int znak)
		{
			try { return t.Module.ResolveMethod(znak); } catch (ArgumentException) { return null; }
		}
	}
}
