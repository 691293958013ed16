namespace Sage.WebHelp
{
	/// <summary>
	/// Specifies a webpage that is displayed by the Estimating 
	/// webhelp viewer tabs.
	/// </summary>
	/// <remarks>
	/// Pass the desired webpage to the WebHelpViewer.GetWebpageFileText 
	/// method.
	/// </remarks>
	public enum EstimatingWebpage
	{
		/// <summary>
		/// The Timberline Estimating support site displayed on the 
		/// Timberline Home tab.
		/// </summary>
		TimberlineHome,
		/// <summary>
		/// The help services website displayed on the Help Services 
		/// tab.
		/// </summary>
		HelpServices,
		/// <summary>
		/// The Timberline Estimating Knowledgebase.
		/// </summary>
		Knowledgebase,
		/// <summary>
		/// The Sage Train Schedule page.
		/// </summary>
		SageUniversity,
		/// <summary>
		/// The Web chat page.
		/// </summary>
		WebChat,
		/// <summary>
		/// The Timberline Users Group page.
		/// </summary>
		TimberlineUsersGroup,
		/// <summary>
		/// The Timberline Estimating news page.
		/// </summary>
		News,
		/// <summary>
		/// The Contact Us page.
		/// </summary>
		ContactSage,
		/// <summary>
		/// The Enhancement Requests page.
		/// </summary>
		SubmitEnhancementRequest,
		/// <summary>
		/// The Documentation page.
		/// </summary>
		ProductDocuments,
		/// <summary>
		/// The Community Page.
		/// </summary>
		OnlineCommunity,
		/// <summary>
		/// The Support page.
		/// </summary>
		RemoteSupport,
		/// <summary>
		/// The Release Notes page.
		/// </summary>
		ReleaseNotes,
		/// <summary>
		/// The Downloads page.
		/// </summary>
		Downloads,
		/// <summary>
		/// The Technical Support page.
		/// </summary>
		EnterSupportTicket
	}
}
