/*
 * Pairs a variable pass record with its variable value records, the innermost level of the model
 * tree.
 */
using System.Collections.Generic;

namespace DorriVia.Data.EntityValues
{
	internal sealed class AllModelVariablePassValues
	{
		internal ModelVariablePassValues Value { get; set; } = new ModelVariablePassValues();
		internal List<ModelVariableValueValues> VariableValues { get; } = new List<ModelVariableValueValues>();
	}
}
