using System;

namespace DorriVia.JobCost
{
	/// <summary>
	/// Logon information.
	/// </summary>
	public sealed class LogOnInfo
	{
		/// <summary>
		/// Gets or sets the Plug-in Id.
		/// </summary>
		/// <value>The Plug-in Id.</value>
		public Guid PluginId
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the name of the company.
		/// </summary>
		/// <value>The name of the company.</value>
		public string CompanyName
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the name of the user.
		/// </summary>
		/// <value>The name of the user.</value>
		public string UserName
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the password.
		/// </summary>
		/// <value>The password.</value>
		public string Password
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the lock at date time (in local date time).
		/// </summary>
		/// <value>The lock at.</value>
		public DateTime LockedAt
		{
			// JobCostSession stores local time here, converting the UTC value it reads from the
			// database.
			get;
			set;
		}

		/// <summary>
		/// ApplicationName and MachineName turn null into an empty string. The other strings in
		/// this class may be null.
		/// </summary>
		private string applicationName = string.Empty;

		/// <summary>
		/// Gets or sets application name (stored only, not a member of session info).
		/// </summary>
		public string ApplicationName
		{
			get
			{
				return applicationName;
			}

			set
			{
				applicationName = value ?? string.Empty;
			}
		}

		private string machineName = string.Empty;

		/// <summary>
		/// Gets or sets the machine name (stored only, not a member of session info).
		/// </summary>
		public string MachineName
		{
			get
			{
				return machineName;
			}

			set
			{
				machineName = value ?? string.Empty;
			}
		}
	}
}
