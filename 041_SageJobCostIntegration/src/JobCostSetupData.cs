/*
 * Settings bag passed through a job cost setup, holding a window handle, cancel and validity
 * flags, company and user credentials, two kinds of session data, a default category per cost type
 * and last-export details. It holds no logic of its own.
 */
using System;
using DorriVia.JobCost;

namespace Sage.JobCostIntegration
{
    public class JobCostSetupData
    {
        public IntPtr WindowHandle { get; set; }

        public bool UserCanceled { get; set; }

        public bool ValidSetup { get; set; }

        public bool SecurityChecked { get; set; }

        public string CompanyDisplayName { get; set; }

        public string CompanyId { get; set; }

        public string JcXmlData { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        public IntacctSessionData Intacct { get; set; }

        public SageCMSessionData SageCM { get; set; }

        public string DefaultLaborCategory { get; set; }

        public string DefaultMaterialCategory { get; set; }

        public string DefaultSubcontractorCategory { get; set; }

        public string DefaultEquipmentCategory { get; set; }

        public string DefaultOtherCategory { get; set; }

        public bool ApplyCategoriesToItems { get; set; }

        public bool AlreadyExported { get; set; }

        public DateTime LastExportDate { get; set; }
    }
}
