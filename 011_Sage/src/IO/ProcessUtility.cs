using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Security.Principal;
using Sage.Configuration;
using Sage.PInvoke;

namespace Sage.IO
{
	/// <summary>
	/// Looks up running processes by name, optionally limited by session, by owning user and by
	/// product version.
	/// </summary>
	public static class ProcessUtility
	{
		/// <summary>
		/// Checks to see if any process with the specified process name is running.
		/// </summary>
		/// <param name="processName">The name of the process.</param>
		/// <returns>True if a process with the specified name is running;
		/// false otherwise.</returns>
		/// <exception cref="ArgumentNullException">Thown if the specified
		/// process name is null or empty.</exception>
		public static bool IsAnyProcessRunning(string processName)
		{
			if (string.IsNullOrEmpty(processName))
				throw new ArgumentNullException("processName");
			// GetProcessesByName expects the name without the ".exe" extension.
			var processes = Process.GetProcessesByName(processName).ToList();
			return processes.Count > 0;
		}

		/// <summary>
		/// Checks to see if any process with the specified process name is running for the current build.
		/// </summary>
		/// <param name="processName">The name of the process.</param>
		/// <returns>True if a process with the specified name is running within the current managed session;
		/// false otherwise.</returns>
		/// <exception cref="ArgumentNullException">Thown if the specified
		/// process name is null or empty.</exception>
		public static bool IsAnyVersionedProcessRunning(string processName)
		{
			if (string.IsNullOrEmpty(processName))
				throw new ArgumentNullException("processName");
			var processes = Process.GetProcessesByName(processName).ToList();
			return ContainsVersionedProcess(processes);
		}

		/// <summary>
		/// Checks to see if any process with the specified process name is running in a different session for the current build.
		/// </summary>
		/// <param name="processName">The name of the process.</param>
		/// <returns>True if a process with the specified name is running from a different managed session;
		/// false otherwise.</returns>
		public static bool IsVersionedProcessRunningOtherSession(string processName)
		{
			var currentSessionId = Process.GetCurrentProcess().SessionId;
			// The current process's own session is excluded entirely, so the caller never counts
			// itself here.
			var processes = Process.GetProcessesByName(processName).Where(p => p.SessionId != currentSessionId).ToList();
			return ContainsVersionedProcess(processes);
		}

		/// <summary>
		/// Finds the first process with the specified process name running
		/// under the current user.
		/// </summary>
		/// <param name="processName">The name of the process to find.</param>
		/// <returns>The process or null if not found.</returns>
		public static Process FindOwnedProcess(string processName)
		{
			return FindProcessByOwnerAndVersion(processName, null, null);
		}

		/// <summary>
		/// Finds the first process with the specified process name running under the current user
		/// and the current build.
		/// </summary>
		/// <param name="processName">The name of the process.</param>
		/// <returns>The process or null if not found.</returns>
		public static Process FindOwnedAndVersioned(string processName)
		{
			// Matches only copies built with the same stamped major and minor version as this
			// build.
			return FindProcessByOwnerAndVersion(processName, BuildEnvironmentInfo.StampedBuildVersion.Major, BuildEnvironmentInfo.StampedBuildVersion.Minor);
		}

		/// <summary>
		/// Find all running processes with the given name and owned by the current user and same (or optionally max or min) product version.
		/// </summary>
		public static IList<Process> FindProcessesByOwnerAndVersion(string processName, int? majorProductVersion, int? minorProductVersion)
		{
			// Unlike the single-result methods, a null or empty name gives an empty list rather
			// than an exception.
			if (string.IsNullOrEmpty(processName))
				return new List<Process>();
			var processes = Process.GetProcessesByName(processName).ToList();
			if (processes.Count == 0)
				return new List<Process>();
			var matches = new List<Process>();
			var currentOwner = WindowsIdentity.GetCurrent();
			foreach (var process in processes)
			{
				if (ProcessOwnerAndVersionMatch(process, currentOwner, majorProductVersion, minorProductVersion))
					matches.Add(process);
			}
			return matches;
		}

