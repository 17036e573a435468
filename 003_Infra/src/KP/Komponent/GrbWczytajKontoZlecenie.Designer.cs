namespace Infra.KP.Komponent
{
    partial class GrbWczytajKontoZlecenie
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.pskStanowiskoKosztow = new Infra.Formy.ProstySlownikKontrolka();
            this.lblOkres = new System.Windows.Forms.Label();
            this.pskZleceniaProdukcyjne = new Infra.Formy.ProstySlownikKontrolka();
            this.kntKontoKosztow = new Infra.XInfra.KontrolkaKonto.KontrolkaKonto();
            this.lblKontoKosztów = new System.Windows.Forms.Label();
            this.lblZlecenieProdukcyjne = new System.Windows.Forms.Label();
            this.lblStanowiskoKosztow = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.pskStanowiskoKosztow);
            this.groupBox1.Controls.Add(this.lblOkres);
            this.groupBox1.Controls.Add(this.pskZleceniaProdukcyjne);
            this.groupBox1.Controls.Add(this.kntKontoKosztow);
            this.groupBox1.Controls.Add(this.lblKontoKosztów);
            this.groupBox1.Controls.Add(this.lblZlecenieProdukcyjne);
            this.groupBox1.Controls.Add(this.lblStanowiskoKosztow);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(559, 122);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Kwalifikacja do kosztów";
            // 
            // pskStanowiskoKosztow
            // 
            this.pskStanowiskoKosztow._MaskaInfra = false;
            this.pskStanowiskoKosztow._NazwaPola = "Kwalifikacja do kosztów: Stanowisko kosztów";
            this.pskStanowiskoKosztow.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.pskStanowiskoKosztow.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.pskStanowiskoKosztow.CzlonPo = "";
            this.pskStanowiskoKosztow.CzlonPrzed = "";
            this.pskStanowiskoKosztow.EditMask = null;
            this.pskStanowiskoKosztow.KlasaDziedzinowa = "Infra.XInfra.XStanKosz";
            this.pskStanowiskoKosztow.Location = new System.Drawing.Point(74, 17);
            this.pskStanowiskoKosztow.MaxLength = 10;
            this.pskStanowiskoKosztow.Name = "pskStanowiskoKosztow";
            this.pskStanowiskoKosztow.NullText = null;
            this.pskStanowiskoKosztow.PlikDLL = "XInfra.dll";
            this.pskStanowiskoKosztow.Size = new System.Drawing.Size(460, 20);
            this.pskStanowiskoKosztow.StosunekDlugosci = new decimal(new int[] { 1, 0, 0, 0 });
            this.pskStanowiskoKosztow.StronaBledow = Infra.Formy.StronaWyswietlania.Prawa;
            this.pskStanowiskoKosztow.StronaOpisu = Infra.Formy.StronaWyswietlania.Prawa;
            this.pskStanowiskoKosztow.TabIndex = 1;
            this.pskStanowiskoKosztow.Wartosc = null;
            this.pskStanowiskoKosztow.Wymagane = false;
            this.pskStanowiskoKosztow.OnSzukajClick += new Infra.Formy.Szukaj(this.prostySlownikKontrolka1_OnSzukajClick);
            this.pskStanowiskoKosztow.OnTextChange += new Infra.Formy.TextChange(this.pskStanowiskoKosztow_OnTextChange);
            this.pskStanowiskoKosztow._CustomValidation += new Infra.Formy.ValidateControl(this.pskStanowiskoKosztow__CustomValidation);
            // 
            // lblOkres
            // 
            this.lblOkres.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblOkres.ForeColor = System.Drawing.Color.Red;
            this.lblOkres.Location = new System.Drawing.Point(3, 93);
            this.lblOkres.Name = "lblOkres";
            this.lblOkres.Size = new System.Drawing.Size(553, 26);
            this.lblOkres.TabIndex = 6;
            this.lblOkres.Text = "Umowa z innego okresu obrachunkowego - edycja zablokowana. Proszę wprowadzić datę zmiany z aktualnego okresu obrachunkowego lub przełączyć roboczy okres obrachunkowy";
            this.lblOkres.Visible = false;
            // 
            // pskZleceniaProdukcyjne
            // 
            this.pskZleceniaProdukcyjne._MaskaInfra = false;
            this.pskZleceniaProdukcyjne._NazwaPola = "Kwalifikacja do kosztów: Zlecenie produkcyjne";
            this.pskZleceniaProdukcyjne.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.pskZleceniaProdukcyjne.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.pskZleceniaProdukcyjne.CzlonPo = "";
            this.pskZleceniaProdukcyjne.CzlonPrzed = "";
            this.pskZleceniaProdukcyjne.EditMask = null;
            this.pskZleceniaProdukcyjne.KlasaDziedzinowa = "Infra.XInfra.XSZlec";
            this.pskZleceniaProdukcyjne.Location = new System.Drawing.Point(74, 44);
            this.pskZleceniaProdukcyjne.MaxLength = 20;
            this.pskZleceniaProdukcyjne.Name = "pskZleceniaProdukcyjne";
            this.pskZleceniaProdukcyjne.NullText = null;
            this.pskZleceniaProdukcyjne.PlikDLL = "XInfra.dll";
            this.pskZleceniaProdukcyjne.Size = new System.Drawing.Size(460, 20);
            this.pskZleceniaProdukcyjne.StosunekDlugosci = new decimal(new int[] { 1, 0, 0, 0 });
            this.pskZleceniaProdukcyjne.StronaBledow = Infra.Formy.StronaWyswietlania.Prawa;
            this.pskZleceniaProdukcyjne.StronaOpisu = Infra.Formy.StronaWyswietlania.Prawa;
            this.pskZleceniaProdukcyjne.TabIndex = 3;
            this.pskZleceniaProdukcyjne.Wartosc = null;
            this.pskZleceniaProdukcyjne.Wymagane = false;
            this.pskZleceniaProdukcyjne.OnSzukajClick += new Infra.Formy.Szukaj(this.pskZleceniaProdukcyjne_OnSzukajClick);
            this.pskZleceniaProdukcyjne.OnTextChange += new Infra.Formy.TextChange(this.pskZleceniaProdukcyjne_OnTextChange);
            this.pskZleceniaProdukcyjne._CustomValidation += new Infra.Formy.ValidateControl(this.pskZleceniaProdukcyjne__CustomValidation);
            // 
            // kntKontoKosztow
            // 
            this.kntKontoKosztow.AnalitykaKoncowa = "";
            this.kntKontoKosztow.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.kntKontoKosztow.Konto = "";
            this.kntKontoKosztow.KontrolkaAnalitykaKoncowa = null;
            this.kntKontoKosztow.KontrolkaSyntetyka = null;
            this.kntKontoKosztow.Ksiegowalny = false;
            this.kntKontoKosztow.Location = new System.Drawing.Point(74, 70);
            this.kntKontoKosztow.MinimumSize = new System.Drawing.Size(0, 20);
            this.kntKontoKosztow.Name = "kntKontoKosztow";
            this.kntKontoKosztow.NazwaPola = "Kwalifikacja do kosztów: Konto kosztów";
            this.kntKontoKosztow.Size = new System.Drawing.Size(460, 20);
            this.kntKontoKosztow.Status = "";
            this.kntKontoKosztow.Syntetyka = "";
            this.kntKontoKosztow.TabIndex = 5;
            this.kntKontoKosztow.TablicaKonwersji = "";
            this.kntKontoKosztow.Uprawnienia = null;
            this.kntKontoKosztow.Wymagane = false;
            this.kntKontoKosztow.WyswietlajNazwe = true;
            this.kntKontoKosztow.AnalitykaChanged += new Infra.XInfra.KontrolkaKonto.KontrolkaKonto.AnalitykaEventHandler(this.kntKontoKosztow_AnalitykaChanged);
            // 
            // lblKontoKosztów
            // 
            this.lblKontoKosztów.AutoSize = true;
            this.lblKontoKosztów.Location = new System.Drawing.Point(6, 74);
            this.lblKontoKosztów.Name = "lblKontoKosztów";
            this.lblKontoKosztów.Size = new System.Drawing.Size(38, 13);
            this.lblKontoKosztów.TabIndex = 4;
            this.lblKontoKosztów.Text = "Konto:";
            // 
            // lblZlecenieProdukcyjne
            // 
            this.lblZlecenieProdukcyjne.AutoSize = true;
            this.lblZlecenieProdukcyjne.Location = new System.Drawing.Point(6, 47);
            this.lblZlecenieProdukcyjne.Name = "lblZlecenieProdukcyjne";
            this.lblZlecenieProdukcyjne.Size = new System.Drawing.Size(51, 13);
            this.lblZlecenieProdukcyjne.TabIndex = 2;
            this.lblZlecenieProdukcyjne.Text = "Zlecenie:";
            // 
            // lblStanowiskoKosztow
            // 
            this.lblStanowiskoKosztow.AutoSize = true;
            this.lblStanowiskoKosztow.Location = new System.Drawing.Point(6, 20);
            this.lblStanowiskoKosztow.Name = "lblStanowiskoKosztow";
            this.lblStanowiskoKosztow.Size = new System.Drawing.Size(62, 13);
            this.lblStanowiskoKosztow.TabIndex = 0;
            this.lblStanowiskoKosztow.Text = "St kosztów:";
            // 
            // GrbWczytajKontoZlecenie
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "GrbWczytajKontoZlecenie";
            this.Size = new System.Drawing.Size(559, 122);
            this.Load += new System.EventHandler(this.GrbWczytajKontoZlecenie_Load);
            this.EnabledChanged += new System.EventHandler(this.GrbWczytajKontoZlecenie_EnabledChanged);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox groupBox1;
        private Infra.Formy.ProstySlownikKontrolka pskZleceniaProdukcyjne;
        private Infra.XInfra.KontrolkaKonto.KontrolkaKonto kntKontoKosztow;
        private System.Windows.Forms.Label lblKontoKosztów;
        private System.Windows.Forms.Label lblZlecenieProdukcyjne;
        private System.Windows.Forms.Label lblStanowiskoKosztow;
        private System.Windows.Forms.Label lblOkres;
        private Infra.Formy.ProstySlownikKontrolka pskStanowiskoKosztow;
    }
}
