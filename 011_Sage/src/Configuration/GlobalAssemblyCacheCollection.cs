namespace Sage.Configuration
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Linq;
	using System.Reflection;

	/// <summary>
	/// Represents the assemblies in the global assembly cache.
	/// </summary>
	public class GlobalAssemblyCacheCollection : Collection<AssemblyName>
	{
		/// <summary>
		/// Reads the GAC assemblies and adds them to the collection.
		/// </summary>
		public void Read()
		{
			// Clearing first lets Read be called again without duplicating entries.
			this.Clear();
			var fusion = new Fusion(null);

			// Runs until the enumerator reports the end. An exception from enumeration propagates
			// and leaves the collection partly filled.
			while (true)
			{
				var asmName = fusion.GetNextAssembly();
				if (asmName == null)
				{
					break;
				}
				this.Add(asmName);
			}
		}

		/// <summary>
		/// Searches the collection of GAC assemblies for assemblies that start the search text.
		/// </summary>
		/// <param name="name">The assembly name to search for that will match start with the name.</param>
		/// <returns>Zero or more AssemblyNames that match the search.</returns>
		public IList<AssemblyName> SearchStartsWith(string name)
		{
			// An empty prefix is rejected because it would match every assembly.
			if (string.IsNullOrEmpty(name))
			{
				throw new ArgumentException(Strings.GACSearchInvalidAssemblyNameMsg, "name");
			}

			// Ordinal, case-insensitive prefix match, so "system.x" matches "System.Xml".
			var results = this.Where(assembly => assembly.Name.StartsWith(name, StringComparison.OrdinalIgnoreCase)).ToList();

			return results;
		}

		/// <summary>
		/// Searches the collection of GAC assemblies for assemblies with a specified name.
		/// </summary>
		/// <param name="name">The assembly name to search for.</param>
		/// <returns>Zero or more AssemblyNames that match the search.</returns>
		public IList<AssemblyName> Search(string name)
		{
			if (string.IsNullOrEmpty(name))
			{
				throw new ArgumentException(Strings.GACSearchInvalidAssemblyNameMsg, "name");
			}

			// Exact name, ignoring case. Several versions or cultures of one name can all match.
			var matches = from assembly in this
						  where string.Compare(assembly.Name, name, StringComparison.OrdinalIgnoreCase) == 0
						  select assembly;

			return matches.ToList();
		}

		/// <summary>
		/// Searches the collection of GAC assemblies for assemblies with a specified name and version.
		/// </summary>
		/// <param name="name">The assembly name to search for.</param>
		/// <param name="version">The exact version of the assembly .</param>
		/// <returns>Zero or more AssemblyNames that match the search.</returns>
		public IList<AssemblyName> Search(string name, Version version)
		{
			if (string.IsNullOrEmpty(name))
			{
				throw new ArgumentException(Strings.GACSearchInvalidAssemblyNameMsg, "name");
			}

			if (version == null)
			{
				throw new ArgumentNullException("version", Strings.GACSearchNullVersionMsg);
			}

			var matches = from assembly in this
						  where string.Compare(assembly.Name, name, StringComparison.OrdinalIgnoreCase) == 0
								&& assembly.Version == version
						  select assembly;

			return matches.ToList();
		}

		/// <summary>
		/// Searches the collection of GAC assemblies for assemblies with a specified name, that is a version number or newer.
		/// </summary>
		/// <param name="name">The assembly name to search for.</param>
		/// <param name="version">The minimum version of the assembly.</param>
		/// <returns>Zero or more AssemblyNames that match the search.</returns>
		public IList<AssemblyName> SearchGreaterThanEqual(string name, Version version)
		{
			if (string.IsNullOrEmpty(name))
			{
				throw new ArgumentException(Strings.GACSearchInvalidAssemblyNameMsg, "name");
			}

			if (version == null)
			{
				throw new ArgumentNullException("version", Strings.GACSearchNullVersionMsg);
			}

			var matches = from assembly in this
						  where string.Compare(assembly.Name, name, StringComparison.OrdinalIgnoreCase) == 0
								&& assembly.Version >= version
						  select assembly;

			return matches.ToList();
		}
	}
}
