namespace Infra.XInfra.MDF {

using System.Xml.Serialization;


[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3056.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.vendor.example/WebAPI/")]
public class MDFKontrahent : object, System.ComponentModel.INotifyPropertyChanged {
    
    private string identyfikatorField;
    
    private string nazwaPelnaField;
    
    private string ulica_NrDomuField;
    
    private string kod_MiejscowoscField;
    
    private string nIPField;
    
    private string emailField;
    
    private string errorField;
    
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public string Identyfikator {
        get {
            return this.identyfikatorField;
        }
        set {
            this.identyfikatorField = value;
            this.RaisePropertyChanged("Identyfikator");
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public string NazwaPelna {
        get {
            return this.nazwaPelnaField;
        }
        set {
            this.nazwaPelnaField = value;
            this.RaisePropertyChanged("NazwaPelna");
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=2)]
    public string Ulica_NrDomu {
        get {
            return this.ulica_NrDomuField;
        }
        set {
            this.ulica_NrDomuField = value;
            this.RaisePropertyChanged("Ulica_NrDomu");
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=3)]
    public string Kod_Miejscowosc {
        get {
            return this.kod_MiejscowoscField;
        }
        set {
            this.kod_MiejscowoscField = value;
            this.RaisePropertyChanged("Kod_Miejscowosc");
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=4)]
    public string NIP {
        get {
            return this.nIPField;
        }
        set {
            this.nIPField = value;
            this.RaisePropertyChanged("NIP");
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=5)]
    public string Email {
        get {
            return this.emailField;
        }
        set {
            this.emailField = value;
            this.RaisePropertyChanged("Email");
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=6)]
    public string Error {
        get {
            return this.errorField;
        }
        set {
            this.errorField = value;
            this.RaisePropertyChanged("Error");
        }
    }

    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
		
    protected void RaisePropertyChanged(string propertyName)
    {
        System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
        if ((propertyChanged != null))
        {
            propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }
}
}
