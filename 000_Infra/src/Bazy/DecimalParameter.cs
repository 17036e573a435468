// Infra.Bazy.DecimalParameter: the same packing of a decimal parameter as Paczka, under the name
// that part of the callers use.
namespace Infra.Bazy
{
	/// <summary>
	/// Wartość parametru dziesiętnego z precyzją i skalą (zob. <see cref="Paczka"/>).
	/// </summary>
	public class DecimalParameter : Paczka
	{
		/// <summary>
		/// Pakuje wartość z precyzją i skalą.
		/// </summary>
		public DecimalParameter(object wartosc, byte precyzja, byte skala)
			: base(wartosc, precyzja, skala)
		{
		}
	}
}
