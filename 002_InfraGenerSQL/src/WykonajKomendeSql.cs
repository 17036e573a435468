/*
 * Runs SQL typed into a text box against the database passed in and shows any result rows in a
 * grid below it. Load fills the box with a SELECT of the given table, so the first run lists that
 * table. A generator treats the box's text as a table name, reads its columns and primary key
 * through AnalizaBazySql, and replaces the text with C# source for a method that inserts or
 * updates one row. The grid starts hidden, and each run shows or hides it again.
 */
namespace Infra.GenerSQL
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    using Infra.Narzedzia;
    using Bazy;

    public class WykonajKomendeSQL : Form
    {
        private DostepBd baza;
        private DataTable dt;
        /// <summary>
        /// Table name from the caller, used only to build the starting SELECT on Load.
        /// </summary>
        private String nazwaTabeli = null;

        private Button wykonaj;
        private TextBox textBox;
        private DataGridView grid;
        private ToolTip toolTip1;
        private SplitContainer splitContainer1;
        private Panel panel1;
        private IContainer components = null;



        public WykonajKomendeSQL(DostepBd bz, String nazwaTab)
        {
            this.InitializeComponent();

            this.baza = bz;
            nazwaTabeli = nazwaTab;
        }


        private void wykonaj_Click(object sender, EventArgs e)
        {
            String sSQL = textBox.Text;
            // Shown before the call so that returned rows appear; if the call throws, the grid
            // stays visible with its previous data source.
            grid.Visible = true;
            try
            {
                dt = baza.PolDajDT_DA(sSQL);
                // Zero rows leaves nothing to show, so the grid is hidden again and a success
                // message is shown instead of an empty table.
                if (dt.Rows.Count == 0)
                {
                    grid.Visible = false;
                    MessageBox.Show("Komenda została wykonana poprawnie",
                                    "Informacja",
                                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    grid.DataSource = dt;
                }
            }
            catch (Exception bl)
            {
                MessageBox.Show(bl.Message,
                                "Błąd wykonania",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


        private void WykonajKomendeSQL_Load(object sender, EventArgs e)
        {
            textBox.Text = "SELECT * FROM " + nazwaTabeli;

        }

        /// <summary>
        /// The box's text goes unquoted into both the method name and the SQL, so it must be a
        /// plain identifier for the output to compile.
        /// </summary>
        private void generuj_Click(object sender, EventArgs e)
        {
            String sSQL = textBox.Text;

            String s
                   = "private static void " + sSQL + "(";

            // zapytaj o definicje tabeli
            AnalizaBazySql analiza = new AnalizaBazySql(baza);
            ArrayList definicjaPola = analiza.DajDefPolTabeli(sSQL);
            ArrayList pkTabeli = analiza.DajPKTabeli(sSQL);

            // argumenty ( int pSyKoIN, ..., int pSyKoRe, string pKomunikat) 
            bool przecinki;
            przecinki = true;
            // The generated call passes one argument per column, in column order, so a placeholder
            // is the index of its column: ii restarts at 0 for the values, the check and the set,
            // and a key column takes its column's index. For 3 columns with the key first: where
            // @0, values @0..@2, column check @0..@2, set @0..@2, key @0.
            int ii;
            foreach (DefPolTabeli def in definicjaPola)
            {
                String pp = "nieznany";
                // Maps SQL types to C# parameter types; any other type name is copied as written,
                // so a decimal column Cena gives decimal pCena.
                if (def.typ == "smallint" || def.typ == "int")
                    pp = "int p" + def.nazwa;
                else if (def.typ == "varchar")
                        pp = "string p" + def.nazwa;
                else if (def.typ == "char")
                        pp = "char p" + def.nazwa;
                else if (def.typ == "bit")
                    pp = "bool p" + def.nazwa;
                else if (def.typ == "datetime")
                    pp = "DateTime p" + def.nazwa;
                else
                    pp = def.typ + " p" + def.nazwa;

                // The przecinki flag puts a separator before every item but the first, so an int
                // column A and a varchar column B give int pA, string pB.
                if (przecinki)
                {
                    przecinki = false;
                    s = s + pp;
                }
                else
                {
                    s = s + ", " + pp;
                }
            }

            s = s + ")\n";
            s = s + "{\n";
            s = s + "string sSQL;\n";
            // The generated SQL inserts the row when no row has its key. Otherwise it updates only
            // when some column differs from the parameters, so an identical row is left untouched.
            s = s + "sSQL = @\"if not exists\n";
            s = s + "   (select * from " + sSQL + " where ";
            przecinki = true;
            ii = 0;
            foreach (String defPK in pkTabeli) // spisz primary key
            {
                if (przecinki)
                {
                    przecinki = false;
                    s = s + defPK;
                }
                else
                {
                    s = s + " and " + defPK;
                }
                // Each key column is matched to its parameter by its position in the column list;
                // a key name missing from that list gives FindIndex -1 and is written as @-1.
                s = s + "=@" + definicjaPola.Cast<DefPolTabeli>().ToList().FindIndex(d => d.nazwa == defPK).ToString();
            }
            s = s + ")\n" +
                    "     insert into " + sSQL + " (";
            // wszytkie pola
            DajStringSQL dajStr = new DajStringSQL(analiza);
            s = s + dajStr.DajWierszPola(definicjaPola, false) + 
                    "DataCzas)\n" +
                    "     values (";
            // wszytkie parametry
            przecinki = true;
            for (int i=0; i < definicjaPola.Count; i++)
            {
                s = s + (przecinki ? "" : ", ") + "@" + ii.ToString();
                przecinki = false;
                ii++;
            }
            s = s + ")\n";
            s = s + "else\n";
            s = s + "if not exists\n";
            s = s + "   (select * from " + sSQL + " where ";
            przecinki = true;
            ii = 0;
            // All columns are compared with and, so under the else branch this holds only when the
            // row with this key differs in at least one column.
            foreach (DefPolTabeli def in definicjaPola)
            {
                // wszytkie pola = parametry
                if (przecinki)
                {
                    przecinki = false;
                    s = s + def.nazwa + "=@" + ii.ToString();
                }
                else
                {
                    s = s + " and " + def.nazwa + "=@" + ii.ToString();
                }
                ii++;
            }
            s = s + ")\n";
            s = s + "    update " + sSQL + " set ";
            przecinki = true;
            ii = 0;
            foreach (DefPolTabeli def in definicjaPola)
            {
                // wszytkie pola = parametry
                if (przecinki)
                {
                    przecinki = false;
                    s = s + def.nazwa + "=@" + ii.ToString();
                }
                else
                {
                    s = s + ", " + def.nazwa + "=@" + ii.ToString();
                }
                ii++;
            }
            s = s + "\n";
            s = s + "      where ";
            przecinki = true;
            foreach (String defPK in pkTabeli) // spisz primary key
            {
                if (przecinki)
                {
                    przecinki = false;
                    s = s + defPK;
                }
                else
                {
                    s = s + " and " + defPK;
                }
                // Uses the same key-to-index mapping as the first existence check, so the update
                // targets the row that check looked for.
                s = s + "=@" + definicjaPola.Cast<DefPolTabeli>().ToList().FindIndex(d => d.nazwa == defPK).ToString();
            }
            // Closes the verbatim SQL string and emits a call with sSQL followed by arguments
            // built with the same p prefix as the parameter list.
            s = s + "\";\n"+
                    " try\n"+
                    "{\n"+
                    "    baza.PolBezW(sSQL,\n";

            s = s + dajStr.ArgumentyWywolania("p", definicjaPola) + "\n";

            s = s + "}\n" +
                    "catch (Exception ex)\n" +
                    "{\n" +
                    "        ";
            s = s + "System.Windows.Forms.MessageBox.Show(ex.Message, \"" + sSQL + "\");\n}\n}\n";

            textBox.Text = s;

        }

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
            components = new System.ComponentModel.Container();
            wykonaj = new Button();
            textBox = new TextBox();
            grid = new DataGridView();
            toolTip1 = new ToolTip(components);
            splitContainer1 = new SplitContainer();
            panel1 = new Panel();
            ((System.ComponentModel.ISupportInitialize)(grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(splitContainer1)).BeginInit();
            splitContainer1.Panel1.SuspendLayout();
            splitContainer1.Panel2.SuspendLayout();
            splitContainer1.SuspendLayout();
            panel1.SuspendLayout();
            SuspendLayout();
            // 
            // wykonaj
            // 
            wykonaj.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            wykonaj.Location = new Point(836, 10);
            wykonaj.Name = "wykonaj";
            wykonaj.Size = new Size(101, 23);
            wykonaj.TabIndex = 1;
            wykonaj.Text = "&Wykonaj";
            wykonaj.UseVisualStyleBackColor = true;
            wykonaj.Click += new EventHandler(wykonaj_Click);
            // 
            // textBox
            // 
            textBox.Dock = DockStyle.Fill;
            textBox.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(238)));
            textBox.Location = new Point(0, 0);
            textBox.Multiline = true;
            textBox.Name = "textBox";
            textBox.ScrollBars = ScrollBars.Both;
            textBox.Size = new Size(966, 220);
            textBox.TabIndex = 0;
            // 
            // grid
            // 
            grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            grid.Dock = DockStyle.Fill;
            grid.Location = new Point(0, 0);
            grid.Name = "grid";
            grid.Size = new Size(966, 239);
            grid.TabIndex = 1;
            grid.Visible = false;
            // 
            // splitContainer1
            // 
            splitContainer1.BorderStyle = BorderStyle.Fixed3D;
            splitContainer1.Dock = DockStyle.Fill;
            splitContainer1.Location = new Point(0, 0);
            splitContainer1.Name = "splitContainer1";
            splitContainer1.Orientation = Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            splitContainer1.Panel1.Controls.Add(textBox);
            splitContainer1.Panel1.Controls.Add(panel1);
            // 
            // splitContainer1.Panel2
            // 
            splitContainer1.Panel2.Controls.Add(grid);
            splitContainer1.Size = new Size(970, 514);
            splitContainer1.SplitterDistance = 267;
            splitContainer1.TabIndex = 2;
            // 
            // panel1
            // 
            panel1.Controls.Add(wykonaj);
            panel1.Dock = DockStyle.Bottom;
            panel1.Location = new Point(0, 220);
            panel1.Name = "panel1";
            panel1.Size = new Size(966, 43);
            panel1.TabIndex = 0;
            // 
            // WykonajKomendeSQL
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(970, 514);
            Controls.Add(splitContainer1);
            Name = "WykonajKomendeSQL";
            Text = "WykonajKomendeSQL";
            Load += new EventHandler(WykonajKomendeSQL_Load);
            ((System.ComponentModel.ISupportInitialize)(grid)).EndInit();
            splitContainer1.Panel1.ResumeLayout(false);
            splitContainer1.Panel1.PerformLayout();
            splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(splitContainer1)).EndInit();
            splitContainer1.ResumeLayout(false);
            panel1.ResumeLayout(false);
            ResumeLayout(false);

        }
    }
}
