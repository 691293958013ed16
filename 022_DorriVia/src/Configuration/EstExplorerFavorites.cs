/*
 * Adds three shell favorites links, one each for the default data folder, the exports folder and
 * the log-file folder, all under the links folder named by Strings.EstimatingLinksFolderName.
 * SetupEstimatingFavorites is the entry point. Each Do… helper reads its folder path from
 * EstConfiguration and hands a name, path and description to DoAddFavorites. DoAddFavorites builds
 * a Favorites object, optionally sets its icon, and calls Add. The icon path under common
 * application data is looked up again for every link.
 */
using System.IO;
using Microsoft.Win32;
using Sage.Configuration;
using DorriVia.Common;
using Sage.UserInteraction.Shell;

namespace DorriVia.Configuration
{
	public static class EstExplorerFavorites
	{
		private const string EstimatingIcon = "estimating.ico";

		public static void SetupEstimatingFavorites()
		{
            DoAddDefaultDataFolderToFavorites();
            DoAddExportsToFavorites();
            DoAddLogfileFolderToFavorites();
        }

		private static string GetFullPathToIcon()
		{
			return EstConfiguration.GetFolderPathItem(EstSpecialFolder.CommonApplicationData, EstimatingIcon);
		}

		private static void DoAddDefaultDataFolderToFavorites()
		{
			var path = EstConfiguration.DefaultDataFolder;
			const bool useDefaultIcon = false;
			DoAddFavorites(Strings.EstimatingDataFolderName, path, Strings.EstimatingDataFavoritesDescription, useDefaultIcon);
		}

		private static void DoAddExportsToFavorites()
		{
			var path = EstConfiguration.ExportsFolder;
			const bool useDefaultIcon = false;
			DoAddFavorites(Strings.ExportsFolderName, path, Strings.ExportsFavoritesDescription, useDefaultIcon);
		}

		private static void DoAddLogfileFolderToFavorites()
		{
			var path = EstConfiguration.LogfileFolder;
            const bool useDefaultIcon = false;
            DoAddFavorites(Strings.LogsFolderName, path, Strings.LogsFavoritesDescription, useDefaultIcon);
		}

		private static void DoAddFavorites(string shortcutName, string targetPath, string description, bool useDefaultIcon)
		{
			//register fav!
			var fullPath = GetFullPathToIcon();
			Favorites Fav = new Favorites(Strings.EstimatingLinksFolderName)
								{
									ShortcutName = shortcutName,
									TargetPath = targetPath,
									Description = description
								};
			// The icon is assigned only when the icon file exists and useDefaultIcon is true.
			// Otherwise IconLocation is left as the Favorites object was created.
			if (File.Exists(fullPath) & useDefaultIcon)
			{
				Fav.IconLocation = fullPath;
			}
			Fav.Add();
		}
	}
}
