namespace Sage.Configuration
{
	using System;
	using System.Reflection;
	using System.Runtime.InteropServices;
	using System.Text;

	using Sage.Configuration.Internal;

	/// <summary>
	/// Enumerates the assemblies in the global assembly cache.
	/// </summary>
	[ComVisible(false)]
	public class Fusion
	{
		/// <summary>
		/// a reference to the interface that does the enumeration
		/// </summary>
		private readonly SafeNativeMethods.IAssemblyEnum assemblyEnum;
		/// <summary>
		/// Flag to indicate it we reached the end of the list of GAC assemblies or not.
		/// </summary>
		private bool done;

		/// <summary>
		/// Initializes a new instance of the Fusion class.
		/// </summary>
		/// <param name="assemblyName">A partial, fully qualified assembly name by which to filter the search.</param>
		public Fusion(string assemblyName)
		{
			// Starts at success, so that with no name filter the enumerator is still created.
			var hr = 0;

			SafeNativeMethods.IAssemblyName fusionAsmName = null;

			// construct a fusion IAssemblyName if the user provided a name
			// (otherwise we enumerate all assemblies)
			if (assemblyName != null)
			{
				// Parses the text as a display name, so a partial name such as just the simple
				// name acts as a filter.
				hr = SafeNativeMethods.CreateAssemblyNameObject(out fusionAsmName, assemblyName, SafeNativeMethods.CreateAssemblyNameObjectFlags.CANOF_PARSE_DISPLAY_NAME, IntPtr.Zero);
			}

			if (hr >= 0)
			{
				// create an assembly enum object
				hr = SafeNativeMethods.CreateAssemblyEnum(out this.assemblyEnum, IntPtr.Zero, fusionAsmName, SafeNativeMethods.AssemblyCacheFlags.GAC, IntPtr.Zero);
			}

			// A failure from either native call surfaces as an exception rather than as a
			// half-built instance.
			if (hr < 0)
			{
				Marshal.ThrowExceptionForHR(hr);
			}
		}

		/// <summary>
		/// Gets the full name of the next assembly in the list.
		/// </summary>
		/// <returns>next assembly in the list.</returns>
		public AssemblyName GetNextAssembly()
		{
			// Once the end has been reached, later calls return null without touching the
			// enumerator.
			if (this.done)
			{
				return null;
			}

			var hr = 0;
			SafeNativeMethods.IAssemblyName fusionAsmName;

			hr = this.assemblyEnum.GetNextAssembly(IntPtr.Zero, out fusionAsmName, 0);

			if (hr < 0)
			{
				Marshal.ThrowExceptionForHR(hr);
			}

			// A successful call that yields no name marks the end of the enumeration.
			if (fusionAsmName != null)
			{
				return GetFullName(fusionAsmName);
			}
		
			this.done = true;
			return null;
		}

		/// <summary>
		/// Converts a IAssemblyName fusion object into a platform AssemblyName object.
		/// </summary>
		/// <param name="fusionAsmName">The IAssemblyName to convert.</param>
		/// <returns>The converted IAssemblyName as an AssemblyName object.</returns>
		private static AssemblyName GetFullName(SafeNativeMethods.IAssemblyName fusionAsmName)
		{
			// Capacity is in characters and is passed by reference to GetDisplayName.
			var capacity = 4096;
			var asmName = new StringBuilder(capacity);

			// Get the display name - this is the full assembly name
			var hr = fusionAsmName.GetDisplayName(asmName, ref capacity, (int)SafeNativeMethods.AssemblyNameDisplayFlags.ALL);

			if (hr < 0)
			{
				Marshal.ThrowExceptionForHR(hr);
			}

			return new AssemblyName(asmName.ToString());
		}
	}
}
