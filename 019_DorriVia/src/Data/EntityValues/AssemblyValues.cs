using System;
using System.CodeDom.Compiler;

namespace DorriVia.Data.EntityValues
{
	[GeneratedCode("Entity Values Generator", "1.0.0.0")]
	class AssemblyValues
	{
		internal const string TableName = "Assembly";

		internal const int MaximumNameLength = 20;
		internal const int MaximumDescriptionLength = 260;
		internal const int MaximumCalculationLength = 200;

		internal const string AssemblyIdColumnName = "AssemblyId";
		internal const string NameColumnName = "Name";
		internal const string DescriptionColumnName = "Description";
		internal const string IsGroupColumnName = "IsGroup";
		internal const string UnitNameColumnName = "UnitName";
		internal const string NoteColumnName = "Note";
		internal const string CalculationColumnName = "Calculation";
		internal const string ProdRateColumnName = "ProdRate";
		internal const string ProdRateUnitNameColumnName = "ProdRateUnitName";
		internal const string AttachNotesToItemsColumnName = "AttachNotesToItems";
		internal const string HelpTypeCodeColumnName = "HelpTypeCode";
		internal const string HelpAttachmentColumnName = "HelpAttachment";
		internal const string AuditDateColumnName = "AuditDate";

		internal int Id;
		internal string Name = string.Empty; // MaxLength: 20
		internal string Description = string.Empty; // MaxLength: 260
		internal bool IsGroup;
		internal string UnitName = string.Empty;
		internal string Note = string.Empty;
		internal string Calculation = string.Empty; // MaxLength: 200
		internal double ProdRate;
		internal string ProdRateUnitName = string.Empty;
		internal bool AttachNotesToItems;
		internal int HelpTypeCode;
		internal string HelpAttachment = string.Empty;
		internal DateTime AuditDate;
	}
}
