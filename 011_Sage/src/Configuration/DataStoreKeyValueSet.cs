/*
 * Holds one string key and its string value as an IKeyValueSet, set through the constructor or the
 * properties.
 */
namespace Sage.Configuration
{
	/// <summary>
	/// A name, value pair
	/// </summary>
	public sealed class DataStoreKeyValueSet : IKeyValueSet
	{
		public DataStoreKeyValueSet() { }

		/// <summary>
		/// Stores both arguments as given, with no null or format checks.
		/// </summary>
		public DataStoreKeyValueSet(string key, string dataValue)
		{
			this.Key = key;
			this.Value = dataValue;
		}

		public string Key { get; set; }

		public string Value { get; set; }
	}
}
