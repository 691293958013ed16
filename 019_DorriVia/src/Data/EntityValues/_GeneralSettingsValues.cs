#nullable disable
namespace DorriVia.Data.EntityValues
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;

    [GeneratedCode("Entity Values Generator", "1.0.0.0")]
    internal sealed class _GeneralSettingsValues
    {
        internal const string TableName = "_GeneralSettings";
        internal const string BulkUpdateStoredProcedureName = "[dbo].[est__GeneralSettings_BulkUpdate]";
        internal const string BulkInsertStoredProcedureName = "[dbo].[est__GeneralSettings_BulkInsert]";
        internal const string BulkUpsertTableParameterName = "InputTable";
        internal const int MaximumMultiCurrencyPasswordLength = 10;
        internal const int MaximumAncillaryFilesDirectoryLength = 260;
        internal const string IdColumnName = "Id";
        internal const string CompanyIdColumnName = "CompanyId";
        internal const string PhaseSuffixColumnName = "PhaseSuffix";
        internal const string DefaultTotalsTemplateIdColumnName = "DefaultTotalsTemplateId";
        internal const string IsMultiCurrencyEnabledColumnName = "IsMultiCurrencyEnabled";
        internal const string MultiCurrencyPasswordColumnName = "MultiCurrencyPassword";
        internal const string BaseCurrencyColumnName = "BaseCurrency";
        internal const string OstXmlColumnName = "OstXml";
        internal const string AncillaryFilesDirectoryColumnName = "AncillaryFilesDirectory";
        internal const string JobCostXmlColumnName = "JobCostXml";
        internal const string EstimateIdColumnName = "EstimateId";
        internal const string LastSpreadsheetSequenceIdColumnName = "LastSpreadsheetSequenceId";
        internal const string TotalsTemplateNameOverrideColumnName = "TotalsTemplateNameOverride";
        internal const string TotalsTemplateOverriddenColumnName = "TotalsTemplateOverridden";

        internal int Id;

        internal Guid CompanyId;

        internal int PhaseSuffix;

        internal int DefaultTotalsTemplateId;

        internal bool IsMultiCurrencyEnabled;

        internal string MultiCurrencyPassword = string.Empty;

        internal string BaseCurrency = string.Empty;

        internal string OstXml = string.Empty;

        internal string AncillaryFilesDirectory = string.Empty;

        internal string JobCostXml = string.Empty;

        internal int LastSpreadsheetSequenceId;

        internal string TotalsTemplateNameOverride = string.Empty;

        internal bool TotalsTemplateOverridden;

        internal static _GeneralSettingsValues EstimateDBRead(IDataRecord reader)
        {
            _GeneralSettingsValues entityValue = new _GeneralSettingsValues();
            entityValue.Id = reader.GetInt32(0);
            if ((reader.IsDBNull(1) == false))
            {
                entityValue.CompanyId = reader.GetGuid(1);
            }
            entityValue.PhaseSuffix = reader.GetInt32(2);
            if ((reader.IsDBNull(3) == false))
            {
                entityValue.DefaultTotalsTemplateId = reader.GetInt32(3);
            }
            entityValue.IsMultiCurrencyEnabled = reader.GetBoolean(4);
            entityValue.MultiCurrencyPassword = reader.GetString(5).TrimEnd();
            if ((reader.IsDBNull(6) == false))
            {
                entityValue.BaseCurrency = reader.GetString(6).TrimEnd();
            }
            entityValue.OstXml = reader.GetString(7).TrimEnd();
            entityValue.AncillaryFilesDirectory = reader.GetString(8).TrimEnd();
            entityValue.JobCostXml = reader.GetString(9).TrimEnd();
            if ((reader.IsDBNull(10) == false))
            {
                entityValue.LastSpreadsheetSequenceId = reader.GetInt32(10);
            }
            entityValue.TotalsTemplateNameOverride = reader.GetString(11).TrimEnd();
            entityValue.TotalsTemplateOverridden = reader.GetBoolean(12);
            return entityValue;
        }

        internal static _GeneralSettingsValues StandardDBRead(IDataRecord reader)
        {
            _GeneralSettingsValues entityValue = new _GeneralSettingsValues();
            entityValue.Id = reader.GetInt32(0);
            if ((reader.IsDBNull(1) == false))
            {
                entityValue.CompanyId = reader.GetGuid(1);
            }
            entityValue.PhaseSuffix = reader.GetInt32(2);
            if ((reader.IsDBNull(3) == false))
            {
                entityValue.DefaultTotalsTemplateId = reader.GetInt32(3);
            }
            entityValue.IsMultiCurrencyEnabled = reader.GetBoolean(4);
            entityValue.MultiCurrencyPassword = reader.GetString(5).TrimEnd();
            if ((reader.IsDBNull(6) == false))
            {
                entityValue.BaseCurrency = reader.GetString(6).TrimEnd();
            }
            entityValue.OstXml = reader.GetString(7).TrimEnd();
            entityValue.AncillaryFilesDirectory = reader.GetString(8).TrimEnd();
            entityValue.JobCostXml = reader.GetString(9).TrimEnd();
            if ((reader.IsDBNull(10) == false))
            {
                entityValue.LastSpreadsheetSequenceId = reader.GetInt32(10);
            }
            entityValue.TotalsTemplateNameOverride = reader.GetString(11).TrimEnd();
            entityValue.TotalsTemplateOverridden = reader.GetBoolean(12);
            return entityValue;
        }

        internal List<DbParameter> EstimateDBCreateInsertUpdateParameters(bool isInsert)
        {
            List<DbParameter> dbParameters = new List<DbParameter>(15);
            if ((isInsert == false))
            {
                dbParameters.Add(ParameterHelper.CreateParameter(_GeneralSettingsValues.IdColumnName, this.Id));
            }
            dbParameters.Add(ParameterHelper.CreateNullableParameter(_GeneralSettingsValues.CompanyIdColumnName, this.CompanyId));
            dbParameters.Add(ParameterHelper.CreateParameter(_GeneralSettingsValues.PhaseSuffixColumnName, this.PhaseSuffix));
            dbParameters.Add(ParameterHelper.CreateNullableParameter(_GeneralSettingsValues.DefaultTotalsTemplateIdColumnName, this.DefaultTotalsTemplateId));
            dbParameters.Add(ParameterHelper.CreateParameter(_GeneralSettingsValues.IsMultiCurrencyEnabledColumnName, this.IsMultiCurrencyEnabled));
            dbParameters.Add(ParameterHelper.CreateParameter(_GeneralSettingsValues.MultiCurrencyPasswordColumnName, this.MultiCurrencyPassword, MaximumMultiCurrencyPasswordLength));
            dbParameters.Add(ParameterHelper.CreateNullableParameter(_GeneralSettingsValues.BaseCurrencyColumnName, this.BaseCurrency, 3));
            dbParameters.Add(ParameterHelper.CreateParameter(_GeneralSettingsValues.OstXmlColumnName, this.OstXml, -1));
            dbParameters.Add(ParameterHelper.CreateParameter(_GeneralSettingsValues.AncillaryFilesDirectoryColumnName, this.AncillaryFilesDirectory, MaximumAncillaryFilesDirectoryLength));
            dbParameters.Add(ParameterHelper.CreateParameter(_GeneralSettingsValues.JobCostXmlColumnName, this.JobCostXml, -1));
            dbParameters.Add(ParameterHelper.CreateNullableParameter(_GeneralSettingsValues.LastSpreadsheetSequenceIdColumnName, this.LastSpreadsheetSequenceId));
            dbParameters.Add(ParameterHelper.CreateParameter(_GeneralSettingsValues.TotalsTemplateNameOverrideColumnName, this.TotalsTemplateNameOverride, 100));
            dbParameters.Add(ParameterHelper.CreateParameter(_GeneralSettingsValues.TotalsTemplateOverriddenColumnName, this.TotalsTemplateOverridden));
            return dbParameters;
        }

        internal List<DbParameter> StandardDBCreateInsertUpdateParameters(bool isInsert)
        {
            List<DbParameter> dbParameters = new List<DbParameter>(15);
            if ((isInsert == false))
            {
                dbParameters.Add(ParameterHelper.CreateParameter(_GeneralSettingsValues.IdColumnName, this.Id));
            }
            dbParameters.Add(ParameterHelper.CreateNullableParameter(_GeneralSettingsValues.CompanyIdColumnName, this.CompanyId));
            dbParameters.Add(ParameterHelper.CreateParameter(_GeneralSettingsValues.PhaseSuffixColumnName, this.PhaseSuffix));
            dbParameters.Add(ParameterHelper.CreateNullableParameter(_GeneralSettingsValues.DefaultTotalsTemplateIdColumnName, this.DefaultTotalsTemplateId));
            dbParameters.Add(ParameterHelper.CreateParameter(_GeneralSettingsValues.IsMultiCurrencyEnabledColumnName, this.IsMultiCurrencyEnabled));
            dbParameters.Add(ParameterHelper.CreateParameter(_GeneralSettingsValues.MultiCurrencyPasswordColumnName, this.MultiCurrencyPassword, MaximumMultiCurrencyPasswordLength));
            dbParameters.Add(ParameterHelper.CreateNullableParameter(_GeneralSettingsValues.BaseCurrencyColumnName, this.BaseCurrency, 3));
            dbParameters.Add(ParameterHelper.CreateParameter(_GeneralSettingsValues.OstXmlColumnName, this.OstXml, -1));
            dbParameters.Add(ParameterHelper.CreateParameter(_GeneralSettingsValues.AncillaryFilesDirectoryColumnName, this.AncillaryFilesDirectory, MaximumAncillaryFilesDirectoryLength));
            dbParameters.Add(ParameterHelper.CreateParameter(_GeneralSettingsValues.JobCostXmlColumnName, this.JobCostXml, -1));
            dbParameters.Add(ParameterHelper.CreateNullableParameter(_GeneralSettingsValues.LastSpreadsheetSequenceIdColumnName, this.LastSpreadsheetSequenceId));
            dbParameters.Add(ParameterHelper.CreateParameter(_GeneralSettingsValues.TotalsTemplateNameOverrideColumnName, this.TotalsTemplateNameOverride, 100));
            dbParameters.Add(ParameterHelper.CreateParameter(_GeneralSettingsValues.TotalsTemplateOverriddenColumnName, this.TotalsTemplateOverridden));
            return dbParameters;
        }

        internal _GeneralSettingsValues ShallowCopy()
        {
            return ((_GeneralSettingsValues)(this.MemberwiseClone()));
        }

        internal static DataColumn[] EstimateDBCreateTableValuedParameterColumns()
        {
            return new DataColumn[] {
                    new DataColumn("RowId", typeof(int), string.Empty, MappingType.Element) { AllowDBNull = false, MaxLength = -1},
                    new DataColumn(_GeneralSettingsValues.IdColumnName, typeof(int), string.Empty, MappingType.Element) { AllowDBNull = false, MaxLength = -1},
                    new DataColumn(_GeneralSettingsValues.CompanyIdColumnName, typeof(Guid), string.Empty, MappingType.Element) { AllowDBNull = true, MaxLength = -1},
                    new DataColumn(_GeneralSettingsValues.PhaseSuffixColumnName, typeof(int), string.Empty, MappingType.Element) { AllowDBNull = false, MaxLength = -1},
                    new DataColumn(_GeneralSettingsValues.DefaultTotalsTemplateIdColumnName, typeof(int), string.Empty, MappingType.Element) { AllowDBNull = true, MaxLength = -1},
                    new DataColumn(_GeneralSettingsValues.IsMultiCurrencyEnabledColumnName, typeof(bool), string.Empty, MappingType.Element) { AllowDBNull = false, MaxLength = -1},
                    new DataColumn(_GeneralSettingsValues.MultiCurrencyPasswordColumnName, typeof(string), string.Empty, MappingType.Element) { AllowDBNull = false, MaxLength = 10},
                    new DataColumn(_GeneralSettingsValues.BaseCurrencyColumnName, typeof(string), string.Empty, MappingType.Element) { AllowDBNull = true, MaxLength = 3},
                    new DataColumn(_GeneralSettingsValues.OstXmlColumnName, typeof(string), string.Empty, MappingType.Element) { AllowDBNull = false, MaxLength = -1},
                    new DataColumn(_GeneralSettingsValues.AncillaryFilesDirectoryColumnName, typeof(string), string.Empty, MappingType.Element) { AllowDBNull = false, MaxLength = 260},
                    new DataColumn(_GeneralSettingsValues.JobCostXmlColumnName, typeof(string), string.Empty, MappingType.Element) { AllowDBNull = false, MaxLength = -1},
                    new DataColumn(_GeneralSettingsValues.LastSpreadsheetSequenceIdColumnName, typeof(int), string.Empty, MappingType.Element) { AllowDBNull = true, MaxLength = -1},
                    new DataColumn(_GeneralSettingsValues.TotalsTemplateNameOverrideColumnName, typeof(string), string.Empty, MappingType.Element) { AllowDBNull = false, MaxLength = 100},
                    new DataColumn(_GeneralSettingsValues.TotalsTemplateOverriddenColumnName, typeof(bool), string.Empty, MappingType.Element) { AllowDBNull = false, MaxLength = -1}};
        }

        internal static DataColumn[] MultiEstimateCreateTableValuedParameterColumns()
        {
            return new DataColumn[] {
                    new DataColumn("RowId", typeof(int), string.Empty, MappingType.Element) { AllowDBNull = false, MaxLength = -1},
                    new DataColumn(_GeneralSettingsValues.EstimateIdColumnName, typeof(int), string.Empty, MappingType.Element) { AllowDBNull = false, MaxLength = -1},
                    new DataColumn(_GeneralSettingsValues.IdColumnName, typeof(int), string.Empty, MappingType.Element) { AllowDBNull = false, MaxLength = -1},
                    new DataColumn(_GeneralSettingsValues.CompanyIdColumnName, typeof(Guid), string.Empty, MappingType.Element) { AllowDBNull = true, MaxLength = -1},
                    new DataColumn(_GeneralSettingsValues.PhaseSuffixColumnName, typeof(int), string.Empty, MappingType.Element) { AllowDBNull = false, MaxLength = -1},
                    new DataColumn(_GeneralSettingsValues.DefaultTotalsTemplateIdColumnName, typeof(int), string.Empty, MappingType.Element) { AllowDBNull = true, MaxLength = -1},
                    new DataColumn(_GeneralSettingsValues.IsMultiCurrencyEnabledColumnName, typeof(bool), string.Empty, MappingType.Element) { AllowDBNull = false, MaxLength = -1},
                    new DataColumn(_GeneralSettingsValues.MultiCurrencyPasswordColumnName, typeof(string), string.Empty, MappingType.Element) { AllowDBNull = false, MaxLength = 10},
                    new DataColumn(_GeneralSettingsValues.BaseCurrencyColumnName, typeof(string), string.Empty, MappingType.Element) { AllowDBNull = true, MaxLength = 3},
                    new DataColumn(_GeneralSettingsValues.OstXmlColumnName, typeof(string), string.Empty, MappingType.Element) { AllowDBNull = false, MaxLength = -1},
                    new DataColumn(_GeneralSettingsValues.AncillaryFilesDirectoryColumnName, typeof(string), string.Empty, MappingType.Element) { AllowDBNull = false, MaxLength = 260},
                    new DataColumn(_GeneralSettingsValues.JobCostXmlColumnName, typeof(string), string.Empty, MappingType.Element) { AllowDBNull = false, MaxLength = -1},
                    new DataColumn(_GeneralSettingsValues.LastSpreadsheetSequenceIdColumnName, typeof(int), string.Empty, MappingType.Element) { AllowDBNull = true, MaxLength = -1},
                    new DataColumn(_GeneralSettingsValues.TotalsTemplateNameOverrideColumnName, typeof(string), string.Empty, MappingType.Element) { AllowDBNull = false, MaxLength = 100},
                    new DataColumn(_GeneralSettingsValues.TotalsTemplateOverriddenColumnName, typeof(bool), string.Empty, MappingType.Element) { AllowDBNull = false, MaxLength = -1}};
        }

        internal static DataColumn[] StandardDBCreateTableValuedParameterColumns()
        {
            return new DataColumn[] {
                    new DataColumn("RowId", typeof(int), string.Empty, MappingType.Element) { AllowDBNull = false, MaxLength = -1},
                    new DataColumn(_GeneralSettingsValues.IdColumnName, typeof(int), string.Empty, MappingType.Element) { AllowDBNull = false, MaxLength = -1},
                    new DataColumn(_GeneralSettingsValues.CompanyIdColumnName, typeof(Guid), string.Empty, MappingType.Element) { AllowDBNull = true, MaxLength = -1},
                    new DataColumn(_GeneralSettingsValues.PhaseSuffixColumnName, typeof(int), string.Empty, MappingType.Element) { AllowDBNull = false, MaxLength = -1},
                    new DataColumn(_GeneralSettingsValues.DefaultTotalsTemplateIdColumnName, typeof(int), string.Empty, MappingType.Element) { AllowDBNull = true, MaxLength = -1},
                    new DataColumn(_GeneralSettingsValues.IsMultiCurrencyEnabledColumnName, typeof(bool), string.Empty, MappingType.Element) { AllowDBNull = false, MaxLength = -1},
                    new DataColumn(_GeneralSettingsValues.MultiCurrencyPasswordColumnName, typeof(string), string.Empty, MappingType.Element) { AllowDBNull = false, MaxLength = 10},
                    new DataColumn(_GeneralSettingsValues.BaseCurrencyColumnName, typeof(string), string.Empty, MappingType.Element) { AllowDBNull = true, MaxLength = 3},
                    new DataColumn(_GeneralSettingsValues.OstXmlColumnName, typeof(string), string.Empty, MappingType.Element) { AllowDBNull = false, MaxLength = -1},
                    new DataColumn(_GeneralSettingsValues.AncillaryFilesDirectoryColumnName, typeof(string), string.Empty, MappingType.Element) { AllowDBNull = false, MaxLength = 260},
                    new DataColumn(_GeneralSettingsValues.JobCostXmlColumnName, typeof(string), string.Empty, MappingType.Element) { AllowDBNull = false, MaxLength = -1},
                    new DataColumn(_GeneralSettingsValues.LastSpreadsheetSequenceIdColumnName, typeof(int), string.Empty, MappingType.Element) { AllowDBNull = true, MaxLength = -1},
                    new DataColumn(_GeneralSettingsValues.TotalsTemplateNameOverrideColumnName, typeof(string), string.Empty, MappingType.Element) { AllowDBNull = false, MaxLength = 100},
                    new DataColumn(_GeneralSettingsValues.TotalsTemplateOverriddenColumnName, typeof(bool), string.Empty, MappingType.Element) { AllowDBNull = false, MaxLength = -1}};
        }

        internal void EstimateDBAddTableValuedParameterRow(int rowId, DataRowCollection rows)
        {
            rows.Add(new object[] {
                        rowId,
                        this.Id,
                        ParameterHelper.GetNullableRowParameter(this.CompanyId),
                        this.PhaseSuffix,
                        ParameterHelper.GetNullableRowParameter(this.DefaultTotalsTemplateId),
                        this.IsMultiCurrencyEnabled,
                        this.MultiCurrencyPassword,
                        ParameterHelper.GetNullableRowParameter(this.BaseCurrency),
                        this.OstXml,
                        this.AncillaryFilesDirectory,
                        this.JobCostXml,
                        ParameterHelper.GetNullableRowParameter(this.LastSpreadsheetSequenceId),
                        this.TotalsTemplateNameOverride,
                        this.TotalsTemplateOverridden});
        }

        internal void MultiEstimateAddTableValuedParameterRow(int rowId, int estimateId, DataRowCollection rows)
        {
            rows.Add(new object[] {
                        rowId,
                        estimateId,
                        this.Id,
                        ParameterHelper.GetNullableRowParameter(this.CompanyId),
                        this.PhaseSuffix,
                        ParameterHelper.GetNullableRowParameter(this.DefaultTotalsTemplateId),
                        this.IsMultiCurrencyEnabled,
                        this.MultiCurrencyPassword,
                        ParameterHelper.GetNullableRowParameter(this.BaseCurrency),
                        this.OstXml,
                        this.AncillaryFilesDirectory,
                        this.JobCostXml,
                        ParameterHelper.GetNullableRowParameter(this.LastSpreadsheetSequenceId),
                        this.TotalsTemplateNameOverride,
                        this.TotalsTemplateOverridden});
        }

        internal void StandardDBAddTableValuedParameterRow(int rowId, DataRowCollection rows)
        {
            rows.Add(new object[] {
                        rowId,
                        this.Id,
                        ParameterHelper.GetNullableRowParameter(this.CompanyId),
                        this.PhaseSuffix,
                        ParameterHelper.GetNullableRowParameter(this.DefaultTotalsTemplateId),
                        this.IsMultiCurrencyEnabled,
                        this.MultiCurrencyPassword,
                        ParameterHelper.GetNullableRowParameter(this.BaseCurrency),
                        this.OstXml,
                        this.AncillaryFilesDirectory,
                        this.JobCostXml,
                        ParameterHelper.GetNullableRowParameter(this.LastSpreadsheetSequenceId),
                        this.TotalsTemplateNameOverride,
                        this.TotalsTemplateOverridden});
        }

        internal bool ValuesEqual(_GeneralSettingsValues other)
        {
            return ((object.ReferenceEquals(this, other)
                        || ((other != null)
                            && (this.Id == other.Id)
                            && (this.CompanyId == other.CompanyId)
                            && (this.PhaseSuffix == other.PhaseSuffix)
                            && (this.DefaultTotalsTemplateId == other.DefaultTotalsTemplateId)
                            && (this.IsMultiCurrencyEnabled == other.IsMultiCurrencyEnabled)
                            && (this.MultiCurrencyPassword == other.MultiCurrencyPassword)
                            && (this.BaseCurrency == other.BaseCurrency)
                            && (this.OstXml == other.OstXml)
                            && (this.AncillaryFilesDirectory == other.AncillaryFilesDirectory)
                            && (this.JobCostXml == other.JobCostXml)
                            && (this.LastSpreadsheetSequenceId == other.LastSpreadsheetSequenceId)
                            && (this.TotalsTemplateNameOverride == other.TotalsTemplateNameOverride)
                            && (this.TotalsTemplateOverridden == other.TotalsTemplateOverridden))));
        }
    }
}
