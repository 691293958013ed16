using System;

namespace DorriVia.JobCost
{
	/// <summary>
	/// Maintains meta data for an extension.
	/// </summary>
	public sealed class JobCostIntegrationMetadata
	{
		/// <summary>
		/// Gets the none selected id.
		/// </summary>
		public static Guid NoneSelectedId
		{
			// A fixed id kept apart from Guid.Empty, so "the user chose none" can be told from
			// "never chosen". IsRealIntegration rejects both.
			get;
		} = new Guid("E4D1D370-26E0-4879-B94D-062AA801A89E");

		/// <summary>
		/// Gets the not set yet id.
		/// </summary>
		public static Guid NotSetYetId
		{
			get
			{
				// Id also yields Guid.Empty when StringId is empty, so a freshly created instance
				// counts as not set yet.
				return Guid.Empty;
			}
		}

		/// <summary>
		/// Gets the none metadata.
		/// </summary>
		public static JobCostIntegrationMetadata NoneMetadata
		{
			// StringId holds the text of NoneSelectedId, so Id parses back to NoneSelectedId and
			// Equals matches this entry by id.
			get;
		} = new JobCostIntegrationMetadata()
		{
			StringId = NoneSelectedId.ToString(),
			Name = Resources.Strings.JobCostIntegrationNoneName
		};

		/// <summary>
		/// Every string setter in this class turns null into an empty string, so the getters never
		/// return null.
		/// </summary>
		private string company = string.Empty;

		/// <summary>
		/// Gets or sets the company.
		/// </summary>
		/// <value>The company.</value>
		public string Company
		{
			get
			{
				return company;
			}
			set
			{
				company = value ?? string.Empty;
			}
		}

		private string copyright = string.Empty;

		/// <summary>
		/// Gets or sets the copyright.
		/// </summary>
		/// <value>The copyright.</value>
		public string Copyright
		{
			get
			{
				return copyright;
			}
			set
			{
				copyright = value ?? string.Empty;
			}
		}

		private string stringId = string.Empty;

		/// <summary>
		/// Gets or sets the string id.
		/// </summary>
		/// <value>The string id.</value>
		public string StringId
		{
			get
			{
				return stringId;
			}
			set
			{
				stringId = value ?? string.Empty;
			}
		}

		/// <summary>
		/// Gets the id.
		/// </summary>
		/// <value>The id.</value>
		public Guid Id
		{
			get
			{
				// Only an empty StringId maps to Guid.Empty. Any other text must be a GUID, or new
				// Guid throws FormatException. Equals and GetHashCode both read this property.
				return string.IsNullOrEmpty(StringId) ? Guid.Empty : new Guid(StringId);
			}
		}

		private string name = string.Empty;

		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		/// <value>The name.</value>
		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value ?? string.Empty;
			}
		}

		private string description = string.Empty;

		/// <summary>
		/// Gets or sets the description.
		/// </summary>
		/// <value>The description.</value>
		public string Description
		{
			get
			{
				return description;
			}
			set
			{
				description = value ?? string.Empty;
			}
		}

		private string stringVersion = string.Empty;

		/// <summary>
		/// Gets or sets the string version.
		/// </summary>
		/// <value>The string version.</value>
		public string StringVersion
		{
			get
			{
				return stringVersion;
			}
			set
			{
				stringVersion = value ?? string.Empty;
			}
		}
		/// <summary>
		/// Gets the string version.
		/// </summary>
		/// <value>The version.</value>
		public Version Version
		{
			get
			{
				Version version;
				// An empty or unparsable StringVersion gives Version 0.0 instead of throwing, e.g.
				// "abc" yields 0.0.
				return Version.TryParse(StringVersion, out version) ? version : new Version();
			}
		}

		/// <summary>
		/// Gets or sets the type.
		/// </summary>
		/// <value>The type.</value>
		public Type Type
		{
			get;
			set;
		}

		/// <summary>
		/// Determines if is real integration.
		/// </summary>
		/// <param name="info">Integration metadata.</param>
		/// <returns>Indicator of whether info is real.</returns>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Minor Code Smell", "S4040:Strings should be normalized to uppercase", Justification = "False positive."),
		 System.Diagnostics.CodeAnalysis.SuppressMessage("Minor Code Smell", "S4487:Unread \"private\" fields should be removed", Justification = "False positive.")]
		public static bool IsRealIntegration(JobCostIntegrationMetadata info)
		{
			// A null entry never counts as a real integration.
			return (info != null) && IsRealIntegration(info.Id);
		}

		/// <summary>
		/// Determines if is real integration.
		/// </summary>
		/// <param name="appId">Program id.</param>
		/// <returns>Indicator of whether it is real.</returns>
		public static bool IsRealIntegration(Guid appId)
		{
			return (appId != NoneSelectedId && appId != NotSetYetId);
		}

		/// <summary>
		/// Determines if the info's id is the same as the id in this instance.
		/// </summary>
		/// <param name="info">Integration metadata (of any type, including this one).</param>
		/// <returns><c>true</c> if Id of the info record is the same as Id of this instance; <c>false</c> otherwise.</returns>
		public bool Equals(JobCostIntegrationMetadata info)
		{
			if (info == null)
			{
				// Always false here, because this instance is never null.
				return base.Equals(info);
			}

			return Equals(info.Id);
		}

		/// <summary>
		/// Determines if extension id is the same as the id in this instance.
		/// </summary>
		/// <param name="extensionId">Extension guid id.</param>
		/// <returns><c>true</c> if specified extension id is the same as Id of this instance; <c>false</c> otherwise.</returns>
		public bool Equals(Guid extensionId)
		{
			return extensionId == Id;
		}

		/// <summary>
		/// Determines if extension name is the same as the name in this instance.
		/// </summary>
		/// <param name="extensionName">Extension name.</param>
		/// <returns><c>true</c> if specified extension id is the same as Name of this instance; <c>false</c> otherwise.</returns>
		public bool Equals(string extensionName)
		{
			// A null or empty name never matches, even when Name is itself empty. Case is ignored
			// and comparison is ordinal.
			return !string.IsNullOrEmpty(extensionName) && string.Compare(extensionName, Name, StringComparison.OrdinalIgnoreCase) == 0;
		}

		/// <summary>
		/// Determines whether the specified Object is equal to this instance.
		/// </summary>
		/// <param name="obj">Object to compare.</param>
		/// <returns><c>true</c> if equal; otherwise, <c>false</c>.</returns>
		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}

			if (ReferenceEquals(this, obj))
			{
				return true;
			}

			if (obj is JobCostIntegrationMetadata info)
			{
				return Equals(info);
			}

			// Besides other metadata, a string is compared with Name and a Guid with Id.
			if (obj is string extensionName)
			{
				return Equals(extensionName);
			}

			if (obj is Guid extensionId)
			{
				return Equals(extensionId);
			}

			return false;
		}

		/// <summary>
		/// Returns a hash code for this instance.
		/// </summary>
		/// <returns>
		/// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
		/// </returns>
		public override int GetHashCode()
		{
			// The hash comes from Id only, the same key Equals uses when comparing two metadata
			// instances.
			return Id.GetHashCode();
		}
	}
}
