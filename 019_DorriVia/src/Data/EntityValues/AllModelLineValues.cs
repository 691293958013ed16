/*
 * Gathers one model line record with its image, fields, list items, variables and takeoff passes,
 * which form the next level down.
 */
using System.Collections.Generic;

namespace DorriVia.Data.EntityValues
{
	internal sealed class AllModelLineValues
	{
		internal ModelLineValues Value { get; set; } = new ModelLineValues();
		/// <summary>
		/// Has no initializer, so it stays null until set.
		/// </summary>
		internal ModelLineImageValues ImageValue { get; set; }
		internal List<ModelFieldValues> Fields { get; } = new List<ModelFieldValues>();
		internal List<ModelListItemValues> ListItems { get; } = new List<ModelListItemValues>();
		internal List<ModelVariableValues> Variables { get; } = new List<ModelVariableValues>();
		internal List<AllModelTakeoffPassValues> TakeoffPasses { get; } = new List<AllModelTakeoffPassValues>();
	}
}
