/*
 * Declares reads over models and their nested data, whose keys form a chain: model, model line,
 * takeoff pass, variable pass. Each deeper read takes every ancestor id in that order, so the
 * caller must already hold the full path of ids, as the four arguments of
 * ReadModelVariableValuesByModelVariablePassId show.
 */
using System.Collections.Generic;

namespace DorriVia.Data;

internal interface IModelServiceStrategy {
	ModelEntity ReadModelById(int modelId);
	/// <summary>
	/// This method and ReadModelLinesByModel take the ModelEntity itself and return nothing, rather
	/// than returning a new collection.
	/// </summary>
	void ReadRelatedModelEntities(ModelEntity entity);
	StandardDBModelEntityCollection ReadStandardDBModels();
	StandardDBModelEntity ReadStandardDBModel(string modelName);
	EstimateModelEntityCollection ReadEstimateModels();
	EstimateModelEntityCollection ReadEstimateModelsWithNoAssembliesOrItems();
	EstimateModelEntityCollection ReadEstimateModelsByName(string modelName);
	ModelAttachmentEntityCollection ReadModelAttachments();
	ModelAttachmentEntityCollection ReadModelAttachmentsByModelId(int modelId);
	int ReadModelAttachmentCount();
	ModelFormulaEntityCollection ReadModelFormulasByModelId(int modelId);
	ModelFieldEntityCollection ReadModelFieldsByModelLineId(int modelId, int modelLineId);
	ModelListItemEntityCollection ReadModelListItemsByModelLineId(int modelId, int modelLineId);
	ModelVariableEntityCollection ReadModelVariablesByModelLineId(int modelId, int modelLineId);
	ModelImageEntity ReadModelLineImageById(int modelLineImageId);
	void ReadModelLinesByModel(ModelEntity model);
	/// <summary>
	/// Selects one variable within a given model line by its name together with the isQuantity
	/// flag.
	/// </summary>
	ModelVariableEntity ReadModelVariableByNameIsQuantity(int modelId, int modelLineId, string name, bool isQuantity);
	ModelTakeoffPassEntityCollection ReadModelTakeoffPassesByModelLineId(int modelId, int modelLineId);
	ModelFieldValueEntityCollection ReadModelFieldValuesByModelTakeoffPassId(int modelId, int modelLineId, int modelTakeoffPassId);
	ModelVariablePassEntityCollection ReadModelVariablePassesByModelTakeoffPassId(int modelId, int modelLineId, int modelTakeoffPassId);
	ModelVariableValueEntityCollection ReadModelVariableValuesByModelVariablePassId(int modelId, int modelLineId, int modelTakeoffPassId, int modelVariablePassId);
	void DeleteModelsAndModelOnlyData(IEnumerable<EstimateModelEntity> models);
}
