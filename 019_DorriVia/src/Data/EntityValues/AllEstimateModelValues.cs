/*
 * Bundles an estimate model record with its formula records and its nested line aggregates.
 */
using System.Collections.Generic;

namespace DorriVia.Data.EntityValues
{
	internal sealed class AllEstimateModelValues
	{
		internal EstimateModelValues Value { get; set; } = new EstimateModelValues();

		/// <summary>
		/// These get-only lists start empty and are never null.
		/// </summary>
		internal List<ModelFormulaValues> Formulas { get; } = new List<ModelFormulaValues>();
		internal List<AllModelLineValues> Lines { get; } = new List<AllModelLineValues>();
	}
}
