using System;

namespace DorriVia.JobCost
{
	/// <summary>
	/// Second version of class for maintaining job setup data.
	/// </summary>
	/// <remarks>
	/// This class was created in order to avoid breaking the 1.0 definition of the same class.
	/// It has new properties/code-behind that can be set due to new features being added in version 1.2.
	/// </remarks>
	public sealed class JobCostSetupData2 : JobCostSetupData
	{
		/// <summary>
		/// Gets or sets a value indicating whether [proposal exported].
		/// </summary>
		/// <value>
		///  <c>true</c> if [proposal exported]; otherwise, <c>false</c>.
		/// </value>
		public bool ProposalExported
		{
			// This class only adds members, so an instance can be passed wherever JobCostSetupData
			// is expected.
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the proposal last exported.
		/// </summary>
		/// <value>The proposal last exported.</value>
		public DateTime ProposalLastExported
		{
			// Left as DateTime.MinValue until set. ProposalExported, not this date, records
			// whether an export happened.
			get;
			set;
		}

		/// <summary>
		/// Gets or sets a value indicating whether [budget exported].
		/// </summary>
		/// <value>
		///  <c>true</c> if [budget exported]; otherwise, <c>false</c>.
		/// </value>
		public bool BudgetExported
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the budget last exported.
		/// </summary>
		/// <value>The budget last exported.</value>
		public DateTime BudgetLastExported
		{
			// Like ProposalLastExported, this stays DateTime.MinValue until set. BudgetExported is
			// the flag to test.
			get;
			set;
		}

		/// <summary>
		/// Gets or sets a value indicating whether [import vendors into address book].
		/// </summary>
		/// <value>
		///  <c>true</c> if [import vendors into address book]; otherwise, <c>false</c>.
		/// </value>
		public bool ImportVendorsIntoAddressBook
		{
			get;
			set;
		}
	}
}
