/*
 * Holds a 260-character path limit and a URL test on path prefixes.
 */
using System;
using System.Security.Permissions;
using System.Security;

namespace DorriVia.IO
{
	internal static class PathHelper
	{
		internal const int MaximumFilePathLength = 260;
		
		internal static bool IsUrl(string path)
		{
			// Null or empty gives false; case is ignored, so "HTTPS" counts.
			return !String.IsNullOrEmpty(path) && 
				(path.StartsWith("www.", StringComparison.OrdinalIgnoreCase) ||
				path.StartsWith("http", StringComparison.OrdinalIgnoreCase));
		}
	}
}
