/*
 * Declares a disposable engine for takeoff calculations. GetTakeoffVariables turns calculation
 * strings, variables and estimate-wide factors into TakeoffDimensions. CalculateItemTable returns
 * one table row's quantity and writes that row's phase code, item code and calculation back
 * through its ref parameters.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;

#endregion

namespace DorriVia.Takeoff;

/// <summary>
/// Interface to iFormula native engine
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public interface ISdkFormulaEngine : IDisposable
{
  TakeoffDimensions GetTakeoffVariables(
		IList<string> calculations,
    TakeoffVariableCollection takeoffVariables,
		double estimateDuration, 
		double estimateJobSize,
		double quantityMultiplier,
		bool writeZeroQuantityItems,
		double assemblyFactor,
		string assemblyCalculation,
		int standardDBAssemblyId);

	double CalculateItemTable(
		bool writeZeroQuantityItems,
		int standardDBAssemblyId,
		int row,
		ref string phaseCode,
		ref string itemCode,
		ref string calculation);

  double CalculateAssemblyQuantity();
  double CalculateQuantity(int standardDBAssemblyId, string calculation);
}
