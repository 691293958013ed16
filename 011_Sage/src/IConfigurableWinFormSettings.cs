using System.Drawing;

namespace Sage
{
	/// <summary>
	/// The window settings a WinForms program keeps between runs.
	/// </summary>
	public interface IConfigurableWinFormSettings
	{
		bool IsFirstRun { get; set; }

		Point WindowLocation { get; set; }

		Size WindowSize { get; set; }

		void Save();
	}
}
