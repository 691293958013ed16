/*
 * Fills a SqlParameterCollection, or a DataColumnCollection for table-valued parameters, from one
 * record of each of seven model-related kinds. Each parameter method first adds the record's id
 * when the call is not an insert, then adds the field parameters, then passes the same collection,
 * the record by ref and isInsert to a trailing helper. Only the Model and ModelLine parameter
 * methods use isEstimate, where it picks the estimate-database or standard-database field list.
 * Each column method appends the column set that a values class supplies for the chosen database
 * kind. The methods share no state, so the only order that matters is the order of the Add calls
 * inside each method.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using ATL;
using DorriVia.Data.EntityValues;
using System.Runtime.InteropServices;
using System.Reflection;

internal static partial class Module1
{


	//=====================================================================
	//=====================================================================
	//
	// function:    AddModelAsParameters
	//
	// purpose:     insert parameters for Model SQL for Source 'value'
	//
	//=====================================================================
	//=====================================================================
	internal static void AddModelAsParameters(System.Data.SqlClient.SqlParameterCollection parameters, ref CModelValues value, [MarshalAs(UnmanagedType.U1)]
											  bool isInsert, [MarshalAs(UnmanagedType.U1)]
											  bool isEstimate)
	{
		// insert parameters for standard and estimate fields
		if (!isInsert)
			CParameterHelper.Add(parameters, "ModelId", value.ModelId);

		// The estimate branch adds the same 56 field parameters as the standard branch and then
		// eight more after Note. An estimate update therefore carries 1 id + 64 = 65 parameters
		// before the trailing call, and a standard update carries 1 + 56 = 57.
		if (isEstimate)
		{
			// estimate only Model fields
			CParameterHelper.Add(parameters, "Name", value.Name, 20);
			// The numeric third argument is the length given for a text field, e.g. 20 for Name
			// and 70 for Description here. These lengths must match in both branches, since both
			// describe the same shared fields.
			CParameterHelper.Add(parameters, "Description", value.Description, 70);
			CParameterHelper.Add(parameters, "IsGroup", value.IsGroup);
			CParameterHelper.Add(parameters, "IsComplete", value.IsComplete);
			// Font gets length 50 in both branches and also in the ModelLine methods below.
			CParameterHelper.Add(parameters, "Font", value.Font, 50);
			// Fields with no length argument, such as this date and the boolean display flags that
			// follow, use the two-argument overload of CParameterHelper.Add.
			CParameterHelper.Add(parameters, "AuditDate", value.AuditDate);
			CParameterHelper.Add(parameters, "DisplayQuestionNotes", value.DisplayQuestionNotes);
			CParameterHelper.Add(parameters, "DisplayVariableNotes", value.DisplayVariableNotes);
			CParameterHelper.Add(parameters, "DisplayHiddenVariables", value.DisplayHiddenVariables);
			CParameterHelper.Add(parameters, "DisplayProdAdjustment", value.DisplayProdAdjustment);
			CParameterHelper.Add(parameters, "DisplayLocation", value.DisplayLocation);
			CParameterHelper.Add(parameters, "DisplayEqpRateTable", value.DisplayEqpRateTable);
			CParameterHelper.Add(parameters, "DisplayLabRateTable", value.DisplayLabRateTable);
			// The forty DisplayWbs flags run from 01 to 40 with two-digit names. Any flag added or
			// removed here must also be added or removed in the standard branch, which repeats the
			// same list.
			CParameterHelper.Add(parameters, "DisplayWbs01", value.DisplayWbs01);
			CParameterHelper.Add(parameters, "DisplayWbs02", value.DisplayWbs02);
			CParameterHelper.Add(parameters, "DisplayWbs03", value.DisplayWbs03);
			CParameterHelper.Add(parameters, "DisplayWbs04", value.DisplayWbs04);
			CParameterHelper.Add(parameters, "DisplayWbs05", value.DisplayWbs05);
			CParameterHelper.Add(parameters, "DisplayWbs06", value.DisplayWbs06);
			CParameterHelper.Add(parameters, "DisplayWbs07", value.DisplayWbs07);
			CParameterHelper.Add(parameters, "DisplayWbs08", value.DisplayWbs08);
			CParameterHelper.Add(parameters, "DisplayWbs09", value.DisplayWbs09);
			CParameterHelper.Add(parameters, "DisplayWbs10", value.DisplayWbs10);
			CParameterHelper.Add(parameters, "DisplayWbs11", value.DisplayWbs11);
			CParameterHelper.Add(parameters, "DisplayWbs12", value.DisplayWbs12);
			CParameterHelper.Add(parameters, "DisplayWbs13", value.DisplayWbs13);
			CParameterHelper.Add(parameters, "DisplayWbs14", value.DisplayWbs14);
			CParameterHelper.Add(parameters, "DisplayWbs15", value.DisplayWbs15);
			CParameterHelper.Add(parameters, "DisplayWbs16", value.DisplayWbs16);
			CParameterHelper.Add(parameters, "DisplayWbs17", value.DisplayWbs17);
			CParameterHelper.Add(parameters, "DisplayWbs18", value.DisplayWbs18);
			CParameterHelper.Add(parameters, "DisplayWbs19", value.DisplayWbs19);
			CParameterHelper.Add(parameters, "DisplayWbs20", value.DisplayWbs20);
			CParameterHelper.Add(parameters, "DisplayWbs21", value.DisplayWbs21);
			CParameterHelper.Add(parameters, "DisplayWbs22", value.DisplayWbs22);
			CParameterHelper.Add(parameters, "DisplayWbs23", value.DisplayWbs23);
			CParameterHelper.Add(parameters, "DisplayWbs24", value.DisplayWbs24);
			CParameterHelper.Add(parameters, "DisplayWbs25", value.DisplayWbs25);
			CParameterHelper.Add(parameters, "DisplayWbs26", value.DisplayWbs26);
			CParameterHelper.Add(parameters, "DisplayWbs27", value.DisplayWbs27);
			CParameterHelper.Add(parameters, "DisplayWbs28", value.DisplayWbs28);
			CParameterHelper.Add(parameters, "DisplayWbs29", value.DisplayWbs29);
			CParameterHelper.Add(parameters, "DisplayWbs30", value.DisplayWbs30);
			CParameterHelper.Add(parameters, "DisplayWbs31", value.DisplayWbs31);
			CParameterHelper.Add(parameters, "DisplayWbs32", value.DisplayWbs32);
			CParameterHelper.Add(parameters, "DisplayWbs33", value.DisplayWbs33);
			CParameterHelper.Add(parameters, "DisplayWbs34", value.DisplayWbs34);
			CParameterHelper.Add(parameters, "DisplayWbs35", value.DisplayWbs35);
			CParameterHelper.Add(parameters, "DisplayWbs36", value.DisplayWbs36);
			CParameterHelper.Add(parameters, "DisplayWbs37", value.DisplayWbs37);
			CParameterHelper.Add(parameters, "DisplayWbs38", value.DisplayWbs38);
			CParameterHelper.Add(parameters, "DisplayWbs39", value.DisplayWbs39);
			CParameterHelper.Add(parameters, "DisplayWbs40", value.DisplayWbs40);
			CParameterHelper.Add(parameters, "DisplayItemNotes", value.DisplayItemNotes);
			CParameterHelper.Add(parameters, "DisplayAssemblyNotes", value.DisplayAssemblyNotes);
			// Note is the only Model field given -1 as its length, unlike the fixed positive
			// lengths used elsewhere. ModelLine and ModelTakeoffPass pass -1 for their Note in the
			// same way.
			CParameterHelper.Add(parameters, "Note", value.Note, -1);
			// From here to the end of the branch, the fields exist only in the estimate list:
			// IsCorrupt, ModelStatus, IsOnHold, IsChanged, ModelReference, ParentDataSourceId,
			// MissingModelLineModelFormulaNumbers and Number.
			CParameterHelper.Add(parameters, "IsCorrupt", value.IsCorrupt);
			CParameterHelper.Add(parameters, "ModelStatus", value.ModelStatus);
			CParameterHelper.Add(parameters, "IsOnHold", value.IsOnHold);
			CParameterHelper.Add(parameters, "IsChanged", value.IsChanged);
			CParameterHelper.Add(parameters, "ModelReference", value.ModelReference, 70);
			// ParentDataSourceId goes through AddNullable rather than Add, unlike every other
			// field of this record. AddNullable is the overload used throughout this file for the
			// fields that can hold no value.
			CParameterHelper.AddNullable(parameters, "ParentDataSourceId", value.ParentDataSourceId);
			CParameterHelper.Add(parameters, "MissingModelLineModelFormulaNumbers", value.MissingModelLineModelFormulaNumbers);
			// Number closes the estimate list, so on an insert the branch has added exactly 64
			// parameters and no id.
			CParameterHelper.Add(parameters, "Number", value.Number);
		}
		else
		{
			// standard db only Model fields
			CParameterHelper.Add(parameters, "Name", value.Name, 20);
			// The standard branch repeats the estimate branch field for field, with the same names
			// and lengths, as far as Note.
			CParameterHelper.Add(parameters, "Description", value.Description, 70);
			CParameterHelper.Add(parameters, "IsGroup", value.IsGroup);
			CParameterHelper.Add(parameters, "IsComplete", value.IsComplete);
			CParameterHelper.Add(parameters, "Font", value.Font, 50);
			CParameterHelper.Add(parameters, "AuditDate", value.AuditDate);
			CParameterHelper.Add(parameters, "DisplayQuestionNotes", value.DisplayQuestionNotes);
			CParameterHelper.Add(parameters, "DisplayVariableNotes", value.DisplayVariableNotes);
			CParameterHelper.Add(parameters, "DisplayHiddenVariables", value.DisplayHiddenVariables);
			CParameterHelper.Add(parameters, "DisplayProdAdjustment", value.DisplayProdAdjustment);
			CParameterHelper.Add(parameters, "DisplayLocation", value.DisplayLocation);
			CParameterHelper.Add(parameters, "DisplayEqpRateTable", value.DisplayEqpRateTable);
			CParameterHelper.Add(parameters, "DisplayLabRateTable", value.DisplayLabRateTable);
			// This is the same DisplayWbs01 to DisplayWbs40 run as in the estimate branch, so both
			// lists have to be edited together.
			CParameterHelper.Add(parameters, "DisplayWbs01", value.DisplayWbs01);
			CParameterHelper.Add(parameters, "DisplayWbs02", value.DisplayWbs02);
			CParameterHelper.Add(parameters, "DisplayWbs03", value.DisplayWbs03);
			CParameterHelper.Add(parameters, "DisplayWbs04", value.DisplayWbs04);
			CParameterHelper.Add(parameters, "DisplayWbs05", value.DisplayWbs05);
			CParameterHelper.Add(parameters, "DisplayWbs06", value.DisplayWbs06);
			CParameterHelper.Add(parameters, "DisplayWbs07", value.DisplayWbs07);
			CParameterHelper.Add(parameters, "DisplayWbs08", value.DisplayWbs08);
			CParameterHelper.Add(parameters, "DisplayWbs09", value.DisplayWbs09);
			CParameterHelper.Add(parameters, "DisplayWbs10", value.DisplayWbs10);
			CParameterHelper.Add(parameters, "DisplayWbs11", value.DisplayWbs11);
			CParameterHelper.Add(parameters, "DisplayWbs12", value.DisplayWbs12);
			CParameterHelper.Add(parameters, "DisplayWbs13", value.DisplayWbs13);
			CParameterHelper.Add(parameters, "DisplayWbs14", value.DisplayWbs14);
			CParameterHelper.Add(parameters, "DisplayWbs15", value.DisplayWbs15);
			CParameterHelper.Add(parameters, "DisplayWbs16", value.DisplayWbs16);
			CParameterHelper.Add(parameters, "DisplayWbs17", value.DisplayWbs17);
			CParameterHelper.Add(parameters, "DisplayWbs18", value.DisplayWbs18);
			CParameterHelper.Add(parameters, "DisplayWbs19", value.DisplayWbs19);
			CParameterHelper.Add(parameters, "DisplayWbs20", value.DisplayWbs20);
			CParameterHelper.Add(parameters, "DisplayWbs21", value.DisplayWbs21);
			CParameterHelper.Add(parameters, "DisplayWbs22", value.DisplayWbs22);
			CParameterHelper.Add(parameters, "DisplayWbs23", value.DisplayWbs23);
			CParameterHelper.Add(parameters, "DisplayWbs24", value.DisplayWbs24);
			CParameterHelper.Add(parameters, "DisplayWbs25", value.DisplayWbs25);
			CParameterHelper.Add(parameters, "DisplayWbs26", value.DisplayWbs26);
			CParameterHelper.Add(parameters, "DisplayWbs27", value.DisplayWbs27);
			CParameterHelper.Add(parameters, "DisplayWbs28", value.DisplayWbs28);
			CParameterHelper.Add(parameters, "DisplayWbs29", value.DisplayWbs29);
			CParameterHelper.Add(parameters, "DisplayWbs30", value.DisplayWbs30);
			CParameterHelper.Add(parameters, "DisplayWbs31", value.DisplayWbs31);
			CParameterHelper.Add(parameters, "DisplayWbs32", value.DisplayWbs32);
			CParameterHelper.Add(parameters, "DisplayWbs33", value.DisplayWbs33);
			CParameterHelper.Add(parameters, "DisplayWbs34", value.DisplayWbs34);
			CParameterHelper.Add(parameters, "DisplayWbs35", value.DisplayWbs35);
			CParameterHelper.Add(parameters, "DisplayWbs36", value.DisplayWbs36);
			CParameterHelper.Add(parameters, "DisplayWbs37", value.DisplayWbs37);
			CParameterHelper.Add(parameters, "DisplayWbs38", value.DisplayWbs38);
			CParameterHelper.Add(parameters, "DisplayWbs39", value.DisplayWbs39);
			CParameterHelper.Add(parameters, "DisplayWbs40", value.DisplayWbs40);
			CParameterHelper.Add(parameters, "DisplayItemNotes", value.DisplayItemNotes);
			CParameterHelper.Add(parameters, "DisplayAssemblyNotes", value.DisplayAssemblyNotes);
			// The standard list stops at Note, so none of the eight estimate-only Model fields is
			// sent for a standard database.
			CParameterHelper.Add(parameters, "Note", value.Note, -1);
		}

		// The trailing call runs after the branch, whichever branch was taken. It receives
		// isInsert but not isEstimate, and because value is passed by ref it works on the caller's
		// own record rather than a copy.
		gid(parameters, ref value, isInsert);
	}

	/// <summary>
	/// Appends table-valued parameter columns for Model rows. The estimate and standard column sets
	/// come from two different values classes, matching the two field lists used in
	/// AddModelAsParameters. DataColumnCollection.AddRange rejects names that the collection
	/// already holds, so each collection should receive this set only once.
	/// </summary>
	internal static void AddModelTableValuedParameterColumns(System.Data.DataColumnCollection columns, [MarshalAs(UnmanagedType.U1)]
										 bool isEstimate)
	{
		// add standard and estimate fields
		if (isEstimate)
		{
			// add estimate only Model fields
			columns.AddRange(EstimateModelValues.EstimateDbCreateTableValuedParameterColumns());
		}
		else
		{
			// add standard db only Model fields
			columns.AddRange(StandardDBModelValues.StandardDbCreateTableValuedParameterColumns());
		}
	}
	//===============

	//=====================================================================
	//=====================================================================
	//
	// function:    AddModelFieldAsParameters
	//
	// purpose:     insert parameters for ModelField SQL for Source 'value'
	//
	//=====================================================================
	//=====================================================================
	internal static void AddModelFieldAsParameters(System.Data.SqlClient.SqlParameterCollection parameters, ref CModelFieldValues value, [MarshalAs(UnmanagedType.U1)]
															   bool isInsert, [MarshalAs(UnmanagedType.U1)]
															   bool isEstimate)
	{
		// insert parameters for standard and estimate fields
		if (!isInsert)
			CParameterHelper.Add(parameters, "ModelFieldId", value.ModelFieldId);

		// ModelField has a single field list. The isEstimate argument is accepted but never read,
		// so the same five fields go out for either database kind: 5 on an insert and 6 on an
		// update, counting ModelFieldId.
		CParameterHelper.Add(parameters, "ModelId", value.ModelId);
		CParameterHelper.Add(parameters, "ModelLineId", value.ModelLineId);
		CParameterHelper.Add(parameters, "FieldType", value.FieldType);
		CParameterHelper.Add(parameters, "IsDefaultAFormula", value.IsDefaultAFormula);
		// DefaultValue has length 420, the same length used for the formula and answer text fields
		// elsewhere in this file.
		CParameterHelper.Add(parameters, "DefaultValue", value.DefaultValue, 420);

		// As in the other parameter methods, the record is passed on by ref together with isInsert
		// once the field parameters are in the collection.
		gie(parameters, ref value, isInsert);
	}

	/// <summary>
	/// Unlike the ModelField parameter method, this method does branch on isEstimate, choosing
	/// between the two column factories on ModelFieldValues.
	/// </summary>
	internal static void AddModelFieldTableValuedParameterColumns(System.Data.DataColumnCollection columns, [MarshalAs(UnmanagedType.U1)]
										 bool isEstimate)
	{
		// add standard and estimate fields
		if (isEstimate)
			columns.AddRange(ModelFieldValues.EstimateDbCreateTableValuedParameterColumns());
		else
			columns.AddRange(ModelFieldValues.StandardDbCreateTableValuedParameterColumns());
	}
	//===============

	//=====================================================================
	//=====================================================================
	//
	// function:    AddModelFieldValueAsParameters
	//
	// purpose:     insert parameters for ModelFieldValue SQL for Source 'value'
	//
	//=====================================================================
	//=====================================================================
	internal static void AddModelFieldValueAsParameters(System.Data.SqlClient.SqlParameterCollection parameters, ref CModelFieldValueValues value, [MarshalAs(UnmanagedType.U1)]
																   bool isInsert, [MarshalAs(UnmanagedType.U1)]
																   bool isEstimate)
	{
		// insert parameters for standard and estimate fields
		if (!isInsert)
			CParameterHelper.Add(parameters, "ModelFieldValueId", value.ModelFieldValueId);

		// ModelFieldValue also ignores isEstimate. It adds six fields, which become seven on an
		// update once ModelFieldValueId is counted.
		CParameterHelper.Add(parameters, "ModelId", value.ModelId);
		CParameterHelper.Add(parameters, "ModelLineId", value.ModelLineId);
		CParameterHelper.Add(parameters, "ModelTakeoffPassId", value.ModelTakeoffPassId);
		CParameterHelper.Add(parameters, "FieldType", value.FieldType);
		CParameterHelper.Add(parameters, "HaveAnswer", value.HaveAnswer);
		// Answer has length 420, matching DefaultValue on ModelField.
		CParameterHelper.Add(parameters, "Answer", value.Answer, 420);

		// This call runs after all six fields have been added, with isInsert passed through
		// unchanged.
		gif(parameters, ref value, isInsert);
	}

	/// <summary>
	/// isEstimate does not change the result here. The estimate-database column set is added
	/// whichever value is passed, in keeping with the parameter method above, which has no branch
	/// either.
	/// </summary>
	internal static void AddModelFieldValueTableValuedParameterColumns(System.Data.DataColumnCollection columns, [MarshalAs(UnmanagedType.U1)]
										 bool isEstimate)
	{
		// add standard and estimate fields
		columns.AddRange(ModelFieldValueValues.EstimateDbCreateTableValuedParameterColumns());
	}
	//===============

	//=====================================================================
	//=====================================================================
	//
	// function:    AddModelFormulaAsParameters
	//
	// purpose:     insert parameters for ModelFormula SQL for Source 'value'
	//
	//=====================================================================
	//=====================================================================
	internal static void AddModelFormulaAsParameters(System.Data.SqlClient.SqlParameterCollection parameters, ref CModelFormulaValues value, [MarshalAs(UnmanagedType.U1)]
														 bool isInsert, [MarshalAs(UnmanagedType.U1)]
														 bool isEstimate)
	{
		// insert parameters for standard and estimate fields
		if (!isInsert)
			CParameterHelper.Add(parameters, "ModelFormulaId", value.ModelFormulaId);

		// ModelFormula has one field list whatever the value of isEstimate: ModelId, Name (length
		// 20), ReturnType, Formula and Number.
		CParameterHelper.Add(parameters, "ModelId", value.ModelId);
		CParameterHelper.Add(parameters, "Name", value.Name, 20);
		CParameterHelper.Add(parameters, "ReturnType", value.ReturnType);
		// The Formula text has length 420.
		CParameterHelper.Add(parameters, "Formula", value.Formula, 420);
		CParameterHelper.Add(parameters, "Number", value.Number);

		// The trailing call runs only after Number has been added, so it follows all five
		// ModelFormula fields.
		gig(parameters, ref value, isInsert);
	}

	/// <summary>
	/// Chooses between the estimate and standard column factories on ModelFormulaValues according
	/// to isEstimate.
	/// </summary>
	internal static void AddModelFormulaTableValuedParameterColumns(System.Data.DataColumnCollection columns, [MarshalAs(UnmanagedType.U1)]
										 bool isEstimate)
	{
		// add standard and estimate fields
		if (isEstimate)
			columns.AddRange(ModelFormulaValues.EstimateDbCreateTableValuedParameterColumns());
		else
			columns.AddRange(ModelFormulaValues.StandardDbCreateTableValuedParameterColumns());
	}
	//===============

	//=====================================================================
	//=====================================================================
	//
	// function:    AddModelLineAsParameters
	//
	// purpose:     insert parameters for ModelLine SQL for Source 'value'
	//
	//=====================================================================
	//=====================================================================
	internal static void AddModelLineAsParameters(System.Data.SqlClient.SqlParameterCollection parameters, ref CModelLineValues value, [MarshalAs(UnmanagedType.U1)]
													 bool isInsert, [MarshalAs(UnmanagedType.U1)]
													 bool isEstimate)
	{
		// insert parameters for standard and estimate fields
		if (!isInsert)
			CParameterHelper.Add(parameters, "ModelLineId", value.ModelLineId);

		// As with Model, the two ModelLine branches share almost every field in the same order.
		// The estimate branch adds 36 parameters and the standard branch adds 35, and the only
		// difference is ListItemAnswer.
		if (isEstimate)
		{
			// estimate only ModelLine fields
			CParameterHelper.Add(parameters, "ModelId", value.ModelId);
			CParameterHelper.Add(parameters, "DisplaySequence", value.DisplaySequence);
			CParameterHelper.Add(parameters, "QuestionDecimalPlaces", value.QuestionDecimalPlaces);
			CParameterHelper.Add(parameters, "MaxChars", value.MaxChars);
			CParameterHelper.Add(parameters, "LineType", value.LineType);
			// AssemblyName, PhaseCode and ItemCode go through AddNullable with a length (20, 20
			// and 15). Their description fields use plain Add with length 260.
			CParameterHelper.AddNullable(parameters, "AssemblyName", value.AssemblyName, 20);
			CParameterHelper.Add(parameters, "AssemblyDescription", value.AssemblyDescription, 260);
			CParameterHelper.AddNullable(parameters, "PhaseCode", value.PhaseCode, 20);
			CParameterHelper.Add(parameters, "PhaseDescription", value.PhaseDescription, 260);
			CParameterHelper.AddNullable(parameters, "ItemCode", value.ItemCode, 15);
			CParameterHelper.Add(parameters, "ItemDescription", value.ItemDescription, 260);
			// Text, QuestionDefault, QuestionHelp and UseLineFormula each have length 420.
			CParameterHelper.Add(parameters, "Text", value.Text, 420);
			CParameterHelper.Add(parameters, "TextJustification", value.TextJustification);
			CParameterHelper.Add(parameters, "QuestionJustification", value.QuestionJustification);
			CParameterHelper.Add(parameters, "IsQuestionDefaultAFormula", value.IsQuestionDefaultAFormula);
			CParameterHelper.Add(parameters, "QuestionDefault", value.QuestionDefault, 420);
			CParameterHelper.Add(parameters, "IsTextAFormula", value.IsTextAFormula);
			CParameterHelper.Add(parameters, "ManualAnswerToQuest", value.ManualAnswerToQuest);
			CParameterHelper.Add(parameters, "TextColor", value.TextColor);
			// QuestionAnswer has length 256, a different length from the 420 used for the other
			// long text fields of the line.
			CParameterHelper.Add(parameters, "QuestionAnswer", value.QuestionAnswer, 256);
			CParameterHelper.Add(parameters, "QuestionHelp", value.QuestionHelp, 420);
			CParameterHelper.Add(parameters, "QuestionMaxValue", value.QuestionMaxValue, 50);
			CParameterHelper.Add(parameters, "QuestionMinValue", value.QuestionMinValue, 50);
			CParameterHelper.Add(parameters, "QuestionName", value.QuestionName, 20);
			CParameterHelper.Add(parameters, "StartNewPage", value.StartNewPage);
			CParameterHelper.Add(parameters, "Font", value.Font, 50);
			CParameterHelper.Add(parameters, "SeparatorThickness", value.SeparatorThickness);
			CParameterHelper.Add(parameters, "UseLineFormula", value.UseLineFormula, 420);
			CParameterHelper.Add(parameters, "UseLine", value.UseLine);
			CParameterHelper.Add(parameters, "ColumnToSortOn", value.ColumnToSortOn);
			CParameterHelper.Add(parameters, "DirectionOfSort", value.DirectionOfSort);
			CParameterHelper.Add(parameters, "ListItemDefault", value.ListItemDefault, 100);
			CParameterHelper.Add(parameters, "Note", value.Note, -1);
			// ListItemAnswer (length 100) is the one field the estimate branch adds. It sits
			// between Note and Number, so the two branches line up again at Number.
			CParameterHelper.Add(parameters, "ListItemAnswer", value.ListItemAnswer, 100);
			CParameterHelper.Add(parameters, "Number", value.Number);
			// ModelLineImageId goes through the nullable overload, after Number, in both branches.
			CParameterHelper.AddNullable(parameters, "ModelLineImageId", value.ModelLineImageId);
		}
		else
		{
			// standard db only ModelLine fields
			CParameterHelper.Add(parameters, "ModelId", value.ModelId);
			// The standard branch repeats the estimate list except for ListItemAnswer, so any
			// other ModelLine field change has to be made in both branches.
			CParameterHelper.Add(parameters, "DisplaySequence", value.DisplaySequence);
			CParameterHelper.Add(parameters, "QuestionDecimalPlaces", value.QuestionDecimalPlaces);
			CParameterHelper.Add(parameters, "MaxChars", value.MaxChars);
			CParameterHelper.Add(parameters, "LineType", value.LineType);
			CParameterHelper.AddNullable(parameters, "AssemblyName", value.AssemblyName, 20);
			CParameterHelper.Add(parameters, "AssemblyDescription", value.AssemblyDescription, 260);
			CParameterHelper.AddNullable(parameters, "PhaseCode", value.PhaseCode, 20);
			CParameterHelper.Add(parameters, "PhaseDescription", value.PhaseDescription, 260);
			CParameterHelper.AddNullable(parameters, "ItemCode", value.ItemCode, 15);
			CParameterHelper.Add(parameters, "ItemDescription", value.ItemDescription, 260);
			CParameterHelper.Add(parameters, "Text", value.Text, 420);
			CParameterHelper.Add(parameters, "TextJustification", value.TextJustification);
			CParameterHelper.Add(parameters, "QuestionJustification", value.QuestionJustification);
			CParameterHelper.Add(parameters, "IsQuestionDefaultAFormula", value.IsQuestionDefaultAFormula);
			CParameterHelper.Add(parameters, "QuestionDefault", value.QuestionDefault, 420);
			CParameterHelper.Add(parameters, "IsTextAFormula", value.IsTextAFormula);
			CParameterHelper.Add(parameters, "ManualAnswerToQuest", value.ManualAnswerToQuest);
			CParameterHelper.Add(parameters, "TextColor", value.TextColor);
			CParameterHelper.Add(parameters, "QuestionAnswer", value.QuestionAnswer, 256);
			CParameterHelper.Add(parameters, "QuestionHelp", value.QuestionHelp, 420);
			CParameterHelper.Add(parameters, "QuestionMaxValue", value.QuestionMaxValue, 50);
			CParameterHelper.Add(parameters, "QuestionMinValue", value.QuestionMinValue, 50);
			CParameterHelper.Add(parameters, "QuestionName", value.QuestionName, 20);
			CParameterHelper.Add(parameters, "StartNewPage", value.StartNewPage);
			CParameterHelper.Add(parameters, "Font", value.Font, 50);
			CParameterHelper.Add(parameters, "SeparatorThickness", value.SeparatorThickness);
			CParameterHelper.Add(parameters, "UseLineFormula", value.UseLineFormula, 420);
			CParameterHelper.Add(parameters, "UseLine", value.UseLine);
			CParameterHelper.Add(parameters, "ColumnToSortOn", value.ColumnToSortOn);
			CParameterHelper.Add(parameters, "DirectionOfSort", value.DirectionOfSort);
			CParameterHelper.Add(parameters, "ListItemDefault", value.ListItemDefault, 100);
			CParameterHelper.Add(parameters, "Note", value.Note, -1);
			// Number follows Note directly here, since the standard list has no ListItemAnswer.
			CParameterHelper.Add(parameters, "Number", value.Number);
			CParameterHelper.AddNullable(parameters, "ModelLineImageId", value.ModelLineImageId);
		}

		// The trailing call runs after either branch, with the record passed by ref and isInsert
		// passed through.
		gih(parameters, ref value, isInsert);
	}

	/// <summary>
	/// The ModelLine column sets come from two separate classes, one for the estimate database and
	/// one for the standard database, mirroring the two branches of AddModelLineAsParameters.
	/// </summary>
	internal static void AddModelLineTableValuedParameterColumns(System.Data.DataColumnCollection columns, [MarshalAs(UnmanagedType.U1)]
										 bool isEstimate)
	{
		// add standard and estimate fields
		if (isEstimate)
		{
			// add estimate only ModelLine fields
			columns.AddRange(EstimateModelLineValues.EstimateDbCreateTableValuedParameterColumns());
		}
		else
		{
			// add standard db only ModelLine fields
			columns.AddRange(StandardDBModelLineValues.StandardDbCreateTableValuedParameterColumns());
		}
	}
	//===============

	internal static void AddModelLineImageTableValuedParameterColumns(System.Data.DataColumnCollection columns, [MarshalAs(UnmanagedType.U1)]
										 bool isEstimate)
	{
		// add standard and estimate fields
		if (isEstimate)
		{
			// add estimate only ModelLineImage fields
			columns.AddRange(ModelLineImageValues.EstimateDbCreateTableValuedParameterColumns());
		}
		else
		{
			// add standard db only ModelLineImage fields
			columns.AddRange(ModelLineImageValues.StandardDbCreateTableValuedParameterColumns());
		}
	}
	//===============

	//=====================================================================
	//=====================================================================
	//
	// function:    AddModelListItemAsParameters
	//
	// purpose:     insert parameters for ModelListItem SQL for Source 'value'
	//
	//=====================================================================
	//=====================================================================
	internal static void AddModelListItemAsParameters(System.Data.SqlClient.SqlParameterCollection parameters, ref CModelListItemValues value, [MarshalAs(UnmanagedType.U1)]
															   bool isInsert, [MarshalAs(UnmanagedType.U1)]
															   bool isEstimate)
	{
		// insert parameters for standard and estimate fields
		if (!isInsert)
			CParameterHelper.Add(parameters, "ModelListItemId", value.ModelListItemId);

		// ModelListItem ignores isEstimate. It always adds ModelId, ModelLineId, Value (length
		// 20), Description (length 100) and Number: five parameters, or six with ModelListItemId
		// on an update.
		CParameterHelper.Add(parameters, "ModelId", value.ModelId);
		CParameterHelper.Add(parameters, "ModelLineId", value.ModelLineId);
		// Value has length 20 here, while Description has length 100, matching ListItemDefault on
		// ModelLine.
		CParameterHelper.Add(parameters, "Value", value.Value, 20);
		CParameterHelper.Add(parameters, "Description", value.Description, 100);
		CParameterHelper.Add(parameters, "Number", value.Number);

		// Passed on in the same way as in the other parameter methods, after the five fields.
		gij(parameters, ref value, isInsert);
	}

	/// <summary>
	/// Chooses between the estimate and standard column factories on ModelListItemValues according
	/// to isEstimate.
	/// </summary>
	internal static void AddModelListItemTableValuedParameterColumns(System.Data.DataColumnCollection columns, [MarshalAs(UnmanagedType.U1)]
										 bool isEstimate)
	{
		// add standard and estimate fields
		if (isEstimate)
			columns.AddRange(ModelListItemValues.EstimateDbCreateTableValuedParameterColumns());
		else
			columns.AddRange(ModelListItemValues.StandardDbCreateTableValuedParameterColumns());
	}
	//===============

	//=====================================================================
	//=====================================================================
	//
	// function:    AddModelTakeoffPassAsParameters
	//
	// purpose:     insert parameters for ModelTakeoffPass SQL for Source 'value'
	//
	//=====================================================================
	//=====================================================================
	internal static void AddModelTakeoffPassAsParameters(System.Data.SqlClient.SqlParameterCollection parameters, ref CModelTakeoffPassValues value, [MarshalAs(UnmanagedType.U1)]
																 bool isInsert, [MarshalAs(UnmanagedType.U1)]
																 bool isEstimate)
	{
		// insert parameters for standard and estimate fields
		if (!isInsert)
			CParameterHelper.Add(parameters, "ModelTakeoffPassId", value.ModelTakeoffPassId);

		// ModelTakeoffPass ignores isEstimate and adds seven fields, which become eight on an
		// update once ModelTakeoffPassId is counted.
		CParameterHelper.Add(parameters, "ModelId", value.ModelId);
		CParameterHelper.Add(parameters, "ModelLineId", value.ModelLineId);
		CParameterHelper.Add(parameters, "Changed", value.Changed);
		// ItemId and AssemblyId both go through the nullable overload, so a pass record can leave
		// either of them without a value.
		CParameterHelper.AddNullable(parameters, "ItemId", value.ItemId);
		CParameterHelper.AddNullable(parameters, "AssemblyId", value.AssemblyId);
		// Note passes -1 as its length, as Note does in the Model and ModelLine methods.
		CParameterHelper.Add(parameters, "Note", value.Note, -1);
		CParameterHelper.Add(parameters, "PassNumber", value.PassNumber);

		// The trailing call runs last, after PassNumber, with the record passed by ref.
		gik(parameters, ref value, isInsert);
	}

	/// <summary>
	/// As with ModelFieldValue, isEstimate is not read. The estimate-database column set from
	/// ModelTakeoffPassValues is added in both cases.
	/// </summary>
	internal static void AddModelTakeoffPassTableValuedParameterColumns(System.Data.DataColumnCollection columns, [MarshalAs(UnmanagedType.U1)]
										 bool isEstimate)
	{
		// add standard and estimate fields
		columns.AddRange(ModelTakeoffPassValues.EstimateDbCreateTableValuedParameterColumns());
	}
	//===============

}
