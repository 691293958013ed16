/*
 * Checks models and connection settings before handing models to interview sessions, answer
 * validators and the model generator. The constructor stores the estimate connection through the
 * base class and keeps the standard database connection in a field. Each public method rejects
 * null, group and deleted or delete-pending models, then calls VerifyModelOrigin to match the
 * model against the connection this service holds. CreateCopyInterviewSession copies the model,
 * gives the copy a number, adjusts its status and passes it through CreateInterviewSession, so the
 * copy faces the same checks as any other model.
 */
using System;
using System.Globalization;
using System.Linq;
using DorriVia.Data;

namespace DorriVia.Takeoff
{
  /// <summary>
  /// <para>
  /// The SDK Model Takeoff Service class.
  /// </para>
  /// <para>
  /// An instance of this class can be used to create new <see cref="ModelInterviewSession"/> instances in order to answer model variables.
  /// </para>
  /// </summary>
  /// <since>16.1.1.4</since>
  public sealed class ModelTakeoffService : EstimateServiceBase
  {
    /// <since>16.1.1.4</since>
    public ModelTakeoffService(EstimateConnectionInfo estimateConnectionInfo, StandardDBConnectionInfo standardDBConnectionInfo)
      : base(CheckNonNull(estimateConnectionInfo))
    {
      // The estimate connection is null-checked by CheckNonNull inside the base call, because the
      // base constructor runs before this body.
      if (standardDBConnectionInfo == null)
        throw new ArgumentNullException("standardDBConnectionInfo");
      this.standardDBConnectionInfo = standardDBConnectionInfo;
      ValidationCache.Validate(standardDBConnectionInfo);
    }

    /// <since>16.1.2.1</since>
    public ModelInterviewSession CreateInterviewSession(ModelEntity model)
    {
      if (model == null)
        throw new ArgumentNullException("model");
      if (model.IsGroup)
        throw new ArgumentException(Resources.Strings.ModelTakeoffGroupsNotSupportedMsg, "model");
      if (!model.IsComplete)
        throw new ArgumentException(Resources.Strings.ModelTakeoffModelIsNotCompleteMsg, "model");
      if (model.IsEntityStateDeletedOrDeletePending)
      {
        throw new ArgumentException(string.Format(CultureInfo.CurrentCulture,
          Resources.Strings.ModelInterviewSessionDeleteModelErrorMsg, "ModelInterviewSession"), "model");
      }

      EstimateConnectionInfo estimateConnectionInfo = (EstimateConnectionInfo)ConnectionInfo;
      // Standard database models must come from the standard database connection; every other
      // model must come from the estimate connection.
      ConnectionInfo expectedConnectionInfo = model is StandardDBModelEntity ? (ConnectionInfo)standardDBConnectionInfo : estimateConnectionInfo;
      // A model whose ConnectionInfo is null passes this check, so only a model tied to a
      // different connection is rejected.
      VerifyModelOrigin(model, expectedConnectionInfo);
      return new ModelInterviewSession(model, estimateConnectionInfo, standardDBConnectionInfo);
    }

    /// <since>16.1.1.4</since>
    public void GenerateModel(EstimateModelEntity model, GenerateModelParameters parameters)
    {
      if (model == null)
        throw new ArgumentNullException("model");
      var estimateConnectionInfo = (EstimateConnectionInfo)ConnectionInfo;
      VerifyModelOrigin(model, estimateConnectionInfo);
      ModelGenerator.Generate(model, parameters, estimateConnectionInfo, standardDBConnectionInfo);
    }