		/// <summary>
		/// Stops at the first process whose product version matches the current build's major and
		/// minor.
		/// </summary>
		private static bool ContainsVersionedProcess(IEnumerable<Process> processes)
		{
			foreach (var process in processes)
			{
				if (IsMatchingProductMajorMinorVersion(process, BuildEnvironmentInfo.StampedBuildVersion.Major, BuildEnvironmentInfo.StampedBuildVersion.Minor))
					return true;
			}
			return false;
		}

		/// <summary>
		/// Find the (first) process with the specified process name running under the
		/// current user and running the same version (or a particular version).
		/// </summary>
		private static Process FindProcessByOwnerAndVersion(string processName, int? majorProductVersion, int? minorProductVersion)
		{
			if (string.IsNullOrEmpty(processName))
				throw new ArgumentNullException("processName");

			var processes = Process.GetProcessesByName(processName).ToList();
			if (processes.Count == 0)
				return null;

			var currentOwner = WindowsIdentity.GetCurrent();
			foreach (var process in processes)
			{
				if (ProcessOwnerAndVersionMatch(process, currentOwner, majorProductVersion, minorProductVersion))
					return process;
			}
			return null;
		}

		/// <summary>
		/// Checks whether the process owner matches (if provided), and whether the optional build product
		/// major and minor numbers match (if provided).
		/// </summary>
		private static bool ProcessOwnerAndVersionMatch(Process process, WindowsIdentity owner, int? majorProductVersion, int? minorProductVersion)
		{
			var procToken = GetProcessToken(process);
			// A zero token means the process could not be queried, for example because it belongs
			// to another user or has exited, so it never counts as a match.
			if (procToken == IntPtr.Zero)
				return false;
			try
			{
				if (!IsMatchingProductMajorMinorVersion(process, majorProductVersion, minorProductVersion))
					return false;
				using (var procIdent = new WindowsIdentity(procToken))
				{
					// This compares the user SIDs, not account names.
					if (procIdent.User == owner.User)
						return true;
				}
			}
			finally
			{
				// The token opened by GetProcessToken is closed here, even when building the
				// identity throws.
				Kernel32.CloseHandle(procToken);
			}
			return false;
		}

		/// <summary>
		/// Compares the process FileVersionInfo ProductVersion to the current assembly major / minor build.
		/// Will always succeed if major and minor builds are null.
		/// </summary>
		private static bool IsMatchingProductMajorMinorVersion(Process process, int? majorProductVersion, int? minorProductVersion)
		{
			// If either number is null, no version check is made, so callers passing nulls match
			// on owner alone.
			if (!majorProductVersion.HasValue || !minorProductVersion.HasValue)
				return true;
			string modV;
			try
			{
				modV = process.MainModule.FileVersionInfo.ProductVersion;
			}
			catch (Win32Exception)
			{
				return false;
			}
			if (string.IsNullOrWhiteSpace(modV))
				return false;
			Version v;
			if (!Version.TryParse(modV, out v))
				return false;
			if (v.Major == majorProductVersion.Value && v.Minor == minorProductVersion.Value)
				return true;
			return false;
		}

		/// <summary>
		/// Opens the Process token of a process
		/// </summary>
		private static IntPtr GetProcessToken(Process process)
		{
			try
			{
				IntPtr processToken;
				return Advapi32.OpenProcessToken(process.Handle,
					(uint)TokenRights.TOKEN_QUERY,  //System.Security.Principal.TokenAccessLevels.Query
					out processToken) ? processToken : IntPtr.Zero;
			}
			catch
			{
				// Any failure to get the handle or open the token becomes IntPtr.Zero, so callers
				// skip that process instead of throwing.
				return IntPtr.Zero;
			}
		}
	}
}
