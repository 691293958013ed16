using System;

namespace DorriVia.JobCost
{
	/// <summary>
	/// Data that is entered by user.
	/// </summary>
	public class JobCostSetupData
	{
		/// <summary>
		/// Gets or sets window handle of the hosting program. 
		/// </summary> 
		/// <value>The window handle.</value>
		public IntPtr WindowHandle { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether the user canceled the operation.
		/// </summary>
		/// <value>
		/// <c>true</c> if [user canceled]; otherwise, <c>false</c>.
		/// </value>
		public bool UserCanceled { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether [valid setup].
		/// </summary>
		/// <value><c>true</c> if [valid setup]; otherwise, <c>false</c>.</value>
		public bool ValidSetup { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether [security checked].
		/// </summary>
		/// <value><c>true</c> if [security checked]; otherwise, <c>false</c>.</value>
		public bool SecurityChecked { get; set; }

		/// <summary>
		/// Gets or sets the data to pass back to host.
		/// </summary>
		/// <value>The company display name.</value>
		public string CompanyDisplayName { get; set; }

		/// <summary>
		/// Gets or sets the company id.
		/// </summary>
		/// <value>The company id.</value>
		public string CompanyId { get; set; }

		/// <summary>
		/// Gets or sets the jc export XML.
		/// </summary>
		/// <value>The jc export XML.</value>
		public string JcXmlData { get; set; }

		/// <summary>
		/// Gets or sets the name of the user.
		/// </summary>
		/// <value>The name of the user.</value>
		public string UserName { get; set; }

		/// <summary>
		/// Gets or sets the password.
		/// </summary>
		/// <value>The password.</value>
		public string Password { get; set; }

		/// <summary>
		/// Gets or sets the intacct.
		/// </summary>
		/// <value>The intacct.</value>
		public IntacctSessionData Intacct { get; set; }

		/// <summary>
		/// Gets or sets the sage cm.
		/// </summary>
		/// <value>The sage cm.</value>
		public SageCMSessionData SageCM { get; set; }

		/// <summary>
		/// Gets or sets the default labor category.
		/// </summary>
		/// <value>The default labor category.</value>
		public string DefaultLaborCategory { get; set; }

		/// <summary>
		/// Gets or sets the default material category.
		/// </summary>
		/// <value>The default material category.</value>
		public string DefaultMaterialCategory { get; set; }

		/// <summary>
		/// Gets or sets the default subcontractor category.
		/// </summary>
		/// <value>The default subcontractor category.</value>
		public string DefaultSubcontractorCategory { get; set; }

		/// <summary>
		/// Gets or sets the default equipment category.
		/// </summary>
		/// <value>The default equipment category.</value>
		public string DefaultEquipmentCategory { get; set; }

		/// <summary>
		/// Gets or sets the default other category.
		/// </summary>
		/// <value>The default other category.</value>
		public string DefaultOtherCategory { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether [apply categories to items].
		/// </summary>
		/// <value>
		///  <c>true</c> if [apply categories to items]; otherwise, <c>false</c>.
		///  </value>
		public bool ApplyCategoriesToItems { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether this instance is a project (as opposed to a job).
		/// </summary>
		public bool IsProject
		{
			// IsProject also exists on JobCostSession and SageCMSessionData. None of these classes
			// copies the value from one to another.
			get;
			set;
		}

		/// <summary>
		/// Gets or sets a value indicating whether [already exported].
		/// </summary>
		/// <value>
		///  <c>true</c> if [already exported]; otherwise, <c>false</c>.
		///  </value>
		public bool AlreadyExported { get; set; }

		/// <summary>
		/// Gets or sets the last export date.
		/// </summary>
		/// <value>The last export date.</value>
		public DateTime LastExportDate { get; set; }
	}
}
