// Attributes of the Infra assembly: the tests and GenerSQL (importMagic.14: CntrlXSlKth.DajBIRKontrahenta)
// reach the parts' internal members.
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Infra.Tests")]
[assembly: InternalsVisibleTo("GenerSQL")]
