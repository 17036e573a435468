// Kolekcja testów części 003: klasy dziedzinowe KP trzymają bazę w polach statycznych (SetBaza),
// więc testy tej części biegną jedna po drugiej i osobno od testów innych części (które mogą
// ustawiać te same pola przez MenuProgramu.Inicjuj).
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	[CollectionDefinition("Czesc003", DisableParallelization = true)]
	public class KolekcjaCzesc003 { }
}
