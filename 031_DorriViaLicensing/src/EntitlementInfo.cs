/*
 * Holds a license's entitlement settings as a flat object that XmlSerializer fills from the
 * attributes of a root EntitlementInfo element. Every string property passes its setter value
 * through GetTrimmedNonNullValue, and its backing field starts as an empty string, so these
 * getters never return null and carry no surrounding whitespace. Dates, integers and flags are
 * plain auto-properties that keep their type defaults when an attribute is absent. Demo is
 * excluded from serialization and can only be set from code.
 */
using System;
using System.Xml.Serialization;

namespace DorriVia.Licensing
{
   /// <summary>
   /// Represents license entitlement information, deserialized from XML.
   /// </summary>
   [XmlRoot("EntitlementInfo", Namespace = "")]
   public sealed class EntitlementInfo
   {
      #region Constructors

      /// <summary>
      /// XmlSerializer needs a public parameterless constructor to create the instance before it
      /// assigns attribute values.
      /// </summary>
      public EntitlementInfo() {
      }

      #endregion

      #region Public Properties

      [XmlAttribute("registrationName")]
      public string RegistrationName
      {
         get {
            return this.registrationName;
         }
         set
         {
            // A padded value such as "  Acme  " is stored as "Acme".
            this.registrationName = GetTrimmedNonNullValue(value);
         }
      }


      [XmlAttribute("clientId")]
      public string ClientId
      {
         get
         {
            return this.clientId;
         }
         set
         {
            this.clientId = GetTrimmedNonNullValue(value);
         }
      }

      /// <summary>
      /// DataType "date" maps to xs:date, so only the calendar date is written and read, and the
      /// time of day is not part of the attribute.
      /// </summary>
      [XmlAttribute("fileExpiration", DataType = "date")]
      public DateTime LicenseExpiration { get; set; }


      [XmlAttribute("estimatingVersion")]
      public string EstimatingVersion
      {
         get
         {
            return this.estimatingVersion;
         }
         set
         {
            this.estimatingVersion = GetTrimmedNonNullValue(value);
         }
      }


      [XmlAttribute("requiredDomainName")]
      public string RequiredDomainName
      {
         get
         {
            return this.requiredDomainName;
         }
         set
         {
            this.requiredDomainName = GetTrimmedNonNullValue(value);
         }
      }


      [XmlAttribute("requiredMachineName")]
      public string RequiredMachineName
      {
         get
         {
            return this.requiredMachineName;
         }
         set
         {
            this.requiredMachineName = GetTrimmedNonNullValue(value);
         }
      }


      [XmlAttribute("requiredMachineIP")]
      public string RequiredMachineIP
      {
         get
         {
            return this.requiredMachineIP;
         }
         set
         {
            this.requiredMachineIP = GetTrimmedNonNullValue(value);
         }
      }


      [XmlAttribute("requiredUserName")]
      public string RequiredUserName
      {
         get
         {
            return this.requiredUserName;
         }
         set
         {
            this.requiredUserName = GetTrimmedNonNullValue(value);
         }
      }

      /// <summary>
      /// When the attribute is missing, the value stays 0.
      /// </summary>
      [XmlAttribute("estimateItemCountLimit")]
      public int EstimateItemCountLimit { get; set; }

      /// <summary>
      /// Not read from or written to XML, so a deserialized instance has false here unless code
      /// sets it afterwards.
      /// </summary>
      [XmlIgnore]
      public bool Demo { get; set; }

      [XmlAttribute("canUseAdvancedReporting")]
      public bool CanUseAdvancedReporting { get; set; }

      [XmlAttribute("canUseCrews")]
      public bool CanUseCrews { get; set; }

      [XmlAttribute("canUseEPlan")]
      public bool CanUseEPlan { get; set; }

      [XmlAttribute("canUseModels")]
      public bool CanUseModels { get; set; }

      [XmlAttribute("securityData1")]
      public string SecurityData1
      {
         get
         {
            return this.securityData1;
         }
         set
         {
            this.securityData1 = GetTrimmedNonNullValue(value);
         }
      }

      [XmlAttribute("securityData2")]
      public string SecurityData2
      {
         get
         {
            return this.securityData2;
         }
         set
         {
            this.securityData2 = GetTrimmedNonNullValue(value);
         }
      }

      #endregion

      /// <summary>
      /// Null becomes an empty string before Trim, so a setter never stores null; for example, null
      /// gives "" and " \tABC\n" gives "ABC".
      /// </summary>
      private static string GetTrimmedNonNullValue(string value) {
         return (value ?? string.Empty).Trim();
      }

      #region private fields

      /// <summary>
      /// Initialized so the getter returns an empty string when the attribute is absent and the
      /// setter is never called.
      /// </summary>
      private string registrationName = string.Empty;

      private string clientId = string.Empty;

      private string estimatingVersion = string.Empty;

      private string requiredDomainName = string.Empty;

      private string requiredMachineName = string.Empty;

      private string requiredMachineIP = string.Empty;

      private string requiredUserName = string.Empty;

      private string securityData1 = string.Empty;

      private string securityData2 = string.Empty;

      #endregion
   }
}
