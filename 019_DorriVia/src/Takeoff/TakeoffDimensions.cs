namespace DorriVia.Takeoff
{
	public sealed class TakeoffDimensions
	{
		/// <summary>
		/// value for assembly factors
		/// </summary>
		public double AssemblyFactor { get; set; }
		/// <summary>
		/// The collection is created once per instance and the property has no setter, so callers
		/// add to it rather than replace it.
		/// </summary>
		public TakeoffVariableCollection TakeoffVariableCollection { get; } = new TakeoffVariableCollection();
	}
}
