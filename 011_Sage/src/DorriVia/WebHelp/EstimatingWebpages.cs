namespace DorriVia.WebHelp
{
  using System.Xml.Serialization;

  /// <summary>
  /// Definition of Class EstimatingWebpages
  /// </summary>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
  [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
  public partial class EstimatingWebpages {
      
      private Webpage[] itemsField;

      /// <remarks/>
      [System.Xml.Serialization.XmlElementAttribute("Webpage", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
      public Webpage[] Items {
        get {
            return this.itemsField;
        }
        set {
            this.itemsField = value;
        }
      }
  }

  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
  public partial class Webpage {
      
      private string idField;
      
      private string uriField;

      private string noteField;

      /// <remarks/>
      [System.Xml.Serialization.XmlAttributeAttribute()]
      public string Id {
        get {
            return this.idField;
        }
        set {
            this.idField = value;
        }
      }

      /// <remarks/>
      [System.Xml.Serialization.XmlAttributeAttribute()]
      public string Uri {
        get {
            return this.uriField;
        }
        set {
            this.uriField = value;
        }
      }

      /// <remarks/>
      [System.Xml.Serialization.XmlAttributeAttribute()]
      public string Note
      {
        get
        {
          return this.noteField;
        }
        set
        {
          this.noteField = value;
        }
      }
  }
}
