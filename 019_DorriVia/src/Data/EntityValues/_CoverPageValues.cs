namespace DorriVia.Data.EntityValues
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Data.Common;

	/// <summary>
	/// Holds the values for the '_CoverPage' storage table.
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCode("Entity Values Generator", "1.0.0.0")]
	internal sealed class _CoverPageValues
	{
		#region Table Name
		/// <summary>
		/// Specified the storage table for which this instance holds values.
		/// </summary>
		internal const string TableName = "_CoverPage";

		#endregion

		#region Bulk Operation Stored Procedure Names
		/// <summary>		
		/// The name of the bulk update stored procedure.
		/// </summary>
		internal const string BulkUpdateStoredProcedureName = "[dbo].[est__CoverPage_BulkUpdate]";

		/// <summary>
		/// The name of the bulk insert stored procedure.
		/// </summary>
		internal const string BulkInsertStoredProcedureName = "[dbo].[est__CoverPage_BulkInsert]";
		#endregion

		#region Bulk Operation Stored Procedure Parameter Names
		internal const string BulkUpsertTableParameterName = "InputTable";
		#endregion

		#region Field Lengths
		/// <summary>
		/// Ensures the data value is no longer than 70 characters.
		/// </summary>
		internal const int MaximumHeading1Length = 70;
		/// <summary>
		/// Ensures the data value is no longer than 70 characters.
		/// </summary>
		internal const int MaximumHeading2Length = 70;
		/// <summary>
		/// Ensures the data value is no longer than 70 characters.
		/// </summary>
		internal const int MaximumHeading3Length = 70;
		/// <summary>
		/// Ensures the data value is no longer than 25 characters.
		/// </summary>
		internal const int MaximumDocumentTitleLength = 25;
		/// <summary>
		/// Ensures the data value is no longer than 30 characters.
		/// </summary>
		internal const int MaximumEstimatorLength = 30;
		/// <summary>
		/// Ensures the data value is no longer than 20 characters.
		/// </summary>
		internal const int MaximumJobCostJobNumberLength = 20;
		/// <summary>
		/// Ensures the data value is no longer than 25 characters.
		/// </summary>
		internal const int MaximumWinningBidderLength = 25;
		/// <summary>
		/// Ensures the data value is no longer than 25 characters.
		/// </summary>
		internal const int MaximumOtherBidName1Length = 25;
		/// <summary>
		/// Ensures the data value is no longer than 25 characters.
		/// </summary>
		internal const int MaximumOtherBidName2Length = 25;
		/// <summary>
		/// Ensures the data value is no longer than 25 characters.
		/// </summary>
		internal const int MaximumOtherBidName3Length = 25;
		/// <summary>
		/// Ensures the data value is no longer than 25 characters.
		/// </summary>
		internal const int MaximumOtherBidName4Length = 25;
		/// <summary>
		/// Ensures the data value is no longer than 20 characters.
		/// </summary>
		internal const int MaximumProjectClassLength = 20;
		/// <summary>
		/// Ensures the data value is no longer than 260 characters.
		/// </summary>
		internal const int MaximumUserJobClass01Length = 260;
		/// <summary>
		/// Ensures the data value is no longer than 260 characters.
		/// </summary>
		internal const int MaximumUserJobClass02Length = 260;
		/// <summary>
		/// Ensures the data value is no longer than 260 characters.
		/// </summary>
		internal const int MaximumUserJobClass03Length = 260;
		/// <summary>
		/// Ensures the data value is no longer than 260 characters.
		/// </summary>
		internal const int MaximumUserJobClass04Length = 260;
		/// <summary>
		/// Ensures the data value is no longer than 260 characters.
		/// </summary>
		internal const int MaximumUserJobClass05Length = 260;
		/// <summary>
		/// Ensures the data value is no longer than 260 characters.
		/// </summary>
		internal const int MaximumUserJobClass06Length = 260;
		/// <summary>
		/// Ensures the data value is no longer than 260 characters.
		/// </summary>
		internal const int MaximumUserJobClass07Length = 260;
		/// <summary>
		/// Ensures the data value is no longer than 260 characters.
		/// </summary>
		internal const int MaximumUserJobClass08Length = 260;
		/// <summary>
		/// Ensures the data value is no longer than 260 characters.
		/// </summary>
		internal const int MaximumUserJobClass09Length = 260;
		/// <summary>
		/// Ensures the data value is no longer than 260 characters.
		/// </summary>
		internal const int MaximumUserJobClass10Length = 260;
		/// <summary>
		/// Ensures the data value is no longer than 260 characters.
		/// </summary>
		internal const int MaximumUserJobClass11Length = 260;
		/// <summary>
		/// Ensures the data value is no longer than 260 characters.
		/// </summary>
		internal const int MaximumUserJobClass12Length = 260;
		/// <summary>
		/// Ensures the data value is no longer than 260 characters.
		/// </summary>
		internal const int MaximumUserJobClass13Length = 260;
		/// <summary>
		/// Ensures the data value is no longer than 260 characters.
		/// </summary>
		internal const int MaximumUserJobClass14Length = 260;
		/// <summary>
		/// Ensures the data value is no longer than 260 characters.
		/// </summary>
		internal const int MaximumUserJobClass15Length = 260;
		/// <summary>
		/// Ensures the data value is no longer than 260 characters.
		/// </summary>
		internal const int MaximumUserJobClass16Length = 260;
		#endregion

		#region Column Names
		/// <summary>
		/// Specifies the identifier of the Id column of the storage table.
		/// </summary>
		internal const string IdColumnName = "Id";
		/// <summary>
		/// Specifies the identifier of the Heading1 column of the storage table.
		/// </summary>
		internal const string Heading1ColumnName = "Heading1";
		/// <summary>
		/// Specifies the identifier of the Heading2 column of the storage table.
		/// </summary>
		internal const string Heading2ColumnName = "Heading2";
		/// <summary>
		/// Specifies the identifier of the Heading3 column of the storage table.
		/// </summary>
		internal const string Heading3ColumnName = "Heading3";
		/// <summary>
		/// Specifies the identifier of the DocumentTitle column of the storage table.
		/// </summary>
		internal const string DocumentTitleColumnName = "DocumentTitle";
		/// <summary>
		/// Specifies the identifier of the ContractAmount column of the storage table.
		/// </summary>
		internal const string ContractAmountColumnName = "ContractAmount";
		/// <summary>
		/// Specifies the identifier of the Estimator column of the storage table.
		/// </summary>
		internal const string EstimatorColumnName = "Estimator";
		/// <summary>
		/// Specifies the identifier of the JobSize column of the storage table.
		/// </summary>
		internal const string JobSizeColumnName = "JobSize";
		/// <summary>
		/// Specifies the identifier of the JobUnitName column of the storage table.
		/// </summary>
		internal const string JobUnitNameColumnName = "JobUnitName";
		/// <summary>
		/// Specifies the identifier of the ExpectedDuration column of the storage table.
		/// </summary>
		internal const string ExpectedDurationColumnName = "ExpectedDuration";
		/// <summary>
		/// Specifies the identifier of the DurationUnitName column of the storage table.
		/// </summary>
		internal const string DurationUnitNameColumnName = "DurationUnitName";
		/// <summary>
		/// Specifies the identifier of the BidDate column of the storage table.
		/// </summary>
		internal const string BidDateColumnName = "BidDate";
		/// <summary>
		/// Specifies the identifier of the MinorityAmount column of the storage table.
		/// </summary>
		internal const string MinorityAmountColumnName = "MinorityAmount";
		/// <summary>
		/// Specifies the identifier of the MinorityPercentOrDollar column of the storage table.
		/// </summary>
		internal const string MinorityPercentOrDollarColumnName = "MinorityPercentOrDollar";
		/// <summary>
		/// Specifies the identifier of the WomenAmount column of the storage table.
		/// </summary>
		internal const string WomenAmountColumnName = "WomenAmount";
		/// <summary>
		/// Specifies the identifier of the WomenPercentOrDollar column of the storage table.
		/// </summary>
		internal const string WomenPercentOrDollarColumnName = "WomenPercentOrDollar";
		/// <summary>
		/// Specifies the identifier of the JobCostJobNumber column of the storage table.
		/// </summary>
		internal const string JobCostJobNumberColumnName = "JobCostJobNumber";
		/// <summary>
		/// Specifies the identifier of the WinningBidder column of the storage table.
		/// </summary>
		internal const string WinningBidderColumnName = "WinningBidder";
		/// <summary>
		/// Specifies the identifier of the WinningAmount column of the storage table.
		/// </summary>
		internal const string WinningAmountColumnName = "WinningAmount";
		/// <summary>
		/// Specifies the identifier of the BidWinnerNote column of the storage table.
		/// </summary>
		internal const string BidWinnerNoteColumnName = "BidWinnerNote";
		/// <summary>
		/// Specifies the identifier of the OtherBidName1 column of the storage table.
		/// </summary>
		internal const string OtherBidName1ColumnName = "OtherBidName1";
		/// <summary>
		/// Specifies the identifier of the OtherBidAmount1 column of the storage table.
		/// </summary>
		internal const string OtherBidAmount1ColumnName = "OtherBidAmount1";
		/// <summary>
		/// Specifies the identifier of the OtherBidName2 column of the storage table.
		/// </summary>
		internal const string OtherBidName2ColumnName = "OtherBidName2";
		/// <summary>
		/// Specifies the identifier of the OtherBidAmount2 column of the storage table.
		/// </summary>
		internal const string OtherBidAmount2ColumnName = "OtherBidAmount2";
		/// <summary>
		/// Specifies the identifier of the OtherBidName3 column of the storage table.
		/// </summary>
		internal const string OtherBidName3ColumnName = "OtherBidName3";
		/// <summary>
		/// Specifies the identifier of the OtherBidAmount3 column of the storage table.
		/// </summary>
		internal const string OtherBidAmount3ColumnName = "OtherBidAmount3";
		/// <summary>
		/// Specifies the identifier of the OtherBidName4 column of the storage table.
		/// </summary>
		internal const string OtherBidName4ColumnName = "OtherBidName4";
		/// <summary>
		/// Specifies the identifier of the OtherBidAmount4 column of the storage table.
		/// </summary>
		internal const string OtherBidAmount4ColumnName = "OtherBidAmount4";
		/// <summary>
		/// Specifies the identifier of the ProjectClass column of the storage table.
		/// </summary>
		internal const string ProjectClassColumnName = "ProjectClass";
		/// <summary>
		/// Specifies the identifier of the UserJobClass01 column of the storage table.
		/// </summary>
		internal const string UserJobClass01ColumnName = "UserJobClass01";
		/// <summary>
		/// Specifies the identifier of the UserJobClass02 column of the storage table.
		/// </summary>
		internal const string UserJobClass02ColumnName = "UserJobClass02";
		/// <summary>
		/// Specifies the identifier of the UserJobClass03 column of the storage table.
		/// </summary>
		internal const string UserJobClass03ColumnName = "UserJobClass03";
		/// <summary>
		/// Specifies the identifier of the UserJobClass04 column of the storage table.
		/// </summary>
		internal const string UserJobClass04ColumnName = "UserJobClass04";
		/// <summary>
		/// Specifies the identifier of the UserJobClass05 column of the storage table.
		/// </summary>
		internal const string UserJobClass05ColumnName = "UserJobClass05";
		/// <summary>
		/// Specifies the identifier of the UserJobClass06 column of the storage table.
		/// </summary>
		internal const string UserJobClass06ColumnName = "UserJobClass06";
		/// <summary>
		/// Specifies the identifier of the UserJobClass07 column of the storage table.
		/// </summary>
		internal const string UserJobClass07ColumnName = "UserJobClass07";
		/// <summary>
		/// Specifies the identifier of the UserJobClass08 column of the storage table.
		/// </summary>
		internal const string UserJobClass08ColumnName = "UserJobClass08";
		/// <summary>
		/// Specifies the identifier of the UserJobClass09 column of the storage table.
		/// </summary>
		internal const string UserJobClass09ColumnName = "UserJobClass09";
		/// <summary>
		/// Specifies the identifier of the UserJobClass10 column of the storage table.
		/// </summary>
		internal const string UserJobClass10ColumnName = "UserJobClass10";
		/// <summary>
		/// Specifies the identifier of the UserJobClass11 column of the storage table.
		/// </summary>
		internal const string UserJobClass11ColumnName = "UserJobClass11";
		/// <summary>
		/// Specifies the identifier of the UserJobClass12 column of the storage table.
		/// </summary>
		internal const string UserJobClass12ColumnName = "UserJobClass12";
		/// <summary>
		/// Specifies the identifier of the UserJobClass13 column of the storage table.
		/// </summary>
		internal const string UserJobClass13ColumnName = "UserJobClass13";
		/// <summary>
		/// Specifies the identifier of the UserJobClass14 column of the storage table.
		/// </summary>
		internal const string UserJobClass14ColumnName = "UserJobClass14";
		/// <summary>
		/// Specifies the identifier of the UserJobClass15 column of the storage table.
		/// </summary>
		internal const string UserJobClass15ColumnName = "UserJobClass15";
		/// <summary>
		/// Specifies the identifier of the UserJobClass16 column of the storage table.
		/// </summary>
		internal const string UserJobClass16ColumnName = "UserJobClass16";
		/// <summary>
		/// Specifies the identifier of the Note column of the storage table.
		/// </summary>
		internal const string NoteColumnName = "Note";
		/// <summary>
		/// Specifies the identifier of the EstimateId column of the storage table.
		/// </summary>
		internal const string EstimateIdColumnName = "EstimateId";
		/// <summary>
		/// Specifies the identifier of the ShowExcludedAlternates column of the storage table.
		/// </summary>
		internal const string ShowExcludedAlternatesColumnName = "ShowExcludedAlternates";
		/// <summary>
		/// Specifies the identifier of the AutoCalculateOverlineQuantities column of the storage table.
		/// </summary>
		internal const string AutoCalculateOverlineQuantitiesColumnName = "AutoCalculateOverlineQuantities";
		/// <summary>
		/// Specifies the identifier of the UnitConversionEnabled column of the storage table.
		/// </summary>
		internal const string UnitConversionEnabledColumnName = "UnitConversionEnabled";
		/// <summary>
		/// Specifies the identifier of the LastUnitConversionSystemName column of the storage table.
		/// </summary>
		internal const string LastUnitConversionSystemNameColumnName = "LastUnitConversionSystemName";
		#endregion

		#region Properties
		/// <summary>
		/// Specifies the type of the Id column of the storage table.
		/// </summary>
		internal int Id;

		/// <summary>
		/// Specifies the type of the Heading1 column of the storage table.
		/// </summary>
		internal string Heading1 = string.Empty;

		/// <summary>
		/// Specifies the type of the Heading2 column of the storage table.
		/// </summary>
		internal string Heading2 = string.Empty;

		/// <summary>
		/// Specifies the type of the Heading3 column of the storage table.
		/// </summary>
		internal string Heading3 = string.Empty;

		/// <summary>
		/// Specifies the type of the DocumentTitle column of the storage table.
		/// </summary>
		internal string DocumentTitle = string.Empty;

		/// <summary>
		/// Specifies the type of the ContractAmount column of the storage table.
		/// </summary>
		internal double ContractAmount;

		/// <summary>
		/// Specifies the type of the Estimator column of the storage table.
		/// </summary>
		internal string Estimator = string.Empty;

		/// <summary>
		/// Specifies the type of the JobSize column of the storage table.
		/// </summary>
		internal double JobSize;

		/// <summary>
		/// Specifies the type of the JobUnitName column of the storage table.
		/// </summary>
		internal string JobUnitName = string.Empty;

		/// <summary>
		/// Specifies the type of the ExpectedDuration column of the storage table.
		/// </summary>
		internal int ExpectedDuration;

		/// <summary>
		/// Specifies the type of the DurationUnitName column of the storage table.
		/// </summary>
		internal string DurationUnitName = string.Empty;

		/// <summary>
		/// Specifies the type of the BidDate column of the storage table.
		/// </summary>
		internal DateTime BidDate;

		/// <summary>
		/// Specifies the type of the MinorityAmount column of the storage table.
		/// </summary>
		internal double MinorityAmount;

		/// <summary>
		/// Specifies the type of the MinorityPercentOrDollar column of the storage table.
		/// </summary>
		internal string MinorityPercentOrDollar = "$";

		/// <summary>
		/// Specifies the type of the WomenAmount column of the storage table.
		/// </summary>
		internal double WomenAmount;

		/// <summary>
		/// Specifies the type of the WomenPercentOrDollar column of the storage table.
		/// </summary>
		internal string WomenPercentOrDollar = "$";

		/// <summary>
		/// Specifies the type of the JobCostJobNumber column of the storage table.
		/// </summary>
		internal string JobCostJobNumber = string.Empty;

		/// <summary>
		/// Specifies the type of the WinningBidder column of the storage table.
		/// </summary>
		internal string WinningBidder = string.Empty;

		/// <summary>
		/// Specifies the type of the WinningAmount column of the storage table.
		/// </summary>
		internal double WinningAmount;

		/// <summary>
		/// Specifies the type of the BidWinnerNote column of the storage table.
		/// </summary>
		internal string BidWinnerNote = string.Empty;

		/// <summary>
		/// Specifies the type of the OtherBidName1 column of the storage table.
		/// </summary>
		internal string OtherBidName1 = string.Empty;

		/// <summary>
		/// Specifies the type of the OtherBidAmount1 column of the storage table.
		/// </summary>
		internal double OtherBidAmount1;

		/// <summary>
		/// Specifies the type of the OtherBidName2 column of the storage table.
		/// </summary>
		internal string OtherBidName2 = string.Empty;

		/// <summary>
		/// Specifies the type of the OtherBidAmount2 column of the storage table.
		/// </summary>
		internal double OtherBidAmount2;

		/// <summary>
		/// Specifies the type of the OtherBidName3 column of the storage table.
		/// </summary>
		internal string OtherBidName3 = string.Empty;

		/// <summary>
		/// Specifies the type of the OtherBidAmount3 column of the storage table.
		/// </summary>
		internal double OtherBidAmount3;

		/// <summary>
		/// Specifies the type of the OtherBidName4 column of the storage table.
		/// </summary>
		internal string OtherBidName4 = string.Empty;

		/// <summary>
		/// Specifies the type of the OtherBidAmount4 column of the storage table.
		/// </summary>
		internal double OtherBidAmount4;

		/// <summary>
		/// Specifies the type of the ProjectClass column of the storage table.
		/// </summary>
		internal string ProjectClass = string.Empty;

		/// <summary>
		/// Specifies the type of the UserJobClass01 column of the storage table.
		/// </summary>
		internal string UserJobClass01 = string.Empty;

		/// <summary>
		/// Specifies the type of the UserJobClass02 column of the storage table.
		/// </summary>
		internal string UserJobClass02 = string.Empty;

		/// <summary>
		/// Specifies the type of the UserJobClass03 column of the storage table.
		/// </summary>
		internal string UserJobClass03 = string.Empty;

		/// <summary>
		/// Specifies the type of the UserJobClass04 column of the storage table.
		/// </summary>
		internal string UserJobClass04 = string.Empty;

		/// <summary>
		/// Specifies the type of the UserJobClass05 column of the storage table.
		/// </summary>
		internal string UserJobClass05 = string.Empty;

		/// <summary>
		/// Specifies the type of the UserJobClass06 column of the storage table.
		/// </summary>
		internal string UserJobClass06 = string.Empty;

		/// <summary>
		/// Specifies the type of the UserJobClass07 column of the storage table.
		/// </summary>
		internal string UserJobClass07 = string.Empty;

		/// <summary>
		/// Specifies the type of the UserJobClass08 column of the storage table.
		/// </summary>
		internal string UserJobClass08 = string.Empty;

		/// <summary>
		/// Specifies the type of the UserJobClass09 column of the storage table.
		/// </summary>
		internal string UserJobClass09 = string.Empty;

		/// <summary>
		/// Specifies the type of the UserJobClass10 column of the storage table.
		/// </summary>
		internal string UserJobClass10 = string.Empty;

		/// <summary>
		/// Specifies the type of the UserJobClass11 column of the storage table.
		/// </summary>
		internal string UserJobClass11 = string.Empty;

		/// <summary>
		/// Specifies the type of the UserJobClass12 column of the storage table.
		/// </summary>
		internal string UserJobClass12 = string.Empty;

		/// <summary>
		/// Specifies the type of the UserJobClass13 column of the storage table.
		/// </summary>
		internal string UserJobClass13 = string.Empty;

		/// <summary>
		/// Specifies the type of the UserJobClass14 column of the storage table.
		/// </summary>
		internal string UserJobClass14 = string.Empty;

		/// <summary>
		/// Specifies the type of the UserJobClass15 column of the storage table.
		/// </summary>
		internal string UserJobClass15 = string.Empty;

		/// <summary>
		/// Specifies the type of the UserJobClass16 column of the storage table.
		/// </summary>
		internal string UserJobClass16 = string.Empty;

		/// <summary>
		/// Specifies the type of the Note column of the storage table.
		/// </summary>
		internal string Note = string.Empty;

		/// <summary>
		/// Specifies the type of the ShowExcludedAlternates column of the storage table.
		/// </summary>
		internal bool ShowExcludedAlternates;

		/// <summary>
		/// Specifies the type of the AutoCalculateOverlineQuantities column of the storage table.
		/// </summary>
		internal bool AutoCalculateOverlineQuantities;

		/// <summary>
		/// Specifies the type of the UnitConversionEnabled column of the storage table.
		/// </summary>
		internal bool UnitConversionEnabled;

		/// <summary>
		/// Specifies the type of the LastUnitConversionSystemName column of the storage table.
		/// </summary>
		internal string LastUnitConversionSystemName = string.Empty;
		#endregion

		#region Read Methods
		/// <summary>
		/// A wrapper for reading the values from an instance <c>IDataRecord</c>.
		/// </summary>
		/// <param name="reader">A reader attached to a record to read.</param>		
		internal static _CoverPageValues EstimateDBRead(
			IDataRecord reader)
		{
			_CoverPageValues values = new _CoverPageValues();
			values.Id = reader.GetInt32(0);
			values.Heading1 = reader.GetString(1).TrimEnd();
			values.Heading2 = reader.GetString(2).TrimEnd();
			values.Heading3 = reader.GetString(3).TrimEnd();
			values.DocumentTitle = reader.GetString(4).TrimEnd();
			values.ContractAmount = reader.GetDouble(5);
			values.Estimator = reader.GetString(6).TrimEnd();
			values.JobSize = reader.GetDouble(7);
			if(!reader.IsDBNull(8)){
				values.JobUnitName = reader.GetString(8).TrimEnd();
			}
			values.ExpectedDuration = reader.GetInt32(9);
			if(!reader.IsDBNull(10)){
				values.DurationUnitName = reader.GetString(10).TrimEnd();
			}
			if(!reader.IsDBNull(11)){
				values.BidDate = reader.GetDateTime(11);
			}
			values.MinorityAmount = reader.GetDouble(12);
			values.MinorityPercentOrDollar = reader.GetString(13).TrimEnd();
			values.WomenAmount = reader.GetDouble(14);
			values.WomenPercentOrDollar = reader.GetString(15).TrimEnd();
			values.JobCostJobNumber = reader.GetString(16).TrimEnd();
			values.WinningBidder = reader.GetString(17).TrimEnd();
			values.WinningAmount = reader.GetDouble(18);
			values.BidWinnerNote = reader.GetString(19).TrimEnd();
			values.OtherBidName1 = reader.GetString(20).TrimEnd();
			values.OtherBidAmount1 = reader.GetDouble(21);
			values.OtherBidName2 = reader.GetString(22).TrimEnd();
			values.OtherBidAmount2 = reader.GetDouble(23);
			values.OtherBidName3 = reader.GetString(24).TrimEnd();
			values.OtherBidAmount3 = reader.GetDouble(25);
			values.OtherBidName4 = reader.GetString(26).TrimEnd();
			values.OtherBidAmount4 = reader.GetDouble(27);
			values.ProjectClass = reader.GetString(28).TrimEnd();
			values.UserJobClass01 = reader.GetString(29).TrimEnd();
			values.UserJobClass02 = reader.GetString(30).TrimEnd();
			values.UserJobClass03 = reader.GetString(31).TrimEnd();
			values.UserJobClass04 = reader.GetString(32).TrimEnd();
			values.UserJobClass05 = reader.GetString(33).TrimEnd();
			values.UserJobClass06 = reader.GetString(34).TrimEnd();
			values.UserJobClass07 = reader.GetString(35).TrimEnd();
			values.UserJobClass08 = reader.GetString(36).TrimEnd();
			values.UserJobClass09 = reader.GetString(37).TrimEnd();
			values.UserJobClass10 = reader.GetString(38).TrimEnd();
			values.UserJobClass11 = reader.GetString(39).TrimEnd();
			values.UserJobClass12 = reader.GetString(40).TrimEnd();
			values.UserJobClass13 = reader.GetString(41).TrimEnd();
			values.UserJobClass14 = reader.GetString(42).TrimEnd();
			values.UserJobClass15 = reader.GetString(43).TrimEnd();
			values.UserJobClass16 = reader.GetString(44).TrimEnd();
			values.Note = reader.GetString(45).TrimEnd();
			values.ShowExcludedAlternates = reader.GetBoolean(46);
			values.AutoCalculateOverlineQuantities = reader.GetBoolean(47);
			values.UnitConversionEnabled = reader.GetBoolean(48);
			values.LastUnitConversionSystemName = reader.GetString(49).TrimEnd();
			return values;
		}
		#endregion

		#region Scalar Operations
		/// <summary>
		/// A helper method to create Schema and SchemaParameter instances for inserting/updating
		/// a new instance record.
		/// </summary>
		/// <param name="isInsert">Denotes whether the parameters to create are for an insert operation.
		/// When false, the parameters are for an update operation.</param>						
		internal List<DbParameter> EstimateDBCreateInsertUpdateParameters(
			bool isInsert)
		{
			List<DbParameter> parameters = new List<DbParameter>(52);
			if(!isInsert){
				parameters.Add(ParameterHelper.CreateParameter(
					"Id",
					(object)Id));
			}
			parameters.Add(ParameterHelper.CreateParameter(
				"Heading1",
				(object)Heading1,
				70));
			parameters.Add(ParameterHelper.CreateParameter(
				"Heading2",
				(object)Heading2,
				70));
			parameters.Add(ParameterHelper.CreateParameter(
				"Heading3",
				(object)Heading3,
				70));
			parameters.Add(ParameterHelper.CreateParameter(
				"DocumentTitle",
				(object)DocumentTitle,
				25));
			parameters.Add(ParameterHelper.CreateParameter(
				"ContractAmount",
				(object)ContractAmount));
			parameters.Add(ParameterHelper.CreateParameter(
				"Estimator",
				(object)Estimator,
				MaximumEstimatorLength));
			parameters.Add(ParameterHelper.CreateParameter(
				"JobSize",
				(object)JobSize));
			parameters.Add(ParameterHelper.CreateNullableParameter(
				"JobUnitName",
				JobUnitName,
				8));
			parameters.Add(ParameterHelper.CreateParameter(
				"ExpectedDuration",
				(object)ExpectedDuration));
			parameters.Add(ParameterHelper.CreateNullableParameter(
				"DurationUnitName",
				DurationUnitName,
				8));
			parameters.Add(ParameterHelper.CreateNullableParameter(
				"BidDate",
				BidDate));
			parameters.Add(ParameterHelper.CreateParameter(
				"MinorityAmount",
				(object)MinorityAmount));
			parameters.Add(ParameterHelper.CreateParameter(
				"MinorityPercentOrDollar",
				(object)MinorityPercentOrDollar,
				1));
			parameters.Add(ParameterHelper.CreateParameter(
				"WomenAmount",
				(object)WomenAmount));
			parameters.Add(ParameterHelper.CreateParameter(
				"WomenPercentOrDollar",
				(object)WomenPercentOrDollar,
				1));
			parameters.Add(ParameterHelper.CreateParameter(
				"JobCostJobNumber",
				(object)JobCostJobNumber,
				20));
			parameters.Add(ParameterHelper.CreateParameter(
				"WinningBidder",
				(object)WinningBidder,
				25));
			parameters.Add(ParameterHelper.CreateParameter(
				"WinningAmount",
				(object)WinningAmount));
			parameters.Add(ParameterHelper.CreateParameter(
				"BidWinnerNote",
				(object)BidWinnerNote,
				-1));
			parameters.Add(ParameterHelper.CreateParameter(
				"OtherBidName1",
				(object)OtherBidName1,
				25));
			parameters.Add(ParameterHelper.CreateParameter(
				"OtherBidAmount1",
				(object)OtherBidAmount1));
			parameters.Add(ParameterHelper.CreateParameter(
				"OtherBidName2",
				(object)OtherBidName2,
				25));
			parameters.Add(ParameterHelper.CreateParameter(
				"OtherBidAmount2",
				(object)OtherBidAmount2));
			parameters.Add(ParameterHelper.CreateParameter(
				"OtherBidName3",
				(object)OtherBidName3,
				25));
			parameters.Add(ParameterHelper.CreateParameter(
				"OtherBidAmount3",
				(object)OtherBidAmount3));
			parameters.Add(ParameterHelper.CreateParameter(
				"OtherBidName4",
				(object)OtherBidName4,
				25));
			parameters.Add(ParameterHelper.CreateParameter(
				"OtherBidAmount4",
				(object)OtherBidAmount4));
			parameters.Add(ParameterHelper.CreateParameter(
				"ProjectClass",
				(object)ProjectClass,
				20));
			parameters.Add(ParameterHelper.CreateParameter(
				"UserJobClass01",
				(object)UserJobClass01,
				260));
			parameters.Add(ParameterHelper.CreateParameter(
				"UserJobClass02",
				(object)UserJobClass02,
				260));
			parameters.Add(ParameterHelper.CreateParameter(
				"UserJobClass03",
				(object)UserJobClass03,
				260));
			parameters.Add(ParameterHelper.CreateParameter(
				"UserJobClass04",
				(object)UserJobClass04,
				260));
			parameters.Add(ParameterHelper.CreateParameter(
				"UserJobClass05",
				(object)UserJobClass05,
				260));
			parameters.Add(ParameterHelper.CreateParameter(
				"UserJobClass06",
				(object)UserJobClass06,
				260));
			parameters.Add(ParameterHelper.CreateParameter(
				"UserJobClass07",
				(object)UserJobClass07,
				260));
			parameters.Add(ParameterHelper.CreateParameter(
				"UserJobClass08",
				(object)UserJobClass08,
				260));
			parameters.Add(ParameterHelper.CreateParameter(
				"UserJobClass09",
				(object)UserJobClass09,
				260));
			parameters.Add(ParameterHelper.CreateParameter(
				"UserJobClass10",
				(object)UserJobClass10,
				260));
			parameters.Add(ParameterHelper.CreateParameter(
				"UserJobClass11",
				(object)UserJobClass11,
				260));
			parameters.Add(ParameterHelper.CreateParameter(
				"UserJobClass12",
				(object)UserJobClass12,
				260));
			parameters.Add(ParameterHelper.CreateParameter(
				"UserJobClass13",
				(object)UserJobClass13,
				260));
			parameters.Add(ParameterHelper.CreateParameter(
				"UserJobClass14",
				(object)UserJobClass14,
				260));
			parameters.Add(ParameterHelper.CreateParameter(
				"UserJobClass15",
				(object)UserJobClass15,
				260));
			parameters.Add(ParameterHelper.CreateParameter(
				"UserJobClass16",
				(object)UserJobClass16,
				260));
			parameters.Add(ParameterHelper.CreateParameter(
				"Note",
				(object)Note,
				-1));
			parameters.Add(ParameterHelper.CreateParameter(
				"ShowExcludedAlternates",
				(object)ShowExcludedAlternates));
			parameters.Add(ParameterHelper.CreateParameter(
				"AutoCalculateOverlineQuantities",
				(object)AutoCalculateOverlineQuantities));
			parameters.Add(ParameterHelper.CreateParameter(
				"UnitConversionEnabled",
				(object)UnitConversionEnabled));
			parameters.Add(ParameterHelper.CreateParameter(
				"LastUnitConversionSystemName",
				(object)LastUnitConversionSystemName,
				50));
			return parameters;
		}

		/// <summary>
		/// Creates a new shallow copy of the values.
		/// </summary>
		internal _CoverPageValues ShallowCopy()
		{
			return (_CoverPageValues)this.MemberwiseClone();
		}
		#endregion

		#region Table Valued Parameter Operations
		//# ESTIMATE #
		/// <summary>
		/// A helper method to create DataTable instance columns.
		/// </summary>								
		internal static DataColumn[] EstimateDBCreateTableValuedParameterColumns()
		{
			return new DataColumn[]
			{ 
				new DataColumn("RowId", typeof(int))
				{
					AllowDBNull = false, 
					MaxLength = -1
				},
				new DataColumn("Id", typeof(int))
				{
					AllowDBNull = false, 
					MaxLength = -1
				},
				new DataColumn("Heading1", typeof(string))
				{
					AllowDBNull = false, 
					MaxLength = 70
				},
				new DataColumn("Heading2", typeof(string))
				{
					AllowDBNull = false, 
					MaxLength = 70
				},
				new DataColumn("Heading3", typeof(string))
				{
					AllowDBNull = false, 
					MaxLength = 70
				},
				new DataColumn("DocumentTitle", typeof(string))
				{
					AllowDBNull = false, 
					MaxLength = 25
				},
				new DataColumn("ContractAmount", typeof(double))
				{
					AllowDBNull = false, 
					MaxLength = -1
				},
				new DataColumn("Estimator", typeof(string))
				{
					AllowDBNull = false, 
					MaxLength = 30
				},
				new DataColumn("JobSize", typeof(double))
				{
					AllowDBNull = false, 
					MaxLength = -1
				},
				new DataColumn("JobUnitName", typeof(string))
				{
					AllowDBNull = true, 
					MaxLength = 8
				},
				new DataColumn("ExpectedDuration", typeof(int))
				{
					AllowDBNull = false, 
					MaxLength = -1
				},
				new DataColumn("DurationUnitName", typeof(string))
				{
					AllowDBNull = true, 
					MaxLength = 8
				},
				new DataColumn("BidDate", typeof(DateTime))
				{
					AllowDBNull = true, 
					MaxLength = -1
				},
				new DataColumn("MinorityAmount", typeof(double))
				{
					AllowDBNull = false, 
					MaxLength = -1
				},
				new DataColumn("MinorityPercentOrDollar", typeof(string))
				{
					AllowDBNull = false, 
					MaxLength = 1
				},
				new DataColumn("WomenAmount", typeof(double))
				{
					AllowDBNull = false, 
					MaxLength = -1
				},
				new DataColumn("WomenPercentOrDollar", typeof(string))
				{
					AllowDBNull = false, 
					MaxLength = 1
				},
				new DataColumn("JobCostJobNumber", typeof(string))
				{
					AllowDBNull = false, 
					MaxLength = 20
				},
				new DataColumn("WinningBidder", typeof(string))
				{
					AllowDBNull = false, 
					MaxLength = 25
				},
				new DataColumn("WinningAmount", typeof(double))
				{
					AllowDBNull = false, 
					MaxLength = -1
				},
				new DataColumn("BidWinnerNote", typeof(string))
				{
					AllowDBNull = false, 
					MaxLength = -1
				},
				new DataColumn("OtherBidName1", typeof(string))
				{
					AllowDBNull = false, 
					MaxLength = 25
				},
				new DataColumn("OtherBidAmount1", typeof(double))
				{
					AllowDBNull = false, 
					MaxLength = -1
				},
				new DataColumn("OtherBidName2", typeof(string))
				{
					AllowDBNull = false, 
					MaxLength = 25
				},
				new DataColumn("OtherBidAmount2", typeof(double))
				{
					AllowDBNull = false, 
					MaxLength = -1
				},
				new DataColumn("OtherBidName3", typeof(string))
				{
					AllowDBNull = false, 
					MaxLength = 25
				},
				new DataColumn("OtherBidAmount3", typeof(double))
				{
					AllowDBNull = false, 
					MaxLength = -1
				},
				new DataColumn("OtherBidName4", typeof(string))
				{
					AllowDBNull = false, 
					MaxLength = 25
				},
				new DataColumn("OtherBidAmount4", typeof(double))
				{
					AllowDBNull = false, 
					MaxLength = -1
				},
				new DataColumn("ProjectClass", typeof(string))
				{
					AllowDBNull = false, 
					MaxLength = 20
				},
				new DataColumn("UserJobClass01", typeof(string))
				{
					AllowDBNull = false, 
					MaxLength = 260
				},
				new DataColumn("UserJobClass02", typeof(string))
				{
					AllowDBNull = false, 
					MaxLength = 260
				},
				new DataColumn("UserJobClass03", typeof(string))
				{
					AllowDBNull = false, 
					MaxLength = 260
				},
				new DataColumn("UserJobClass04", typeof(string))
				{
					AllowDBNull = false, 
					MaxLength = 260
				},
				new DataColumn("UserJobClass05", typeof(string))
				{
					AllowDBNull = false, 
					MaxLength = 260
				},
				new DataColumn("UserJobClass06", typeof(string))
				{
					AllowDBNull = false, 
					MaxLength = 260
				},
				new DataColumn("UserJobClass07", typeof(string))
				{
					AllowDBNull = false, 
					MaxLength = 260
				},
				new DataColumn("UserJobClass08", typeof(string))
				{
					AllowDBNull = false, 
					MaxLength = 260
				},
				new DataColumn("UserJobClass09", typeof(string))
				{
					AllowDBNull = false, 
					MaxLength = 260
				},
				new DataColumn("UserJobClass10", typeof(string))
				{
					AllowDBNull = false, 
					MaxLength = 260
				},
				new DataColumn("UserJobClass11", typeof(string))
				{
					AllowDBNull = false, 
					MaxLength = 260
				},
				new DataColumn("UserJobClass12", typeof(string))
				{
					AllowDBNull = false, 
					MaxLength = 260
				},
				new DataColumn("UserJobClass13", typeof(string))
				{
					AllowDBNull = false, 
					MaxLength = 260
				},
				new DataColumn("UserJobClass14", typeof(string))
				{
					AllowDBNull = false, 
					MaxLength = 260
				},
				new DataColumn("UserJobClass15", typeof(string))
				{
					AllowDBNull = false, 
					MaxLength = 260
				},
				new DataColumn("UserJobClass16", typeof(string))
				{
					AllowDBNull = false, 
					MaxLength = 260
				},
				new DataColumn("Note", typeof(string))
				{
					AllowDBNull = false, 
					MaxLength = -1
				},
				new DataColumn("ShowExcludedAlternates", typeof(bool))
				{
					AllowDBNull = false, 
					MaxLength = -1
				},
				new DataColumn("AutoCalculateOverlineQuantities", typeof(bool))
				{
					AllowDBNull = false, 
					MaxLength = -1
				},
				new DataColumn("UnitConversionEnabled", typeof(bool))
				{
					AllowDBNull = false, 
					MaxLength = -1
				},
				new DataColumn("LastUnitConversionSystemName", typeof(string))
				{
					AllowDBNull = false, 
					MaxLength = 50
				}
			};
		}
		//# /ESTIMATE #
				
		//# MULTIESTIMATE #
		/// <summary>
		/// A helper method to create DataTable instance columns.
		/// </summary>								
		internal static DataColumn[] MultiEstimateCreateTableValuedParameterColumns()
		{
			return new DataColumn[]
			{ 
				new DataColumn("RowId", typeof(int))
				{
					AllowDBNull = false, 
					MaxLength = -1
				},
				new DataColumn(EstimateIdColumnName, typeof(int))
				{
					AllowDBNull = false, 
					MaxLength = -1
				},
				new DataColumn("Id", typeof(int))
				{
					AllowDBNull = false, 
					MaxLength = -1
				},
				new DataColumn("Heading1", typeof(string))
				{
					AllowDBNull = false, 
					MaxLength = 70
				},
				new DataColumn("Heading2", typeof(string))
				{
					AllowDBNull = false, 
					MaxLength = 70
				},
				new DataColumn("Heading3", typeof(string))
				{
					AllowDBNull = false, 
					MaxLength = 70
				},
				new DataColumn("DocumentTitle", typeof(string))
				{
					AllowDBNull = false, 
					MaxLength = 25
				},
				new DataColumn("ContractAmount", typeof(double))
				{
					AllowDBNull = false, 
					MaxLength = -1
				},
				new DataColumn("Estimator", typeof(string))
				{
					AllowDBNull = false, 
					MaxLength = 30
				},
				new DataColumn("JobSize", typeof(double))
				{
					AllowDBNull = false, 
					MaxLength = -1
				},
				new DataColumn("JobUnitName", typeof(string))
				{
					AllowDBNull = true, 
					MaxLength = 8
				},
				new DataColumn("ExpectedDuration", typeof(int))
				{
					AllowDBNull = false, 
					MaxLength = -1
				},
				new DataColumn("DurationUnitName", typeof(string))
				{
					AllowDBNull = true, 
					MaxLength = 8
				},
				new DataColumn("BidDate", typeof(DateTime))
				{
					AllowDBNull = true, 
					MaxLength = -1
				},
				new DataColumn("MinorityAmount", typeof(double))
				{
					AllowDBNull = false, 
					MaxLength = -1
				},
				new DataColumn("MinorityPercentOrDollar", typeof(string))
				{
					AllowDBNull = false, 
					MaxLength = 1
				},
				new DataColumn("WomenAmount", typeof(double))
				{
					AllowDBNull = false, 
					MaxLength = -1
				},
				new DataColumn("WomenPercentOrDollar", typeof(string))
				{
					AllowDBNull = false, 
					MaxLength = 1
				},
				new DataColumn("JobCostJobNumber", typeof(string))
				{
					AllowDBNull = false, 
					MaxLength = 20
				},
				new DataColumn("WinningBidder", typeof(string))
				{
					AllowDBNull = false, 
					MaxLength = 25
				},
				new DataColumn("WinningAmount", typeof(double))
				{
					AllowDBNull = false, 
					MaxLength = -1
				},
				new DataColumn("BidWinnerNote", typeof(string))
				{
					AllowDBNull = false, 
					MaxLength = -1
				},
				new DataColumn("OtherBidName1", typeof(string))
				{
					AllowDBNull = false, 
					MaxLength = 25
				},
				new DataColumn("OtherBidAmount1", typeof(double))
				{
					AllowDBNull = false, 
					MaxLength = -1
				},
				new DataColumn("OtherBidName2", typeof(string))
				{
					AllowDBNull = false, 
					MaxLength = 25
				},
				new DataColumn("OtherBidAmount2", typeof(double))
				{
					AllowDBNull = false, 
					MaxLength = -1
				},
				new DataColumn("OtherBidName3", typeof(string))
				{
					AllowDBNull = false, 
					MaxLength = 25
				},
				new DataColumn("OtherBidAmount3", typeof(double))
				{
					AllowDBNull = false, 
					MaxLength = -1
				},
				new DataColumn("OtherBidName4", typeof(string))
				{
					AllowDBNull = false, 
					MaxLength = 25
				},
				new DataColumn("OtherBidAmount4", typeof(double))
				{
					AllowDBNull = false, 
					MaxLength = -1
				},
				new DataColumn("ProjectClass", typeof(string))
				{
					AllowDBNull = false, 
					MaxLength = 20
				},
				new DataColumn("UserJobClass01", typeof(string))
				{
					AllowDBNull = false, 
					MaxLength = 260
				},
				new DataColumn("UserJobClass02", typeof(string))
				{
					AllowDBNull = false, 
					MaxLength = 260
				},
				new DataColumn("UserJobClass03", typeof(string))
				{
					AllowDBNull = false, 
					MaxLength = 260
				},
				new DataColumn("UserJobClass04", typeof(string))
				{
					AllowDBNull = false, 
					MaxLength = 260
				},
				new DataColumn("UserJobClass05", typeof(string))
				{
					AllowDBNull = false, 
					MaxLength = 260
				},
				new DataColumn("UserJobClass06", typeof(string))
				{
					AllowDBNull = false, 
					MaxLength = 260
				},
				new DataColumn("UserJobClass07", typeof(string))
				{
					AllowDBNull = false, 
					MaxLength = 260
				},
				new DataColumn("UserJobClass08", typeof(string))
				{
					AllowDBNull = false, 
					MaxLength = 260
				},
				new DataColumn("UserJobClass09", typeof(string))
				{
					AllowDBNull = false, 
					MaxLength = 260
				},
				new DataColumn("UserJobClass10", typeof(string))
				{
					AllowDBNull = false, 
					MaxLength = 260
				},
				new DataColumn("UserJobClass11", typeof(string))
				{
					AllowDBNull = false, 
					MaxLength = 260
				},
				new DataColumn("UserJobClass12", typeof(string))
				{
					AllowDBNull = false, 
					MaxLength = 260
				},
				new DataColumn("UserJobClass13", typeof(string))
				{
					AllowDBNull = false, 
					MaxLength = 260
				},
				new DataColumn("UserJobClass14", typeof(string))
				{
					AllowDBNull = false, 
					MaxLength = 260
				},
				new DataColumn("UserJobClass15", typeof(string))
				{
					AllowDBNull = false, 
					MaxLength = 260
				},
				new DataColumn("UserJobClass16", typeof(string))
				{
					AllowDBNull = false, 
					MaxLength = 260
				},
				new DataColumn("Note", typeof(string))
				{
					AllowDBNull = false, 
					MaxLength = -1
				},
				new DataColumn("ShowExcludedAlternates", typeof(bool))
				{
					AllowDBNull = false, 
					MaxLength = -1
				},
				new DataColumn("AutoCalculateOverlineQuantities", typeof(bool))
				{
					AllowDBNull = false, 
					MaxLength = -1
				},
				new DataColumn("UnitConversionEnabled", typeof(bool))
				{
					AllowDBNull = false, 
					MaxLength = -1
				},
				new DataColumn("LastUnitConversionSystemName", typeof(string))
				{
					AllowDBNull = false, 
					MaxLength = 50
				}
			};
		}
		//# /MULTIESTIMATE #
		
		//# ESTIMATE #
		/// <summary>
		/// Adds a new row to the table valued parameter rows.
		/// </summary>
		/// <param name="rowId">The row identifier of the new row.</param>
		/// <param name="rows">The rows to add the new row to.</param>
		internal void EstimateDBAddTableValuedParameterRow(int rowId, DataRowCollection rows)
		{
			rows.Add(new object[] { rowId, Id, Heading1, Heading2, Heading3, DocumentTitle, ContractAmount, Estimator, JobSize, ParameterHelper.GetNullableRowParameter(JobUnitName), ExpectedDuration, ParameterHelper.GetNullableRowParameter(DurationUnitName), ParameterHelper.GetNullableRowParameter(BidDate), MinorityAmount, MinorityPercentOrDollar, WomenAmount, WomenPercentOrDollar, JobCostJobNumber, WinningBidder, WinningAmount, BidWinnerNote, OtherBidName1, OtherBidAmount1, OtherBidName2, OtherBidAmount2, OtherBidName3, OtherBidAmount3, OtherBidName4, OtherBidAmount4, ProjectClass, UserJobClass01, UserJobClass02, UserJobClass03, UserJobClass04, UserJobClass05, UserJobClass06, UserJobClass07, UserJobClass08, UserJobClass09, UserJobClass10, UserJobClass11, UserJobClass12, UserJobClass13, UserJobClass14, UserJobClass15, UserJobClass16, Note, ShowExcludedAlternates, AutoCalculateOverlineQuantities, UnitConversionEnabled, LastUnitConversionSystemName });
		}
		//# /ESTIMATE #
		
		//# MULTIESTIMATE #
		/// <summary>
		/// Adds a new row to the table valued parameter rows.
		/// </summary>
		/// <param name="rowId">The row identifier of the new row.</param>
		/// <param name="estimateId">The parent identifier of the new row.</param>
		/// <param name="rows">The rows to add the new row to.</param>
		internal void MultiEstimateAddTableValuedParameterRow(int rowId, int estimateId, DataRowCollection rows)
		{
			rows.Add(new object[] { rowId, estimateId, Id, Heading1, Heading2, Heading3, DocumentTitle, ContractAmount, Estimator, JobSize, ParameterHelper.GetNullableRowParameter(JobUnitName), ExpectedDuration, ParameterHelper.GetNullableRowParameter(DurationUnitName), ParameterHelper.GetNullableRowParameter(BidDate), MinorityAmount, MinorityPercentOrDollar, WomenAmount, WomenPercentOrDollar, JobCostJobNumber, WinningBidder, WinningAmount, BidWinnerNote, OtherBidName1, OtherBidAmount1, OtherBidName2, OtherBidAmount2, OtherBidName3, OtherBidAmount3, OtherBidName4, OtherBidAmount4, ProjectClass, UserJobClass01, UserJobClass02, UserJobClass03, UserJobClass04, UserJobClass05, UserJobClass06, UserJobClass07, UserJobClass08, UserJobClass09, UserJobClass10, UserJobClass11, UserJobClass12, UserJobClass13, UserJobClass14, UserJobClass15, UserJobClass16, Note, ShowExcludedAlternates, AutoCalculateOverlineQuantities, UnitConversionEnabled, LastUnitConversionSystemName });
		}
		//# /MULTIESTIMATE #
		#endregion

		//# ESTIMATE #
		#region Change Detection
		internal bool ValuesEqual(_CoverPageValues	other)
		{
			return
				// Check reference to see if contains the same exact reference.
				object.ReferenceEquals(
					this,
					other) ||
				(other != null &&
					Id == other.Id &&
					Heading1 == other.Heading1 &&
					Heading2 == other.Heading2 &&
					Heading3 == other.Heading3 &&
					DocumentTitle == other.DocumentTitle &&
					ContractAmount.Equals(other.ContractAmount) &&
					Estimator == other.Estimator &&
					JobSize.Equals(other.JobSize) &&
					JobUnitName == other.JobUnitName &&
					ExpectedDuration == other.ExpectedDuration &&
					DurationUnitName == other.DurationUnitName &&
					BidDate == other.BidDate &&
					MinorityAmount.Equals(other.MinorityAmount) &&
					MinorityPercentOrDollar == other.MinorityPercentOrDollar &&
					WomenAmount.Equals(other.WomenAmount) &&
					WomenPercentOrDollar == other.WomenPercentOrDollar &&
					JobCostJobNumber == other.JobCostJobNumber &&
					WinningBidder == other.WinningBidder &&
					WinningAmount.Equals(other.WinningAmount) &&
					BidWinnerNote == other.BidWinnerNote &&
					OtherBidName1 == other.OtherBidName1 &&
					OtherBidAmount1.Equals(other.OtherBidAmount1) &&
					OtherBidName2 == other.OtherBidName2 &&
					OtherBidAmount2.Equals(other.OtherBidAmount2) &&
					OtherBidName3 == other.OtherBidName3 &&
					OtherBidAmount3.Equals(other.OtherBidAmount3) &&
					OtherBidName4 == other.OtherBidName4 &&
					OtherBidAmount4.Equals(other.OtherBidAmount4) &&
					ProjectClass == other.ProjectClass &&
					UserJobClass01 == other.UserJobClass01 &&
					UserJobClass02 == other.UserJobClass02 &&
					UserJobClass03 == other.UserJobClass03 &&
					UserJobClass04 == other.UserJobClass04 &&
					UserJobClass05 == other.UserJobClass05 &&
					UserJobClass06 == other.UserJobClass06 &&
					UserJobClass07 == other.UserJobClass07 &&
					UserJobClass08 == other.UserJobClass08 &&
					UserJobClass09 == other.UserJobClass09 &&
					UserJobClass10 == other.UserJobClass10 &&
					UserJobClass11 == other.UserJobClass11 &&
					UserJobClass12 == other.UserJobClass12 &&
					UserJobClass13 == other.UserJobClass13 &&
					UserJobClass14 == other.UserJobClass14 &&
					UserJobClass15 == other.UserJobClass15 &&
					UserJobClass16 == other.UserJobClass16 &&
					Note == other.Note &&
					ShowExcludedAlternates == other.ShowExcludedAlternates &&
					AutoCalculateOverlineQuantities == other.AutoCalculateOverlineQuantities &&
					UnitConversionEnabled == other.UnitConversionEnabled &&
					LastUnitConversionSystemName == other.LastUnitConversionSystemName);
		}
		#endregion
		//# /ESTIMATE #
	}
}
