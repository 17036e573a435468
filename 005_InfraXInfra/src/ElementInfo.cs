namespace Infra.XInfra
{
  /// <summary>
  /// Pojedynczy element firmy w obiegu.
  /// </summary>
  internal class ElementInfo
  {
    /// <summary>
    /// Identyfikator elementu firmy.
    /// </summary>
    public readonly string Kod;

    /// <summary>
    /// Nazwa elementu firmy.
    /// </summary>
    public readonly string Nazwa;

    /// <summary>
    /// Both values are stored as given, with no null check.
    /// </summary>
    public ElementInfo(string kod, string nazwa)
    {
      this.Kod = kod;
      this.Nazwa = nazwa;
    }

  }
}
