// Okno wyboru jednej daty (albo miesiąca): etykieta, pole daty z zakresem i walidacją własną,
// przyciski OK/Anuluj; PokazOkno zwraca wybraną datę albo null.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1Input;

namespace Infra.Formy
{
	/// <summary>
	/// Okno wyboru daty. Walidacja własna (_CustomValidation) dostaje jako nadawcę pole daty
	/// (InfraDateEdit).
	/// </summary>
	public class FrmWyborDaty : Form
	{
		private readonly Label lblEtykieta;
		private readonly InfraDateEdit dataEdit;
		private readonly Button btnOK;
		private readonly Button btnAnuluj;
		private readonly InfraFormExtender extender;
		private DateTime? minimalna;
		private DateTime? maksymalna;
		private FormatTypeEnum formatDaty = FormatTypeEnum.ShortDate;
		private string wlasnyFormat = null;

		/// <summary>Walidacja własna wybranej daty (nadawca: pole daty).</summary>
		public event ValidateControl _CustomValidation;

		public FrmWyborDaty()
		{
			lblEtykieta = new Label();
			dataEdit = new InfraDateEdit();
			btnOK = new Button();
			btnAnuluj = new Button();
			extender = new InfraFormExtender();
			SuspendLayout();

			// The label holds a prompt of up to four lines beside the date field.
			lblEtykieta.AutoSize = false;
			lblEtykieta.Location = new Point(12, 18);
			lblEtykieta.Size = new Size(150, 56);
			lblEtykieta.TextAlign = ContentAlignment.TopLeft;

			dataEdit.Location = new Point(168, 15);
			dataEdit.Size = new Size(120, 20);
			dataEdit._Wymagane = true;
			dataEdit._NazwaPola = "Data";
			dataEdit.VisibleButtons = DropDownControlButtonFlags.DropDown;
			dataEdit._CustomValidation += DataEdit__CustomValidation;

			extender.Location = new Point(12, 80);
			extender.Size = new Size(276, 16);
			extender.TabStop = false;

			btnOK.Text = "&OK";
			btnOK.Location = new Point(132, 103);
			btnOK.Size = new Size(75, 23);
			btnOK.Click += BtnOK_Click;

			btnAnuluj.Text = "&Anuluj";
			btnAnuluj.Location = new Point(213, 103);
			btnAnuluj.Size = new Size(75, 23);
			btnAnuluj.DialogResult = DialogResult.Cancel;
			btnAnuluj.CausesValidation = false;

			ClientSize = new Size(300, 138);
			Controls.Add(lblEtykieta);
			Controls.Add(dataEdit);
			Controls.Add(extender);
			Controls.Add(btnOK);
			Controls.Add(btnAnuluj);
			AcceptButton = btnOK;
			CancelButton = btnAnuluj;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ResumeLayout(false);
		}

		/// <summary>Okno z tytułem i etykietą pola.</summary>
		public FrmWyborDaty(string tytul, string etykieta) : this()
		{
			Text = tytul;
			lblEtykieta.Text = etykieta;
		}

		/// <summary>
		/// Format pola daty. Wartość spoza znanych formatów oznacza wybór miesiąca (MM-yyyy).
		/// </summary>
		public FormatTypeEnum FormatDaty
		{
			get { return formatDaty; }
			set
			{
				formatDaty = value;
				UstawFormat();
			}
		}

		/// <summary>Własny format daty (np. "MM/yyyy"); ma pierwszeństwo przed FormatDaty.</summary>
		[DefaultValue(null)]
		public string WlasnyFormat
		{
			get { return wlasnyFormat; }
			set
			{
				wlasnyFormat = value;
				UstawFormat();
			}
		}

		private void UstawFormat()
		{
			string format = wlasnyFormat;
			if (string.IsNullOrEmpty(format) && !Enum.IsDefined(typeof(FormatTypeEnum), formatDaty)) format = "MM-yyyy";
			if (!string.IsNullOrEmpty(format))
			{
				dataEdit.FormatType = FormatTypeEnum.CustomFormat;
				dataEdit.CustomFormat = format;
				dataEdit.DisplayFormat.FormatType = FormatTypeEnum.CustomFormat;
				dataEdit.DisplayFormat.CustomFormat = format;
				dataEdit.EditFormat.FormatType = FormatTypeEnum.CustomFormat;
				dataEdit.EditFormat.CustomFormat = format;
			}
			else
			{
				dataEdit.FormatType = formatDaty;
				dataEdit.DisplayFormat.FormatType = formatDaty;
				dataEdit.EditFormat.FormatType = formatDaty;
			}
		}

		/// <summary>
		/// Pokazuje okno z podaną datą; zwraca wybraną datę albo null po anulowaniu.
		/// </summary>
		public DateTime? PokazOkno(string tytul, string etykieta, DateTime data)
		{
			return PokazOkno(tytul, etykieta, data, null, null);
		}

		/// <summary>
		/// Pokazuje okno z podaną datą i dopuszczalnym zakresem dat; zwraca wybraną datę albo null
		/// po anulowaniu.
		/// </summary>
		public DateTime? PokazOkno(string tytul, string etykieta, DateTime data, DateTime? dataOd, DateTime? dataDo)
		{
			return PokazOkno(tytul, etykieta, data, dataOd, dataDo, null);
		}

		/// <summary>
		/// Pokazuje okno (modalnie nad oknem rodzica, może być null) z podaną datą i dopuszczalnym
		/// zakresem dat; zwraca wybraną datę albo null po anulowaniu.
		/// </summary>
		public DateTime? PokazOkno(string tytul, string etykieta, DateTime data, DateTime? dataOd, DateTime? dataDo, IWin32Window oknoRodzica)
		{
			Text = tytul;
			lblEtykieta.Text = etykieta;
			minimalna = dataOd;
			maksymalna = dataDo;
			dataEdit.Value = data;
			if (ShowDialog(oknoRodzica) != DialogResult.OK || dataEdit.ValueIsDbNull) return null;
			return dataEdit.Value;
		}

		/// <summary>Czy format pola nie ma dnia (wybór miesiąca).</summary>
		private bool CzyWyborMiesiaca()
		{
			return dataEdit.FormatType == FormatTypeEnum.CustomFormat && dataEdit.CustomFormat.IndexOf('d') < 0;
		}

		private void BtnOK_Click(object sender, EventArgs e)
		{
			if (!InfraFormExtender.Validate(this)) return;
			DialogResult = DialogResult.OK;
		}

		private void DataEdit__CustomValidation(object sender, CustomValidationEventArgs e)
		{
			if (!dataEdit.ValueIsDbNull)
			{
				DateTime d = dataEdit.Value;
				DateTime? od = minimalna.HasValue ? minimalna.Value.Date : (DateTime?)null;
				if (od.HasValue && CzyWyborMiesiaca()) od = new DateTime(od.Value.Year, od.Value.Month, 1);
				if (od.HasValue && d < od.Value || maksymalna.HasValue && d > maksymalna.Value.Date)
				{
					e.CriticalError = true;
					e.ErrorMessage = "Data musi być z zakresu " + (minimalna.HasValue ? minimalna.Value.ToShortDateString() : "")
						+ " - " + (maksymalna.HasValue ? maksymalna.Value.ToShortDateString() : "");
					return;
				}
			}
			if (_CustomValidation != null) _CustomValidation(dataEdit, e);
		}
	}
}
