// Attributes of the Infra assembly: the tests and GenerSQL (ImportMagic.Kontrahenci: CntrlXSlKth.DajBIRKontrahenta)
// reach the parts' internal members.
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Infra.Tests")]
[assembly: InternalsVisibleTo("GenerSQL")]
