/*
 * Holds a takeoff pass record with its field values and nested variable passes.
 */
using System.Collections.Generic;

namespace DorriVia.Data.EntityValues
{
	internal sealed class AllModelTakeoffPassValues
	{
		internal ModelTakeoffPassValues Value { get; set; } = new ModelTakeoffPassValues();

		internal List<ModelFieldValueValues> FieldValues { get; } = new List<ModelFieldValueValues>();
		/// <summary>
		/// Each entry carries its own variable values.
		/// </summary>
		internal List<AllModelVariablePassValues> VariablePasses { get; } = new List<AllModelVariablePassValues>();
	}
}
