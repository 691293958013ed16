/*
 * Declares reads of formulas, variables and formula tables. Variables can be read unfiltered, by
 * standard assembly, by model, by name, or as those not assigned to an assembly.
 */
namespace DorriVia.Data
{
    internal interface IFormulaServiceStrategy : IEntityServiceStrategy
    {
        FormulaEntityCollection ReadFormulas();
        FormulaEntity ReadFormula(string formulaName);
        int ReadFormulaCount();
        VariableEntityCollection ReadVariables();
        VariableEntityCollection ReadVariables(StandardDBAssemblyEntity assembly);
        VariableEntityCollection ReadVariables(StandardDBModelEntity model);
        VariableEntityCollection ReadVariables(string variableName);
        VariableEntityCollection ReadUnassignedAssemblyVariables();
        int ReadVariableCount();
        FormulaTableEntityCollection ReadFormulaTables();
        /// <summary>
        /// Separate from ReadFormulaTables, though both return a FormulaTableEntityCollection.
        /// </summary>
        FormulaTableEntityCollection ReadFormulaTableHeaders();
    }
}
