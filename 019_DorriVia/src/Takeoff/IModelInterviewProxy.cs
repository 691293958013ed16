/*
 * Declares a disposable object that runs a model interview. It is loaded from a model entity with
 * estimate and standard database connection details. Its questions, fields and variables are then
 * read and written as strings, with flags marking manual answers, and EvaluateModel evaluates the
 * model. Questions are addressed by display sequence. Fields add a takeoff pass and an integer
 * field kind, and variables add a variable pass and a name.
 */
#region Using directives

using System;
using System.ComponentModel;
using DorriVia.Data;

#endregion

namespace DorriVia.Takeoff;

/// <summary>
/// EditorBrowsable(Never) hides the interface from IntelliSense while leaving it public and usable.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public interface IModelInterviewProxy : IDisposable
{
	int Status { get; set; }
  void LoadModel(EstimateModelEntity modelEntity, EstimateConnectionInfo estimateConnectionInfo,
    StandardDBConnectionInfo standardDBConnectionInfo);
	bool GetShowLine(int displaySequence);
	string GetQuestionAnswer(int displaySequence);
  void SetQuestionAnswer(int displaySequence, string questionAnswer);
	bool GetQuestionHasManualAnswer(int displaySequence);
  void SetQuestionHasManualAnswer(int displaySequence, bool hasManualAnswer);
  string GetListItemQuestionAnswer(int displaySequence);
	void AddTakeoffPass(int displaySequence);
  void AddVariablePass(int displaySequence, int takeoffPassNumber);
  int GetTakeoffPassAssemblyId(int displaySequence, int takeoffPassNumber);
  int GetTakeoffPassItemId(int displaySequence, int takeoffPassNumber);
	string GetFieldAnswer(int lineDisplaySequence, int takeoffPassNumber, int fieldKind);
	void SetFieldAnswer(int lineDisplaySequence, int takeoffPassNumber, int fieldKind, string fieldAnswer);
	bool GetFieldHasManualAnswer(int lineDisplaySequence, int takeoffPassNumber, int fieldKind);
	void SetFieldHasManualAnswer(int lineDisplaySequence, int takeoffPassNumber, int fieldKind, bool hasManualAnswer);
	string GetVariableAnswer(int lineDisplaySequence, int takeoffPassNumber, int variablePassNumber, string name);
	void SetVariableAnswer(int lineDisplaySequence, int takeoffPassNumber, int variablePassNumber, string name, string answer);
	bool GetVariableHasAnswer(int lineDisplaySequence, int takeoffPassNumber, int variablePassNumber, string name);
	void SetVariableHasAnswer(int lineDisplaySequence, int takeoffPassNumber, int variablePassNumber, string name, bool hasAnswer);
	void EvaluateModel();
}
