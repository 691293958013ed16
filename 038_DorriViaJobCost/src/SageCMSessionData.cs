namespace DorriVia.JobCost
{
	/// <summary>
	/// Session data for SageCM.
	/// </summary>
	public sealed class SageCMSessionData
	{
		/// <summary>
		/// Gets or sets the token (string value) of the session.
		/// </summary>
		/// <value>The token string.</value>
		public string TokenString
		{
			// Every string here stays null until assigned.
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the refresh token (string value) of the session.
		/// </summary>
		/// <value>The refresh token string.</value>
		public string RefreshTokenString
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the account id of the session.
		/// </summary>
		/// <value>The account id.</value>
		public string AccountId
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the integration key of the session.
		/// </summary>
		/// <value>The integration key.</value>
		public string IntegrationKey
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the new estimate id.
		/// </summary>
		/// <value>The new estimate id.</value>
		public int NewEstimateId
		{
			// Zero until set.
			get;
			set;
		}

		/// <summary>
		/// Gets or sets whether the current instance is a project (as opposed to a job).
		/// </summary>
		public bool IsProject
		{
			get;
			set;
		}
	}
}
