namespace DorriVia.Takeoff
{
	/// <summary>
	/// Callers read WriteZeroQuantityItems; a new instance leaves it false.
	/// </summary>
	public sealed class GenerateModelParameters
	{
		/// <summary>
		/// Specifies whether to generate items that have a quantity of zero. 
		/// By default, the value is set to false.
		/// </summary>
		public bool WriteZeroQuantityItems { get; set; }
	}
}
