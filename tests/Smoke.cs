using Xunit;
public class Smoke { [Fact] public void Dziala() { Assert.Equal(4, 2+2); } }
