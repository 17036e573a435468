/*
 * A C1 text box that keeps its own Value separately from the base value and offers three mask
 * modes: free text, an "00:00" hour-minute time, and a years-months-days span laid out by
 * YMDPresentation. Values come in through ValueXKP and are turned into text. Text goes back into
 * Value on TextChanged, in the Parsing handler and in _IsOk. _IsOk also runs the _CustomValidation
 * event and the required-field check, then shows the result through three error providers. While
 * _WalidacjaAutomatyczna is set, the control re-registers with InfraFormExtender on each
 * visibility change and unregisters in Dispose.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using C1.Win.C1Input;
using Narzedzia=Infra.Konwersje.Strings;
using Infra.Formy;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.XInfra.XKP.Kontrolki
{
	[Serializable]
	public class XKPMaskTextBox:C1.Win.C1Input.C1TextBox,IKontrolkaDoWalidacji, ICustomTypeDescriptor
	{
		private ErrorProvider erpShowRequired;
		private System.Drawing.Icon ikona = null;
		private System.ComponentModel.IContainer components;
		private bool _req = true;																//wymagane
		private bool _powiekszaj =false;														//powiekszanie pierwszej litery
		private ErrorProvider erpShowError;
		private ErrorProvider erpShowInfo;

		private string errorText = "Proszę wypełnić poprawną wartością.";
		private string nazwaPola="";
		private string errorProviderText="";

		private bool walidacjaAuto=true;
		private bool maskaInfra=false;
		private bool bledy=true;
		/// <summary>
		/// Backing store for the Value property declared below. That property hides the base value,
		/// which this class reads only through base.Value.
		/// </summary>
		private object wartosc = null;
		public event Infra.Formy.ValidateControl _CustomValidation=null;

		public XKPMaskTextBox()
		{
			InitializeComponent();
			this.TextDetached = true;
			// The Parsing handler substitutes the converted time or span for the base parse result
			// in the two mask modes.
			this.Parsing +=new ParseEventHandler(XKPMaskTextBox_Parsing);
			this.Parsed +=new ParseEventHandler(XKPMaskTextBox_Parsed);
		}

		public System.Drawing.Icon DajIkoneBledu() {return this.ikona;}

		#region dispose
		protected override void Dispose(bool disposing)
		{
			// Undoes the registration that InfraTextBox_VisibleChanged makes while automatic
			// validation is on.
			if(walidacjaAuto)
			{
				this.WyrejestrujKontrolke();
			}
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion
		#region componentDesignedInitComponents
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(XKPMaskTextBox));
			this.erpShowRequired = new System.Windows.Forms.ErrorProvider(this.components);
			this.erpShowError = new System.Windows.Forms.ErrorProvider(this.components);
			this.erpShowInfo = new System.Windows.Forms.ErrorProvider(this.components);
			((System.ComponentModel.ISupportInitialize)(this.erpShowRequired)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.erpShowError)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.erpShowInfo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			this.erpShowRequired.Icon = ((System.Drawing.Icon)(resources.GetObject("erpShowRequired.Icon"))) ?? this.erpShowRequired.Icon;
			this.erpShowError.Icon = ((System.Drawing.Icon)(resources.GetObject("erpShowError.Icon"))) ?? this.erpShowError.Icon;
			this.erpShowInfo.Icon = ((System.Drawing.Icon)(resources.GetObject("erpShowInfo.Icon"))) ?? this.erpShowInfo.Icon;
			this.ErrorInfo.ErrorMessage = "Wartość nie pasuje do maski";
			this.ErrorInfo.ErrorMessageCaption = "Błąd maski";
			this.ErrorInfo.ShowErrorMessage = false;
			this.TextChanged += new System.EventHandler(this.InfraTextBox_TextChanged);
			this.ValueChanged += new System.EventHandler(this.XKPMaskTextBox_ValueChanged);
			this.VisibleChanged += new System.EventHandler(this.InfraTextBox_VisibleChanged);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.InfraTextBox_KeyDown);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.InfraTextBox_KeyPress);
			this.Leave += new System.EventHandler(this.RequiredTextBox_Leave);
			this.Validating += new System.ComponentModel.CancelEventHandler(this.InfraTextBox_Validating);
			((System.ComponentModel.ISupportInitialize)(this.erpShowRequired)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.erpShowError)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.erpShowInfo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		#region props
		public bool _PoleWymagane
		{
			get {return this._req;}
			set {this._req=value;}
		}

		/// <summary>
		/// Returns null when Value is empty or is not a string, because the failed cast is caught.
		/// The setter simply assigns Text.
		/// </summary>
		public string NullText
		{
			get 
			{
				UpdateValueWithCurrentText();
				try
				{
					if(this.Value.ToString()=="")
					{
						return null;
					}
					else
					{
						return (string)this.Value;
					}
				}
				catch
				{
					return null;
				}
			}
			set {this.Text=value;}
		}

		public bool _PowiekszajPierwszaLitere
		{
			get {return this._powiekszaj;}
			set {this._powiekszaj=value;}
		}

		public void _ClearErrors()
		{
			this.erpShowRequired.SetError(this,"");
			this.erpShowError.SetError(this,"");
			this.erpShowInfo.SetError(this,"");
			this.errorProviderText = "";
		}

		private void RequiredTextBox_Leave(object sender, EventArgs e)
		{	
			// On leaving the field, capitalises the first character when enabled, for example
			// "abc" becomes "Abc", and then runs full validation so errors appear right away.
			if(this._powiekszaj && this.Text.Length > 0)
			{
				this.Text = 
					this.Text.Substring(0,1).ToUpper()
					+
					(this.Text.Length < 2 ? "" :this.Text.Substring(1));
			}
			_IsOk();
		}

		public string _ErrorText
		{
			get { return this.errorText;}
			set { this.errorText=value;}
		}

		private string GetErrorMessage()
		{
			try
			{
				// Fills the VALUE placeholder with the current value, so "VALUE is wrong" with
				// Value 5 reads "5 is wrong". If the replace throws, the raw template is returned.
				return this.errorText.Replace("VALUE",this.Value == null ? "" : this.Value.ToString());
			}
			catch
			{
				return this.errorText;
			}
		}


		public string _NazwaPola
		{
			get { return this.nazwaPola;}
			set { this.nazwaPola=value;}
		}


		[DefaultValue(true)]
		public bool _WalidacjaAutomatyczna
		{
			get {return walidacjaAuto;}
			set { walidacjaAuto=value;}
		}

		[DefaultValue(false)]
		public bool _MaskaINFRA
		{
			get { return maskaInfra;}
			set { maskaInfra=value;}
		}


		[System.ComponentModel.Category("Format")]
		[System.ComponentModel.DefaultValue("")]
		public new string EditMask
		{
			get{return base.EditMask;}
			set 
			{
				// With _MaskaINFRA set, the mask is converted through InfraMask2C1Mask first. If
				// that conversion throws, the previous mask stays in place.
				if(this._MaskaINFRA)
				{
					try
					{
						base.EditMask = Konwersje.Strings.InfraMask2C1Mask(value);	
					}
					catch
					{
					}
				}
				else
				{
					base.EditMask = value;
				}
			}
		}

		[DefaultValue(true)]
		public bool _WyswietlajBledy
		{
			get {return this.bledy;}
			set {bledy=value;}
		}

		public string _GetDialogBoxErrorMessage()
		{
			return nazwaPola + " : " +errorProviderText;
		}
		#endregion

		#region funkcje pomocnicze
		public void RejestrujKontrolke()
		{
			// Registration happens only at run time. Any exception from adding the control to the
			// list for its form is swallowed.
			if (LicenseManager.UsageMode!=LicenseUsageMode.Designtime)
			{
				if(DesignMode==false)
				{
					try
					{
						InfraFormExtender.DodajDoListy((IKontrolkaDoWalidacji)this, FindForm());
					}
					catch
					{}
				}
			}
		}

		public void WyrejestrujKontrolke()
		{
			if (System.ComponentModel.LicenseManager.UsageMode!=System.ComponentModel.LicenseUsageMode.Designtime)
			{
				if(DesignMode==false)
				{
					try
					{
						InfraFormExtender.UsunZListy((IKontrolkaDoWalidacji)this, FindForm());
					}
					catch
					{}
				}
			}
		}
		private void InfraTextBox_ParentChanged(object sender, System.EventArgs e)
		{
		}


		private void InfraTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
		}

		
		private void InfraTextBox_VisibleChanged(object sender, System.EventArgs e)
		{
			if (LicenseManager.UsageMode==LicenseUsageMode.Designtime || DesignMode )
			{
			}
			else
			{
				// Removing before adding re-registers the control against whatever form FindForm
				// returns at that moment.
				if(walidacjaAuto)
				{
					this.WyrejestrujKontrolke();
					this.RejestrujKontrolke();
				}
			}
		}
		#endregion

		private void InfraTextBox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Read-only mode blocks keys here, and KeyPress blocks characters as well.
			if (this.ReadOnly==true)
			{
				e.SuppressKeyPress = true;
			}
			else
			{
			}
		}


		private void InfraTextBox_TextChanged(object sender, System.EventArgs e)
		{
			// Value is cleared first. Only the unmasked mode copies the base value back; the two
			// mask modes leave Value null until Parsing or _IsOk converts the text.
			this.Value=null;
			this.UpdateValueWithCurrentText();
			if(xkpMask == XKPMaskEnum.None)
				this.Value = base.Value;
		}

		private void XKPMaskTextBox_ValueChanged(object sender, System.EventArgs e)
		{
			// ValueXKPChanged follows the base control's ValueChanged event. Assigning this
			// class's own Value does not raise it.
			OnValueXKPChanged(System.EventArgs.Empty);
		}


		public bool _IsOk()
		{				
			// Starts by clearing all three error providers, then refreshes Value from the current
			// text using the active mask mode.
			this._ClearErrors();

			switch (xkpMask)
			{
				case XKPMaskEnum.None : 
					UpdateValueWithCurrentText();
					break;
				case XKPMaskEnum.TimeHHMM :
					this.Value = TimeHHMMStringToDecimal(Text);
					break;
				case XKPMaskEnum.TimeSpanYMD :
					this.Value = this.TextToWymiarCzasuLMD();
					break;
			}


			if(this._CustomValidation != null)
			{
				CustomValidationEventArgs ev = new CustomValidationEventArgs();
				this._CustomValidation(this,ev);

				// A critical custom error stops validation with false. A non-critical one is shown
				// with the info provider and validation continues. errorProviderText is set even
				// when _WyswietlajBledy hides the icons.
				if(ev.ErrorMessage != "")
				{
					if(ev.CriticalError)
					{
						if(this.bledy)
						{	
							this.erpShowError.SetError(this,ev.ErrorMessage);
							this.ikona = this.erpShowError.Icon;
						}
						this.errorProviderText = ev.ErrorMessage;	
						return false;
					}
					else
					{
						if(this.bledy)
						{
							this.erpShowInfo.SetError(this,ev.ErrorMessage);
							this.ikona = this.erpShowInfo.Icon;
						}
						this.errorProviderText = ev.ErrorMessage;
					}
				}
			}

			// Fields that are not required pass once custom validation has no critical error.
			if(!this._req)return true;//jeżeli nie ma pustej wartości w poprzedniej walidacji to zwróć true

			if(this.Text.ToString()=="")
			{
				string komunikat = "Pole " + this._NazwaPola + " jest wymagane!";
				this.erpShowError.SetError(this,"");
				this.erpShowInfo.SetError(this,"");
				if(bledy)
				{
					this.erpShowRequired.SetError(this,komunikat);
					ikona=this.erpShowRequired.Icon;
				}
				errorProviderText=komunikat;
				return false;
			}

			//mam pole wymagane i wypełnione
			//muszę także sprawdzić czy pole nie ma wartości pustej

			bool aen = this.Enabled;
			bool rn = this.ReadOnly;
			this.Enabled=true;
			this.ReadOnly=false;
			this.ReadOnly=rn;
			this.Enabled=aen;
			// A required field also fails when Text is non-empty but Value is null, DBNull or an
			// empty string; the message then comes from _ErrorText.
			if((this.Value==null || this.Value.GetType()==typeof(System.DBNull)) || this.Value.ToString()=="")
			{
				if(bledy)
				{
					this.erpShowRequired.SetError(this,this.GetErrorMessage());
					ikona=this.erpShowRequired.Icon;
				}
				this.errorProviderText=GetErrorMessage();
				return false;
			}

			return true;
		}

		private void InfraTextBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (this.ReadOnly==true)
			{
				e.Handled = true;
			}
			else
			{
				switch (XKPMask)
				{
					case XKPMaskEnum.TimeHHMM :
						// With the mask "00:00" the colon sits at index 2, so at caret position 3
						// (the tens digit of the minutes) only 0–5 are accepted, keeping minutes
						// below 60.
						if(this.SelectionStart == this.EditMask.IndexOf(":")+1)
							if("012345".IndexOf(e.KeyChar.ToString())<0)
								e.Handled = true;
						break;
				}
			}
		}

		// C1 maska
		public object Value
		{
			get {return this.wartosc;}
			set {this.wartosc = value;}
		}

		//jeżeli Flag==true następnymi właściwsciami będą
		//YMDPresentation
		public bool Flag
		{
			// Named in the DynamicBrowsable attribute on YMDPresentation, which ties that
			// property's visibility to the TimeSpanYMD mode.
			get {return this.XKPMask == XKPMaskEnum.TimeSpanYMD;}			
		}       


		//----- YMDPresentation
		[System.ComponentModel.Category("XKP")]
		[System.ComponentModel.DefaultValue(YMD_DescriptionEnum.empty)]
		[DynamicBrowsableAttribute("Flag")]
		public PresentationYMD YMDPresentation
		{
			get{return ymdPresentation;} 
			set
			{
				ymdPresentation = value;
				// The mask is rebuilt for the current mode. Only the TimeSpanYMD branch of
				// RebuildMask reads the presentation.
				RebuildMask(XKPMask);
			}
		}
		private PresentationYMD ymdPresentation;

		//----- XKPMask
		[System.ComponentModel.Category("XKP")]
		[System.ComponentModel.DefaultValue("None")]
		[System.ComponentModel.RefreshProperties(System.ComponentModel.RefreshProperties.All)]
		public XKPMaskEnum XKPMask
		{
			get
			{
				return xkpMask;
			}
			set
			{
				// xkpMask must be assigned before the switch, because the YMDPresentation setter
				// calls RebuildMask(XKPMask) and would otherwise rebuild for the old mode. The
				// None and TimeHHMM modes reset the presentation, which also rebuilds the mask;
				// TimeSpanYMD keeps the current presentation.
				xkpMask = value;
				switch (value)
				{
					case XKPMaskEnum.None : 
						YMDPresentation = XKPDefaults.DefaultPresentationYMD;
						break;
					case XKPMaskEnum.TimeHHMM : 
						YMDPresentation = XKPDefaults.DefaultPresentationYMD;
						break;
					case XKPMaskEnum.TimeSpanYMD :
						RebuildMask (value);
						break;
				}
			}
		}
		private XKPMaskTextBox.XKPMaskEnum xkpMask = XKPMaskEnum.None;

		/// <summary>
		/// Sets the C1 mask, prompt character and EmptyText for the chosen mode and returns the
		/// mask as read back from MaskInfo. None clears the mask and redisplays ValueXKP as plain
		/// text. TimeHHMM uses "00:00". TimeSpanYMD asks ValueText for a mask of zeros, for example
		/// "00; 00; 00" for short YMD.
		/// </summary>
		private string RebuildMask(XKPMaskEnum xkpmask)
		{
			string editMask = "";
			this.SuspendLayout();

			if (xkpmask == XKPMaskEnum.None)
			{	
				this.MaskInfo.PromptChar= '_';
				// The chained assignment gives EmptyText and the C1 edit mask the same value, so
				// SetEmpty later shows the bare mask.
				MaskInfo.EditMask = this.EmptyText = ""; 
				editMask = this.MaskInfo.EditMask;
				string tekst = System.Convert.ToString(ValueXKP);
				NullText="";
				this.Text = tekst;
			}		
			else if (xkpmask == XKPMaskEnum.TimeHHMM )
			{
				this.MaskInfo.PromptChar= '0';
				this.MaskInfo.EditMask = this.EmptyText = "00:00";
				editMask = this.MaskInfo.EditMask;
			}
			else if (xkpmask == XKPMaskEnum.TimeSpanYMD )
			{
				WymiarCzasuLMD wymiarCzasuLMD= new WymiarCzasuLMD();
				if((Value!=null) && (Value.GetType()==typeof(Infra.XInfra.XKP.StrukturyDanychKP.WymiarCzasuLMD)))
					wymiarCzasuLMD= (Infra.XInfra.XKP.StrukturyDanychKP.WymiarCzasuLMD)Value;
				editMask=ymdPresentation.ValueText(wymiarCzasuLMD.Lata,wymiarCzasuLMD.Miesiace, wymiarCzasuLMD.Dni, true);

				this.MaskInfo.PromptChar= '0';
				this.MaskInfo.EditMask = this.EmptyText = editMask;
				editMask = this.MaskInfo.EditMask;
			}

			this.ResumeLayout();

			return editMask;
		}


		//----- EmptyText
		[System.ComponentModel.Category("XKP")]
		[System.ComponentModel.DefaultValue("")]
		public new string EmptyText
		{
			get{return emptyText;} 
			set{emptyText = value;}
		}
		private string emptyText="";

		private void XKPMaskTextBox_Parsed(object sender, ParseEventArgs e)
		{
		}

		private void XKPMaskTextBox_Parsing(object sender, ParseEventArgs e)
		{
			// Supplies the converted decimal time or span struct as the parse result in the two
			// mask modes. In the unmasked mode the base parse result stands.
			switch (xkpMask)
			{
				case XKPMaskEnum.TimeHHMM :
					e.Value					= TimeHHMMStringToDecimal(Text);
					break;
				case XKPMaskEnum.TimeSpanYMD :
					e.Value					= this.TextToWymiarCzasuLMD();
					break;
			}
		}
		
		public enum XKPMaskEnum:int
		{
			None = 0,
			TimeHHMM,
			TimeSpanYMD
		}


		[System.ComponentModel.Bindable(true)]
		[System.ComponentModel.DefaultValue(null)]
		public object ValueXKP
		{
			get { return Value; }
			set 
			{ 
				// Null and DBNull both clear the control to EmptyText.
				if (value == null || value == System.DBNull.Value)
				{
					SetEmpty();
					return;
				}
				Type type = value.GetType();
				switch (XKPMask)
				{
					case XKPMaskEnum.None :
						Value = value;
						break;
					case XKPMaskEnum.TimeHHMM :
						// Numeric types go through the decimal hour.minute form, DateTime through
						// its hour and minute, and WymiarCzasuHMS through InfraSqlHM. A value of
						// any other type leaves text and Value unchanged.
						if (type==typeof(decimal) || type==typeof(double) || type==typeof(float) || type==typeof(int) || type==typeof(short) || type==typeof(byte))
							TimeHHMMFromDecimal(value);
						else
							if (type==typeof(System.DateTime))
							TimeHHMMFromDateTime(value);
						else
							if (type==typeof(WymiarCzasuHMS))
							TimeHHMMFromWymiarCzasuHMS((WymiarCzasuHMS)value);
						break;
					case XKPMaskEnum.TimeSpanYMD :
						// The span mode accepts a string in the fixed eight-character layout or a
						// WymiarCzasuLMD struct. Other types are ignored.
						if (type==typeof(string))
							TimeSpanYMDFromStringLMD(value.ToString());
						else
							if (type==typeof(WymiarCzasuLMD))
							TimeSpanYMDFromStructLMD((WymiarCzasuLMD)value);
						break;
				}
			}
		}

		public event System.EventHandler ValueXKPChanged;

		protected virtual void OnValueXKPChanged(System.EventArgs eventArgs)
		{
			if (ValueXKPChanged != null)
			{
				ValueXKPChanged(this, eventArgs);
			}
		} 


		private void SetEmpty()
		{
			Text=this.EmptyText;
			// po zmianie tekstu w kontrolce nie jest odświeżana właścivość Value
			// a przy SetEmpty Text byłby ustawiony, ale Value wciąż starym numerem (np. 0 dla EditNumeric)
			UpdateValueWithCurrentText();
		}

		private void TimeHHMMFromDecimal(object value)
		{
			try
			{
				// Decimals use an hour.minute encoding, not fractions of an hour. 7.30 shows
				// "07:30" and 7.5 shows "07:50". For -1.15 the truncated hour is -1, shown "-01",
				// and the absolute fraction gives "15". A conversion failure empties the control.
				decimal dec_time = System.Convert.ToDecimal(value);
				Text = decimal.Truncate(dec_time).ToString("00");
				Text += ":"+decimal.Multiply(100, Math.Abs(decimal.Subtract(dec_time,decimal.Truncate(dec_time)))).ToString("00");
				this.Value = value;
			}
			catch
			{
				SetEmpty();
			}
		}
		
		private void TimeHHMMFromDateTime(object value)
		{
			try
			{
				DateTime dt = System.Convert.ToDateTime(value);
				Text = dt.Hour.ToString("00");
				Text += ":"+dt.Minute.ToString("00");
				this.Value = value;
			}
			catch
			{
				SetEmpty();
			}
		}

		private void TimeHHMMFromWymiarCzasuHMS(WymiarCzasuHMS value)
		{
			try
			{
				TimeHHMMFromDecimal(value.InfraSqlHM);
			}
			catch
			{
				SetEmpty();
			}
		}


		private void TimeSpanYMDFromStringLMD(string value)
		{

			// przyjmowany jest tekst o formacie ' LMD' uzupelnionym akpitami na 8 znaków, np. '  12 04 15' dla LMD 12, 04, 15

				string val = "        "+value ;
				// Padding on the left means short input is read from the right. For example, "4
				// 15" becomes "    4 15", which gives years 0 (blank), months 4 and days 15.
				val = val.Substring(val.Length-8,8) ;

				int l=0;
				int m=0;
				int d=0;
				int.TryParse(val.Substring(0,2),out l);
				int.TryParse(val.Substring(3,2),out m);
				int.TryParse(val.Substring(6,2),out d);

				WymiarCzasuLMD wymiarCzasu = new WymiarCzasuLMD(l,m,d);
				TimeSpanYMDFromStructLMD(wymiarCzasu);
		 
		}

		private void TimeSpanYMDFromStructLMD(WymiarCzasuLMD value)
		{
			this.Value=value;		
			// Value keeps the struct and Text shows its labelled form from the current
			// presentation, so the presentation should be set before the value.
			this.Text=ymdPresentation.ValueText(value.Lata, value.Miesiace, value.Dni, false);
		}


		#region TimeHHMMStringToDecimal
		public static decimal TimeHHMMStringToDecimal(string timehhmm_string)
		{
			decimal hour=0;
			decimal min=0;
			string[] s = timehhmm_string.Split(':');
			// Text without a colon gives 0. Parts that fail to parse also stay 0.
			if(s.Length>1)
			{
				decimal.TryParse(s[0],out hour);
				decimal.TryParse(s[1],out min);
			}
			// The minutes take the sign of the hour, so "-01:15" gives -1 - 0.15 = -1.15, the
			// inverse of TimeHHMMFromDecimal.
			min = ((hour<0)?-1:1) * min;
			decimal result = hour + min/100;

			return result;
		}

		#endregion

		#region TimeHHMMStringToDateTime
		public static DateTime TimeHHMMStringToDateTime(string timehhmm_string)
		{
			DateTime result=XKPConst.DataZerowa;

			double hour=0;
			double min=0;
			string[] s = timehhmm_string.Split(':');
			if(s.Length>1)
			{
				double.TryParse(s[0],out hour);
				double.TryParse(s[1],out min);
			}
			else
			{
				// Text without a colon returns XKPConst.DataZerowa. Otherwise the hours and
				// minutes are added to XKPConst.DataMinimalna.
				return result;
			}
			
			min = ((hour<0)?-1:1) * min;
			DateTime dt = XKPConst.DataMinimalna;
			dt = dt.AddHours(hour);
			result= dt.AddMinutes(min);

			return result;
		}

		#endregion

		#region TextToWymiarCzasuLMD

		public WymiarCzasuLMD TextToWymiarCzasuLMD()
		{
			// Reads the span back using the fixed offsets of YMDPresentation.Value, so Text must
			// still have the layout ValueText produced.
			return YMDPresentation.Value(Text);
		}
		#endregion
	}
}