    /// <since>16.1.2.1</since>
    public ModelInterviewSession CreateCopyInterviewSession(EstimateModelEntity model)
    {
      if (model == null)
        throw new ArgumentNullException("model");
      if (model.IsGroup)
        throw new ArgumentException(Resources.Strings.ModelTakeoffGroupsNotSupportedMsg, "model");
      if (model.IsEntityStateDeletedOrDeletePending)
        throw new ArgumentException(Resources.Strings.ModelGenerateModelDeletedOrSetToBeDeletedMsg, "model");

      EstimateConnectionInfo estimateConnectionInfo = (EstimateConnectionInfo)ConnectionInfo;
      VerifyModelOrigin(model, estimateConnectionInfo);
      EstimateModelEntity copy = model.CreateCopyForInterview();
      // Only a copy whose Number is zero or negative gets a new number; the cast repeats the local
      // variable's value.
      SetEstimateModelNumberIfNeeded(copy, (EstimateConnectionInfo)ConnectionInfo);
      // Generated becomes Complete and GeneratedWithErrors becomes Interview; any other status is
      // left unchanged. The copy then goes through CreateInterviewSession, which throws if the
      // copy is not complete.
      switch (copy.Status)
      {
        case ModelStatus.Generated:
          copy.Status = ModelStatus.Complete;
          break;
        case ModelStatus.GeneratedWithErrors:
          copy.Status = ModelStatus.Interview;
          break;
      }

      return CreateInterviewSession(copy);
    }

    /// <since>16.1.2.1</since>
    public ModelAnswerValidator CreateModelAnswerValidator(EstimateModelEntity model)
    {
      if (model == null)
        throw new ArgumentNullException("model");
      if (model.IsGroup)
        throw new ArgumentException(Resources.Strings.ModelTakeoffGroupsNotSupportedMsg, "model");
      if (model.IsEntityStateDeletedOrDeletePending)
        throw new ArgumentException(Resources.Strings.ModelGenerateModelDeletedOrSetToBeDeletedMsg, "model");

      EstimateConnectionInfo estimateConnectionInfo = (EstimateConnectionInfo)ConnectionInfo;
      VerifyModelOrigin(model, estimateConnectionInfo);
      return new ModelAnswerValidator(model, estimateConnectionInfo, standardDBConnectionInfo);
    }

    internal static void SetEstimateModelNumberIfNeeded(EstimateModelEntity model, EstimateConnectionInfo estimateConnectionInfo)
    {
      // A positive number is kept as it is.
      if (model.Number > 0)
        return;

      var estimateService = new EstimateService(estimateConnectionInfo);
      EstimateModelEntityCollection models = estimateService.ReadModels();
      // The new number is one above the highest existing number. With existing numbers 3 and 7 it
      // is 8; with no models it stays 1.
      int maxModelNumber = 1;
      if (models.Count > 0)
        maxModelNumber = models.Max(m => m.Number) + 1;

      // This clamps the result when the highest number is negative: if every model has number -5,
      // the computed value is -4 and 1 is used instead.
      model.Number = maxModelNumber > 0 ? maxModelNumber : 1;
    }

    internal static void SetReferenceIfNeeded(EstimateModelEntity entity)
    {
      if (!string.IsNullOrEmpty(entity.Reference))
        return;

      // The reference is the current local time written in the current culture, so its text
      // depends on the machine's settings.
      entity.Reference = DateTime.Now.ToString(CultureInfo.CurrentCulture);
    }

    static EstimateConnectionInfo CheckNonNull(EstimateConnectionInfo estimateConnectionInfo)
    {
      if (estimateConnectionInfo == null)
        throw new ArgumentNullException("estimateConnectionInfo");
      return estimateConnectionInfo;
    }

    static void VerifyModelOrigin(ModelEntity model, ConnectionInfo expectedConnectionInfo)
    {
      // The model's connection is compared with the expected one using ==.
      if (model.ConnectionInfo == null || model.ConnectionInfo == expectedConnectionInfo)
        return;
      string message = model is StandardDBModelEntity
        ? Resources.Strings.ModelInterviewModelDifferentStandardDBOriginMsg
        : Resources.Strings.ModelInterviewModelDifferentEstimateOriginMsg;
      // The message is formatted with the service's class name as its argument.
      throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, message, "ModelTakeoffService"),
        "model");
    }

    /// <summary>
    /// Passed to every interview session, answer validator and generator call this service creates.
    /// </summary>
    readonly StandardDBConnectionInfo standardDBConnectionInfo;
  }
}
