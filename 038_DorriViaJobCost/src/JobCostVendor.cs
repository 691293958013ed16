namespace DorriVia.JobCost
{
	/// <summary>
	/// Class representing address book vendor for use in JC and Estimating.
	/// </summary>
	public sealed class JobCostVendor
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="JobCostVendor"/> class.
		/// </summary>
		public JobCostVendor()
		{
			// Nothing to do here.
		}

		/// <summary>
		/// Gets or sets the ID.
		/// </summary>
		/// <value>The ID.</value>
		public string ID
		{
			// Every vendor field is a plain string with no default and no validation, so each is
			// null until assigned.
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		/// <value>The name.</value>
		public string Name
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the short name.
		/// </summary>
		/// <value>The short name.</value>
		public string ShortName
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the contact name.
		/// </summary>
		/// <value>The contact name.</value>
		public string ContactName
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the address.
		/// </summary>
		/// <value>The address.</value>
		public string Address
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the address2.
		/// </summary>
		/// <value>The address2.</value>
		public string Address2
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the city.
		/// </summary>
		/// <value>The city.</value>
		public string City
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the state.
		/// </summary>
		/// <value>The state.</value>
		public string State
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the zip code.
		/// </summary>
		/// <value>The zip code.</value>
		public string ZipCode
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the phone number.
		/// </summary>
		/// <value>The phone number.</value>
		public string PhoneNumber
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the pager phone number.
		/// </summary>
		/// <value>The pager phone number.</value>
		public string PagerPhoneNumber
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the fax phone number.
		/// </summary>
		/// <value>The fax phone number.</value>
		public string FaxPhoneNumber
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the mobile phone number.
		/// </summary>
		/// <value>The mobile phone number.</value>
		public string MobilePhoneNumber
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the home phone number.
		/// </summary>
		/// <value>The home phone number.</value>
		public string HomePhoneNumber
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the email address.
		/// </summary>
		/// <value>The email address.</value>
		public string EmailAddress
		{
			get;
			set;
		}
	}
}
