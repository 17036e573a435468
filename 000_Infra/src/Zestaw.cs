// Attributes of the Infra assembly: the tests reach the parts' internal controllers.
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Infra.Tests")]
