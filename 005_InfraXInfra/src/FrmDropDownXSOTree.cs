using System.Windows.Forms;
using C1.Win.C1Input;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.Standardy;

namespace Infra.XInfra
{
  /// <summary>
  /// Formularz rozwijany z drzewem wezłów do wyboru.
  /// </summary>
  public partial class FrmDropDownXSOTree : DropDownForm
  {
    /// <summary>
    /// Ostatni zarejestrowany czas rozwinięcia lub zwinięcia wezła przez użytkownika.
    /// </summary>
    private System.DateTime czasOstatniegoRozwinieciaZwiniecia = System.DateTime.MinValue;

    private short? wybraneLpPoz = null;
    private string wybranyWezelOpis;

    /// <summary>
    /// Zwraca LpPoz wybranego wezła.
    /// </summary>
    public short? WybraneLpPoz
    {
      get { return wybraneLpPoz; }
      set { wybraneLpPoz = value; }
    }

    /// <summary>
    /// Wyświetlany opis wybranego wezła (lub nazwa skrócona firmy gdy brak wybranego wezła).
    /// </summary>
    public string WybranyWezelOpis
    {
      get { return wybranyWezelOpis; }
    }

    /// <summary>
    /// Uprawnienia uzytkownika w kontekście firmie
    /// </summary>
    public Uprawnienia Uprawnienia { get; set; }

    /// <summary>
    /// Okres, którego dotyczy drzewo.
    /// </summary>
    public int OkresO { get; set; }

    /// <summary>
    /// Identyfikator drzewa, które nalezy wczytać
    /// </summary>
    public int NrDef { get; set; }

    /// <summary>
    /// Informuje o tym czy formularz został zamknięty z powodu wciśnięcia Tab.
    /// </summary>
    public bool ZamknietoPrzezTab { get; set; }

    public FrmDropDownXSOTree()
    {
      InitializeComponent();
      
      //W drzewie chcemy włączyć podświetlanie najechanej pozycji
      ucTree.TreeView.HideSelection = false;
      ucTree.TreeView.HotTracking = true;

      ucTree.TreeView.AfterCollapse += ucTree_TreeView_AfterCollapse;
      ucTree.TreeView.AfterExpand += ucTree_TreeView_AfterExpand;
      ucTree.TreeView.NodeMouseClick += ucTree_TreeView_NodeMouseClick;
    }

    /// <summary>
    /// Obsługuje wczytanie drzewa do formularza i wstępne wybranie wezła istniejącego jiż LpPoz.
    /// </summary>
    private void FrmDropDownXSOTree_VisibleChanged(object sender, System.EventArgs e)
    {
      if (Formy.Narzedzia.DesignMode)
        return;

      if (Visible)
      {
        //Po pokazaniu
        ZamknietoPrzezTab = false;
        // Width follows the owner control on every show; height stays as designed.
        this.ClientSize = new System.Drawing.Size(OwnerControl.Width, this.ClientSize.Height);

        // Jeżeli mamy przekazane drzewo do wczytania, wczytujemy je
        // i ustawiamy ewentualnie wstępne zaznaczenie wybranego LpPoz.
        if (Uprawnienia != null && OkresO != 0 && NrDef != 0)
        {
          try
          {
            var uprawnienia = new CntrlXSODef(Uprawnienia);
            ucTree.WczytajDrzewo(NrDef, OkresO, uprawnienia);
            ucTree.NazwaFirmy = uprawnienia.DajNazweFirmy();
            if (WybraneLpPoz != null)
              ucTree.ZaznaczWezel(WybraneLpPoz.Value);
            // Focus is deferred until the show has finished, since focus set during VisibleChanged
            // can be taken back by the owner.
            BeginInvoke(new MethodInvoker(() => 
            {
              ucTree.Select();
              ucTree.Focus();
              ucTree.TreeView.Select();
              ucTree.TreeView.Focus();
            }));
          }
          catch (System.Exception e1)
          {
            KonsolaBledow.WypiszBladNaDebug("FrmDropDownXSOTree_VisibleChanged", e1);
          }
        }
      }
      else
      {
        //Po schowaniu
        WezelModelu wybranyWezel = ucTree.WybranyElement;
        if (wybranyWezel != null && wybranyWezel.LpPoz != null)
        {
          // Read on hiding, so after CloseDropDown the caller sees the item that was highlighted
          // when the form closed.
          wybraneLpPoz = wybranyWezel.LpPoz.Value;
          wybranyWezelOpis = UcXSOTree.DajOpisWezla(wybranyWezel);
        }
        else
        {
          wybraneLpPoz = null;
          // Without a selected item, the description falls back to the company short name set when
          // the tree loaded.
          wybranyWezelOpis = ucTree.NazwaFirmy;
        }
      }
    }

    /// <summary>
    /// Zamyka formularz po wciśnięciu klawisza F4 (analogicznie do ComboBox'a).
    /// </summary>
    private void FrmDropDownXSOTree_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
      if (e.KeyCode == System.Windows.Forms.Keys.F4)
      {
        CloseDropDown(true);
        // Suppressed so F4 does not also reach the owner and reopen the drop-down.
        e.SuppressKeyPress = true;
      }
    }

    /// <summary>
    /// Powoduje zamknięcie formularza w momencie otrzymania fokusu przez niewidoczny przycisk (tzw. przecinak).
    /// Formularz nie jest w stanie przechwycić do siebie Tab bo jest on przekierowywany do okna w ramach którego jest.
    /// </summary>
    private void btnZamknijForme_Enter(object sender, System.EventArgs e)
    {
      // The invisible button after the tree receives focus only through Tab.
      ZamknietoPrzezTab = true;
      CloseDropDown(true);
    }


    private void ucTree_TreeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
    {
      // A click that lands within 100 ms of an expand or collapse is taken as the click that
      // toggled the node, so it keeps the drop-down open; only a later click closes it and picks
      // the item.
      if (System.DateTime.Now - czasOstatniegoRozwinieciaZwiniecia > System.TimeSpan.FromMilliseconds(100))
        CloseDropDown(true);
    }

    private void ucTree_TreeView_AfterCollapse(object sender, TreeViewEventArgs e)
    {
      // Both expand and collapse record the time that the click handler checks.
      czasOstatniegoRozwinieciaZwiniecia = System.DateTime.Now;
    }

    private void ucTree_TreeView_AfterExpand(object sender, TreeViewEventArgs e)
    {
      czasOstatniegoRozwinieciaZwiniecia = System.DateTime.Now;
    }
  }
}
