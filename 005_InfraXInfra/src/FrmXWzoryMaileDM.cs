/*
 * A modal dialog for adding or editing one e-mail template, made of a subject and a body. Dodaj
 * and Modyfikuj prepare the fields, show the dialog, and return the controller's xWzoryMaile once
 * it closes. btnOk_Click validates the fields, requires a table marker in the body, and writes the
 * subject and body into an object that it saves through the controller. The zapisano flag tells
 * FrmXWzoryMaileDM_FormClosing whether to ask before discarding changes.
 */
using Infra.Formy;
using Infra.Standardy;
using System;
using System.Windows.Forms;

namespace Infra.XInfra
{
  public partial class FrmXWzoryMaileDM : System.Windows.Forms.Form
  {
    private CntrlXWzoryMaile cntrl = null;
    private Bezpieczenstwo.Uprawnienia upr = null;

    private bool edycja = false;
    private bool zapisano = false;

    //** konstruktor
    internal FrmXWzoryMaileDM(Bezpieczenstwo.Uprawnienia pUpr, CntrlXWzoryMaile pCntrl)
    {
      InitializeComponent();
      cntrl = pCntrl;
      upr = pUpr;
      ifeExtender.ExtendForm();
    }

    //** Dodaj
    internal XWzoryMaile Dodaj(IWin32Window oknoRodzica)
    {
      Text += " - Dopisywanie";
      txtTemat.Select();
      ShowDialog(oknoRodzica);
      // This method never sets cntrl.xWzoryMaile itself, so after an add the result is whatever
      // the controller holds once Dopisz has run, or its earlier value if the user cancelled.
      return cntrl.xWzoryMaile;
    }

    //** Modyfikuj
    internal XWzoryMaile Modyfikuj(XWzoryMaile pEnt, IWin32Window oknoRodzica)
    {
      cntrl.xWzoryMaile = pEnt;
      this.Text += " - Modyfikacja";
      edycja = true;

      txtTemat.Text = pEnt.temat;
      txtKomentarz.Text = pEnt.tresc;

      ShowDialog(oknoRodzica);
      // Edits reach pEnt only through btnOk_Click, so cancelling returns the entity with its
      // subject and body unchanged.
      return cntrl.xWzoryMaile;
    }

    //Obsluga zdarzen

    private void FrmXWzoryMaileDM_Shown(object sender, EventArgs e)
    {
      // The HTML editor button is shown only when the controller's pokazHTML flag is set, and the
      // flag is read each time the form is shown.
      btnHTML.Visible = cntrl.pokazHTML;
    }

    //***********************************************************************
    private void btnOk_Click(object sender, EventArgs e)
    {
      //** sprawdza poprawnosc wymaganych pol
      if (!InfraFormExtender.Validate(this)) return;
      // The check ignores case because the body is upper-cased first, so "|tabela|" also passes.
      if (txtKomentarz.Text.ToUpper().IndexOf("|TABELA|") < 0)
      {
        MessageBox.Show("W treści mail-a brak elementu '|TABELA|'" + Environment.NewLine + "Wysyłanie przypomnień o zapłacie byłoby niemożliwe!",
         "Błąd", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        return;
      }
      XWzoryMaile xWzoryMaile = new XWzoryMaile();

      if (edycja)
      {
        // This is the same object the caller passed in. Its temat and tresc are restored if
        // the save below fails.
        xWzoryMaile = cntrl.xWzoryMaile;
      }
      var staryTemat = xWzoryMaile.temat;
      var staraTresc = xWzoryMaile.tresc;
      try
      {
        xWzoryMaile.temat = txtTemat.Text;
        xWzoryMaile.tresc = txtKomentarz.Text;

        if (edycja) cntrl.Modyfikuj(xWzoryMaile);
        else cntrl.Dopisz(xWzoryMaile);
      }
      catch (Exception ex)
      {
        xWzoryMaile.temat = staryTemat;
        xWzoryMaile.tresc = staraTresc;
        OknaDialogowe.ModyfikacjaNiePowiodlaSie(this, ex);
        return;
      }
      // This must be set before Close, or FormClosing would ask for confirmation after a
      // successful save.
      zapisano = true;
      Close();
    }
    //***********************************************************************
    private void btnHTML_Click(object sender, EventArgs e)
    {
      EdytujHTML();
    }
    //***********************************************************************
    private void EdytujHTML()
    {
      //Stworz nowa forme i ja pokaz:
      try
      {
        // The subject goes to the editor's constructor and the body goes in through textHTML.
        // After the modal editor closes, the body is replaced with textHTML whatever the user did
        // there.
        FrmEdytujHTML frmHTML = new FrmEdytujHTML(txtTemat.Text);
        frmHTML.textHTML = txtKomentarz.Text;
        frmHTML.ShowDialog();
        txtKomentarz.Text = frmHTML.textHTML;
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message);
      }
    }
    //***********************************************************************
    private void btnAnuluj_Click(object sender, EventArgs e)
    {
      // Cancelling also sets the flag, so this button closes the form without the discard
      // question.
      zapisano = true;
      Close();
    }

    //***********************************************************************
    private void FrmXWzoryMaileDM_FormClosing(object sender, FormClosingEventArgs e)
    {
      // Any close that is not preceded by OK or Powrót, such as the window's close box, asks
      // first. Answering No cancels the close.
      if (!zapisano && !(MessageBox.Show("Rezygnujesz z wprowadzonych zmian?"
      , "Zdecyduj"
      , MessageBoxButtons.YesNo
      , MessageBoxIcon.Question) == DialogResult.Yes)
      )
        e.Cancel = true;
    }
    //***********************************************************************

  }
}
