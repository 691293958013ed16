/*
 * Reads standard-database models in the same way: all of them, one by id, or the lines of a passed
 * model, returning nothing for the lines.
 */
namespace DorriVia.Data
{
    internal interface IStandardDBModelServiceStrategy : IModelServiceStrategy
    {
        StandardDBModelEntityCollection ReadModels();

        StandardDBModelEntity ReadModelById(int modelId);

        void ReadModelLinesByModel(StandardDBModelEntity model);
    }
}
