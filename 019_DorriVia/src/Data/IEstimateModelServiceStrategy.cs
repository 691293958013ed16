/*
 * Reads estimate models, either all of them or one by id, and loads the lines of a passed model
 * without returning anything.
 */
namespace DorriVia.Data
{
    internal interface IEstimateModelServiceStrategy : IModelServiceStrategy
    {
        EstimateModelEntityCollection ReadModels();

        EstimateModelEntity ReadModelById(int modelId);
        
        void ReadModelLinesByModel(EstimateModelEntity model);
    }
}
