namespace DorriVia.JobCost
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Xml;
    using System.Xml.Serialization;

    /// <summary>
    /// The Job Cost integration service requires a XML-based serialized string for indicating details associated 
    /// with a specific Job Cost integration. This class represents the structure of that XML data.
    /// <para/>
    /// For ease of use in decoupled environments where this surface needs to be accessed remotely, the class provides 
    /// static Serialize() and Deserialize(string) methods. However, for local code that uses this class to declare, 
    /// define, validate and/or alter Job Cost integration data, each of these members can 
    /// be individually accessed at runtime.
    /// </summary>
    public sealed class JobCostInfo : IEquatable<JobCostInfo>
    {
        /// <summary>
        /// Indicates that this instance has read/write modifications pending since its creation. This is a convenience 
        /// member that can be used to determine whether saving this information is needed.
        /// </summary>
        [XmlIgnore]
        public bool HasPendingChanges { get; set; }

        /// <summary>
        /// Identifies the selected integration by Guid in this estimate.
        /// </summary>
        private Guid selectedInterface;
        /// <summary>
        /// Every setter below sets HasPendingChanges, including one that stores the same value
        /// again, so the flag means "was written" and not "differs".
        /// </summary>
        public Guid SelectedInterface
        {
            get { return selectedInterface; }
            set
            {
                HasPendingChanges = true;
                selectedInterface = value;
            }
        }

        /// <summary>
        /// Identifies the Job Cost company display name accessible from the selected integrated service.
        /// </summary>
        private string companyDisplayName;
        public string CompanyDisplayName
        {
            get { return companyDisplayName; }
            set
            {
                HasPendingChanges = true;
                // Null becomes an empty string, so the ordinal comparisons in Equals never see
                // null once a value has been assigned; before any assignment the field is still
                // null.
                companyDisplayName = value ?? string.Empty;
            }
        }

        /// <summary>
        /// Identifies the Job Cost company ID (not display name) accessible from the selected integrated service.
        /// </summary>
        private string companyId;
        public string CompanyId
        {
            get { return companyId; }
            set
            {
                HasPendingChanges = true;
                companyId = value ?? string.Empty;
            }
        }

        private string jobCostXml;
        /// <summary>
        /// Represents integration-specific data that may be necessary for serialization and usage by a particular implementation.
        /// </summary>
        public string JcXml
        {
            get { return jobCostXml; }
            set
            {
                HasPendingChanges = true;
                jobCostXml = value ?? string.Empty;
            }
        }

        /// <summary>
        /// Present to remain backwards-compatible with the original release of the text import/export integration module.
        /// </summary>
        public bool InterfaceSetup { get; set; }

        /// <summary>
        /// Defines the value that should be exported in the Job Cost integration for the default Labor cost code segment.
        /// This property corresponds to the default setting only (not every cost code available.)
        /// </summary>
        private string labor;
        public string Labor
        {
            get { return labor; }
            set
            {
                HasPendingChanges = true;
                labor = value ?? string.Empty;
            }
        }

        /// <summary>
        /// Defines the value that should be exported in the Job Cost integration for the default Material cost code segment.
        /// This property corresponds to the default setting only (not every cost code available.)
        /// </summary>
        private string material;
        public string Material
        {
            get { return material; }
            set
            {
                HasPendingChanges = true;
                material = value ?? string.Empty;
            }
        }

        /// <summary>
        /// Defines the value that should be exported in the Job Cost integration for the default Subcontractor cost code segment.
        /// This property corresponds to the default setting only (not every cost code available.)
        /// </summary>
        private string subcontractor;
        public string Subcontractor
        {
            get { return subcontractor; }
            set
            {
                HasPendingChanges = true;
                subcontractor = value ?? string.Empty;
            }
        }

        /// <summary>
        /// Defines the value that should be exported in the Job Cost integration for the default Equipment cost code segment.
        /// This property corresponds to the default setting only (not every cost code available.)
        /// </summary>
        private string equipment;
        public string Equipment
        {
            get { return equipment; }
            set
            {
                HasPendingChanges = true;
                equipment = value ?? string.Empty;
            }
        }

        /// <summary>
        /// Defines the value that should be exported in the Job Cost integration for the default Other cost code segment.
        /// This property corresponds to the default setting only (not every cost code available.)
        /// </summary>
        private string otherCategory;
        public string Other
        {
            get { return otherCategory; }
            set
            {
                HasPendingChanges = true;
                otherCategory = value ?? string.Empty;
            }
        }

        private bool alreadyExported;
        public bool AlreadyExported
        {
            get { return alreadyExported; }
            set
            {
                HasPendingChanges = true;
                alreadyExported = value;
            }
        }
        /// <summary>
        /// DateTime.MinValue is the default when nothing has been recorded.
        /// </summary>
        private DateTime lastExportDate;
        public DateTime LastExportDate
        {
            get { return lastExportDate; }
            set
            {
                HasPendingChanges = true;
                lastExportDate = value;
            }
        }

        private bool proposalExported;
        public bool ProposalExported
        {
            get { return proposalExported; }
            set
            {
                proposalExported = value;
                HasPendingChanges = true;
            }
        }
        private DateTime proposalLastExported;
        public DateTime ProposalLastExported
        {
            get { return proposalLastExported; }
            set
            {
                proposalLastExported = value;
                HasPendingChanges = true;
            }
        }

        private bool budgetExported;
        public bool BudgetExported
        {
            get { return budgetExported; }
            set
            {
                budgetExported = value;
                HasPendingChanges = true;
            }
        }
        private DateTime budgetLastExported;
        public DateTime BudgetLastExported
        {
            get { return budgetLastExported; }
            set
            {
                budgetLastExported = value;
                HasPendingChanges = true;
            }
        }

        private bool convertCrewUnits;
        public bool ConvertCrewUnits
        {
            get { return convertCrewUnits; }
            set
            {
                convertCrewUnits = value;
                HasPendingChanges = true;
            }
        }

        private bool isProject;
        public bool IsProject
        {
            get { return isProject; }
            set
            {
                isProject = value;
                HasPendingChanges = true;
            }
        }

        /// <summary>
        /// Deserializes the provided XML and returns the resulting hydrated JobCostInfo instance.
        /// </summary>
        public static JobCostInfo Deserialize(string jobCostXml)
        {
            if (string.IsNullOrEmpty(jobCostXml))
            {
                return new JobCostInfo();
            }

            // The XmlSerializer goes through the public setters, so the result comes back with
            // HasPendingChanges set to true.
            XmlSerializer serializer = new XmlSerializer(typeof(JobCostInfo));
            using (var sr = new StringReader(jobCostXml))
            using (var xr = XmlReader.Create(sr))
            {
                return (JobCostInfo)serializer.Deserialize(xr);
            }
        }

        /// <summary>
        /// Serializes the specified instance into XML and returns that value as a string.
        /// </summary>
        public static string Serialize(JobCostInfo jobCostInfo)
        {
            // StringWriter reports UTF-16, so the XML declaration says utf-16 and not utf-8.
            XmlSerializer serializer = new XmlSerializer(typeof(JobCostInfo));
            using (var sw = new StringWriter(CultureInfo.InvariantCulture))
            {
                serializer.Serialize(sw, jobCostInfo);
                sw.Flush();
                return sw.ToString();
            }
        }

        /// <summary>
        /// Resets the settings to empty, and HasPendingChanges comes out true because the setters
        /// called after the reset set it again.
        /// </summary>
        public void Clear()
        {
            CompanyDisplayName = string.Empty;
            CompanyId = string.Empty;
            Equipment = string.Empty;
            HasPendingChanges = false;
            InterfaceSetup = false;
            JcXml = string.Empty;
            Labor = string.Empty;
            Material = string.Empty;
            Other = string.Empty;
            SelectedInterface = Guid.Empty;
            Subcontractor = string.Empty;
            // These four are written to their fields directly, so they do not raise
            // HasPendingChanges; the proposal and budget export fields keep their values.
            alreadyExported = false;
            lastExportDate = DateTime.MinValue;
            convertCrewUnits = false;
            isProject = false;
            return;
        }

        /// <summary>
        /// Returns the stored default for one cost category; any category without a case gets an
        /// empty string.
        /// </summary>
        public string GetDefaultCategoryValue(JobCostCategory category)
        {
            switch (category)
            {
                case JobCostCategory.Equipment:
                    return Equipment;
                case JobCostCategory.Labor:
                    return Labor;
                case JobCostCategory.Material:
                    return Material;
                case JobCostCategory.Other:
                    return Other;
                case JobCostCategory.Subcontract:
                    return Subcontractor;

                default:
                    return string.Empty;
            }
        }

        public string Serialize()
        {
            return Serialize(this);
        }

        /// <summary>
        /// CompanyDisplayName and Equipment are case-sensitive here, and the other strings ignore
        /// case. CompanyId, the export flags, the export dates and ConvertCrewUnits are not
        /// compared at all.
        /// </summary>
        public bool Equals(JobCostInfo other)
        {
            if (other == null)
            {
                return false;
            }

            if (object.ReferenceEquals(this, other))
            {
                return true;
            }

            if (string.Compare(CompanyDisplayName, other.CompanyDisplayName, StringComparison.Ordinal) != 0)
            {
                return false;
            }

            if (string.Compare(Equipment, other.Equipment, StringComparison.Ordinal) != 0)
            {
                return false;
            }

            if (string.Compare(JcXml, other.JcXml, StringComparison.OrdinalIgnoreCase) != 0)
            {
                return false;
            }

            if (string.Compare(Labor, other.Labor, StringComparison.OrdinalIgnoreCase) != 0)
            {
                return false;
            }

            if (string.Compare(Material, other.Material, StringComparison.OrdinalIgnoreCase) != 0)
            {
                return false;
            }

            if (string.Compare(Other, other.Other, StringComparison.OrdinalIgnoreCase) != 0)
            {
                return false;
            }

            if (SelectedInterface != other.SelectedInterface)
            {
                return false;
            }

            if (IsProject != other.IsProject)
            {
                return false;
            }

            if (string.Compare(Subcontractor, other.Subcontractor, StringComparison.OrdinalIgnoreCase) != 0)
            {
                return false;
            }

            return true;
        }

        public override bool Equals(object obj)
        {
            var value = obj as JobCostInfo;

            return (value != null && this.Equals(value));
        }

        /// <summary>
        /// The hash uses only SelectedInterface, which Equals also compares, so equal instances
        /// always produce the same hash.
        /// </summary>
        public override int GetHashCode()
        {
            return this.SelectedInterface.GetHashCode();
        }
    }
}
