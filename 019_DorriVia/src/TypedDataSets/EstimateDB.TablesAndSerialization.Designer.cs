#pragma warning disable 1591

namespace DorriVia.TypedDataSets {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class EstimateDB : global::System.Data.DataSet {
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        [global::System.ComponentModel.Browsable(false)]
        public Role_UserDataTable Role_User
        {
            get
            {
                return this.tableRole_User;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        [global::System.ComponentModel.Browsable(false)]
        public Role_FeatureDataTable Role_Feature
        {
            get
            {
                return this.tableRole_Feature;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        [global::System.ComponentModel.Browsable(false)]
        public RoleDataTable Role
        {
            get
            {
                return this.tableRole;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        [global::System.ComponentModel.Browsable(false)]
        public FeatureDataTable Feature
        {
            get
            {
                return this.tableFeature;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        [global::System.ComponentModel.Browsable(false)]
        public Estimate_User_TasksDataTable Estimate_User_Tasks
        {
            get
            {
                return this.tableEstimate_User_Tasks;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        [global::System.ComponentModel.Browsable(false)]
        public DeletedEstimateAuditDataTable DeletedEstimateAudit
        {
            get
            {
                return this.tableDeletedEstimateAudit;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        [global::System.ComponentModel.Browsable(false)]
        public BranchDataTable Branch
        {
            get
            {
                return this.tableBranch;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        [global::System.ComponentModel.Browsable(false)]
        public _TotalsViewDataTable _TotalsView
        {
            get
            {
                return this.table_TotalsView;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Visible)]
        [global::System.ComponentModel.Browsable(true)]
        public override global::System.Data.SchemaSerializationMode SchemaSerializationMode {
            get {
                return this._schemaSerializationMode;
            }
            set {
                this._schemaSerializationMode = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public new global::System.Data.DataTableCollection Tables {
            get {
                return base.Tables;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public new global::System.Data.DataRelationCollection Relations {
            get {
                return base.Relations;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        protected override void InitializeDerivedDataSet() {
            this.BeginInit();
            this.InitClass();
            this.EndInit();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        public override global::System.Data.DataSet Clone() {
            EstimateDB cln = ((EstimateDB)(base.Clone()));
            cln.InitVars();
            cln.SchemaSerializationMode = this.SchemaSerializationMode;
            return cln;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        protected override bool ShouldSerializeTables() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        protected override bool ShouldSerializeRelations() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        protected override void ReadXmlSerializable(global::System.Xml.XmlReader reader) {
            if ((this.DetermineSchemaSerializationMode(reader) == global::System.Data.SchemaSerializationMode.IncludeSchema)) {
                this.Reset();
                global::System.Data.DataSet ds = new global::System.Data.DataSet();
                ds.ReadXml(reader);
                if ((ds.Tables["_BuildInfo"] != null)) {
                    base.Tables.Add(new _BuildInfoDataTable(ds.Tables["_BuildInfo"]));
                }
                if ((ds.Tables["XmlStorage"] != null)) {
                    base.Tables.Add(new XmlStorageDataTable(ds.Tables["XmlStorage"]));
                }
                if ((ds.Tables["_CoverPage"] != null)) {
                    base.Tables.Add(new _CoverPageDataTable(ds.Tables["_CoverPage"]));
                }
                if ((ds.Tables["_CrewCalc"] != null)) {
                    base.Tables.Add(new _CrewCalcDataTable(ds.Tables["_CrewCalc"]));
                }
                if ((ds.Tables["_GeneralSettings"] != null)) {
                    base.Tables.Add(new _GeneralSettingsDataTable(ds.Tables["_GeneralSettings"]));
                }
                if ((ds.Tables["_ProjectInfo"] != null)) {
                    base.Tables.Add(new _ProjectInfoDataTable(ds.Tables["_ProjectInfo"]));
                }
                if ((ds.Tables["_Totals"] != null)) {
                    base.Tables.Add(new _TotalsDataTable(ds.Tables["_Totals"]));
                }
                if ((ds.Tables["_UserFieldNames"] != null)) {
                    base.Tables.Add(new _UserFieldNamesDataTable(ds.Tables["_UserFieldNames"]));
                }
                if ((ds.Tables["Addon"] != null)) {
                    base.Tables.Add(new AddonDataTable(ds.Tables["Addon"]));
                }
                if ((ds.Tables["AddonBasis"] != null)) {
                    base.Tables.Add(new AddonBasisDataTable(ds.Tables["AddonBasis"]));
                }
                if ((ds.Tables["AddonBond"] != null)) {
                    base.Tables.Add(new AddonBondDataTable(ds.Tables["AddonBond"]));
                }
                if ((ds.Tables["AddressBookCompany"] != null)) {
                    base.Tables.Add(new AddressBookCompanyDataTable(ds.Tables["AddressBookCompany"]));
                }
                if ((ds.Tables["Alternate"] != null)) {
                    base.Tables.Add(new AlternateDataTable(ds.Tables["Alternate"]));
                }
                if ((ds.Tables["AlternateStatus"] != null)) {
                    base.Tables.Add(new AlternateStatusDataTable(ds.Tables["AlternateStatus"]));
                }
                if ((ds.Tables["Assembly"] != null)) {
                    base.Tables.Add(new AssemblyDataTable(ds.Tables["Assembly"]));
                }
                if ((ds.Tables["AssemblyAttachment"] != null)) {
                    base.Tables.Add(new AssemblyAttachmentDataTable(ds.Tables["AssemblyAttachment"]));
                }
                if ((ds.Tables["AssemblyDetail"] != null)) {
                    base.Tables.Add(new AssemblyDetailDataTable(ds.Tables["AssemblyDetail"]));
                }
                if ((ds.Tables["BidGroup"] != null)) {
                    base.Tables.Add(new BidGroupDataTable(ds.Tables["BidGroup"]));
                }
                if ((ds.Tables["BidGroupSelection"] != null)) {
                    base.Tables.Add(new BidGroupSelectionDataTable(ds.Tables["BidGroupSelection"]));
                }
                if ((ds.Tables["CityCostIndex"] != null)) {
                    base.Tables.Add(new CityCostIndexDataTable(ds.Tables["CityCostIndex"]));
                }
                if ((ds.Tables["CityCostIndexDetail"] != null)) {
                    base.Tables.Add(new CityCostIndexDetailDataTable(ds.Tables["CityCostIndexDetail"]));
                }
                if ((ds.Tables["Crew"] != null)) {
                    base.Tables.Add(new CrewDataTable(ds.Tables["Crew"]));
                }
                if ((ds.Tables["CrewDetail"] != null)) {
                    base.Tables.Add(new CrewDetailDataTable(ds.Tables["CrewDetail"]));
                }
                if ((ds.Tables["CrewResource"] != null)) {
                    base.Tables.Add(new CrewResourceDataTable(ds.Tables["CrewResource"]));
                }
                if ((ds.Tables["DataSource"] != null)) {
                    base.Tables.Add(new DataSourceDataTable(ds.Tables["DataSource"]));
                }
                if ((ds.Tables["DefaultSpreadsheetLayout"] != null)) {
                    base.Tables.Add(new DefaultSpreadsheetLayoutDataTable(ds.Tables["DefaultSpreadsheetLayout"]));
                }
                if ((ds.Tables["Estimate"] != null)) {
                    base.Tables.Add(new EstimateDataTable(ds.Tables["Estimate"]));
                }
                if ((ds.Tables["EstimateGridLayout"] != null)) {
                    base.Tables.Add(new EstimateGridLayoutDataTable(ds.Tables["EstimateGridLayout"]));
                }
                if ((ds.Tables["EstimateGridLayoutCurrent"] != null)) {
                    base.Tables.Add(new EstimateGridLayoutCurrentDataTable(ds.Tables["EstimateGridLayoutCurrent"]));
                }
                if ((ds.Tables["EstimateRecommendedField"] != null)) {
                    base.Tables.Add(new EstimateRecommendedFieldDataTable(ds.Tables["EstimateRecommendedField"]));
                }
                if ((ds.Tables["EstimateSettingsGroupOrder"] != null)) {
                    base.Tables.Add(new EstimateSettingsGroupOrderDataTable(ds.Tables["EstimateSettingsGroupOrder"]));
                }
                if ((ds.Tables["ExternalReportDBConfiguration"] != null)) {
                    base.Tables.Add(new ExternalReportDBConfigurationDataTable(ds.Tables["ExternalReportDBConfiguration"]));
                }
                if ((ds.Tables["ExternalReportDBError"] != null)) {
                    base.Tables.Add(new ExternalReportDBErrorDataTable(ds.Tables["ExternalReportDBError"]));
                }
                if ((ds.Tables["ExternalReportDBEstimate"] != null)) {
                    base.Tables.Add(new ExternalReportDBEstimateDataTable(ds.Tables["ExternalReportDBEstimate"]));
                }
                if ((ds.Tables["ExternalReportDBUserReadAccess"] != null)) {
                    base.Tables.Add(new ExternalReportDBUserReadAccessDataTable(ds.Tables["ExternalReportDBUserReadAccess"]));
                }
                if ((ds.Tables["ExternalTool"] != null)) {
                    base.Tables.Add(new ExternalToolDataTable(ds.Tables["ExternalTool"]));
                }
                if ((ds.Tables["FormattedField"] != null)) {
                    base.Tables.Add(new FormattedFieldDataTable(ds.Tables["FormattedField"]));
                }
                if ((ds.Tables["FormattedFieldListItem"] != null)) {
                    base.Tables.Add(new FormattedFieldListItemDataTable(ds.Tables["FormattedFieldListItem"]));
                }
                if ((ds.Tables["ImageData"] != null)) {
                    base.Tables.Add(new ImageDataDataTable(ds.Tables["ImageData"]));
                }
                if ((ds.Tables["Item"] != null)) {
                    base.Tables.Add(new ItemDataTable(ds.Tables["Item"]));
                }
                if ((ds.Tables["ItemAttachment"] != null)) {
                    base.Tables.Add(new ItemAttachmentDataTable(ds.Tables["ItemAttachment"]));
                }
                if ((ds.Tables["ItemCellFormat"] != null)) {
                    base.Tables.Add(new ItemCellFormatDataTable(ds.Tables["ItemCellFormat"]));
                }
                if ((ds.Tables["Location"] != null)) {
                    base.Tables.Add(new LocationDataTable(ds.Tables["Location"]));
                }
                if ((ds.Tables["MaterialClass"] != null)) {
                    base.Tables.Add(new MaterialClassDataTable(ds.Tables["MaterialClass"]));
                }
                if ((ds.Tables["Model"] != null)) {
                    base.Tables.Add(new ModelDataTable(ds.Tables["Model"]));
                }
                if ((ds.Tables["ModelAttachment"] != null)) {
                    base.Tables.Add(new ModelAttachmentDataTable(ds.Tables["ModelAttachment"]));
                }
                if ((ds.Tables["ModelField"] != null)) {
                    base.Tables.Add(new ModelFieldDataTable(ds.Tables["ModelField"]));
                }
                if ((ds.Tables["ModelFieldValue"] != null)) {
                    base.Tables.Add(new ModelFieldValueDataTable(ds.Tables["ModelFieldValue"]));
                }
                if ((ds.Tables["ModelFormula"] != null)) {
                    base.Tables.Add(new ModelFormulaDataTable(ds.Tables["ModelFormula"]));
                }
                if ((ds.Tables["ModelLine"] != null)) {
                    base.Tables.Add(new ModelLineDataTable(ds.Tables["ModelLine"]));
                }
                if ((ds.Tables["ModelLineImage"] != null)) {
                    base.Tables.Add(new ModelLineImageDataTable(ds.Tables["ModelLineImage"]));
                }
                if ((ds.Tables["ModelListItem"] != null)) {
                    base.Tables.Add(new ModelListItemDataTable(ds.Tables["ModelListItem"]));
                }
                if ((ds.Tables["ModelTakeoffPass"] != null)) {
                    base.Tables.Add(new ModelTakeoffPassDataTable(ds.Tables["ModelTakeoffPass"]));
                }
                if ((ds.Tables["ModelVariable"] != null)) {
                    base.Tables.Add(new ModelVariableDataTable(ds.Tables["ModelVariable"]));
                }
                if ((ds.Tables["ModelVariablePass"] != null)) {
                    base.Tables.Add(new ModelVariablePassDataTable(ds.Tables["ModelVariablePass"]));
                }
                if ((ds.Tables["ModelVariableValue"] != null)) {
                    base.Tables.Add(new ModelVariableValueDataTable(ds.Tables["ModelVariableValue"]));
                }
                if ((ds.Tables["MultiCurrencyConversion"] != null)) {
                    base.Tables.Add(new MultiCurrencyConversionDataTable(ds.Tables["MultiCurrencyConversion"]));
                }
                if ((ds.Tables["NamedNote"] != null)) {
                    base.Tables.Add(new NamedNoteDataTable(ds.Tables["NamedNote"]));
                }
                if ((ds.Tables["Overline"] != null)) {
                    base.Tables.Add(new OverlineDataTable(ds.Tables["Overline"]));
                }
                if ((ds.Tables["Phase"] != null)) {
                    base.Tables.Add(new PhaseDataTable(ds.Tables["Phase"]));
                }
                if ((ds.Tables["RateTable"] != null)) {
                    base.Tables.Add(new RateTableDataTable(ds.Tables["RateTable"]));
                }
                if ((ds.Tables["RateTableColumnHeading"] != null)) {
                    base.Tables.Add(new RateTableColumnHeadingDataTable(ds.Tables["RateTableColumnHeading"]));
                }
                if ((ds.Tables["RateTableDetail"] != null)) {
                    base.Tables.Add(new RateTableDetailDataTable(ds.Tables["RateTableDetail"]));
                }
                if ((ds.Tables["ReportLayout"] != null)) {
                    base.Tables.Add(new ReportLayoutDataTable(ds.Tables["ReportLayout"]));
                }
                if ((ds.Tables["ReportLayoutDetail"] != null)) {
                    base.Tables.Add(new ReportLayoutDetailDataTable(ds.Tables["ReportLayoutDetail"]));
                }
                if ((ds.Tables["SelfPerform"] != null)) {
                    base.Tables.Add(new SelfPerformDataTable(ds.Tables["SelfPerform"]));
                }
                if ((ds.Tables["SpreadsheetFilter"] != null)) {
                    base.Tables.Add(new SpreadsheetFilterDataTable(ds.Tables["SpreadsheetFilter"]));
                }
                if ((ds.Tables["SpreadsheetItemOrder"] != null)) {
                    base.Tables.Add(new SpreadsheetItemOrderDataTable(ds.Tables["SpreadsheetItemOrder"]));
                }
                if ((ds.Tables["SpreadsheetLayout"] != null)) {
                    base.Tables.Add(new SpreadsheetLayoutDataTable(ds.Tables["SpreadsheetLayout"]));
                }
                if ((ds.Tables["SpreadsheetLayoutDetail"] != null)) {
                    base.Tables.Add(new SpreadsheetLayoutDetailDataTable(ds.Tables["SpreadsheetLayoutDetail"]));
                }
                if ((ds.Tables["SpreadsheetSequence"] != null)) {
                    base.Tables.Add(new SpreadsheetSequenceDataTable(ds.Tables["SpreadsheetSequence"]));
                }
                if ((ds.Tables["StandardDBSettingsGroupOrder"] != null)) {
                    base.Tables.Add(new StandardDBSettingsGroupOrderDataTable(ds.Tables["StandardDBSettingsGroupOrder"]));
                }
                if ((ds.Tables["Subcategory"] != null)) {
                    base.Tables.Add(new SubcategoryDataTable(ds.Tables["Subcategory"]));
                }
                if ((ds.Tables["SubcontractorBid"] != null)) {
                    base.Tables.Add(new SubcontractorBidDataTable(ds.Tables["SubcontractorBid"]));
                }
                if ((ds.Tables["TakeoffAudit"] != null)) {
                    base.Tables.Add(new TakeoffAuditDataTable(ds.Tables["TakeoffAudit"]));
                }
                if ((ds.Tables["TakeoffAuditAction"] != null)) {
                    base.Tables.Add(new TakeoffAuditActionDataTable(ds.Tables["TakeoffAuditAction"]));
                }
                if ((ds.Tables["TakeoffAuditDimension"] != null)) {
                    base.Tables.Add(new TakeoffAuditDimensionDataTable(ds.Tables["TakeoffAuditDimension"]));
                }
                if ((ds.Tables["TakeoffAuditItem"] != null)) {
                    base.Tables.Add(new TakeoffAuditItemDataTable(ds.Tables["TakeoffAuditItem"]));
                }
                if ((ds.Tables["Unit"] != null)) {
                    base.Tables.Add(new UnitDataTable(ds.Tables["Unit"]));
                }
                if ((ds.Tables["UnitConversion"] != null)) {
                    base.Tables.Add(new UnitConversionDataTable(ds.Tables["UnitConversion"]));
                }
                if ((ds.Tables["UnitConversionSystem"] != null)) {
                    base.Tables.Add(new UnitConversionSystemDataTable(ds.Tables["UnitConversionSystem"]));
                }
                if ((ds.Tables["WbsDefinition"] != null)) {
                    base.Tables.Add(new WbsDefinitionDataTable(ds.Tables["WbsDefinition"]));
                }
                if ((ds.Tables["WbsValue"] != null)) {
                    base.Tables.Add(new WbsValueDataTable(ds.Tables["WbsValue"]));
                }
                if ((ds.Tables["User"] != null)) {
                    base.Tables.Add(new UserDataTable(ds.Tables["User"]));
                }
                if ((ds.Tables["Role_User"] != null)) {
                    base.Tables.Add(new Role_UserDataTable(ds.Tables["Role_User"]));
                }
                if ((ds.Tables["Role_Feature"] != null)) {
                    base.Tables.Add(new Role_FeatureDataTable(ds.Tables["Role_Feature"]));
                }
                if ((ds.Tables["Role"] != null)) {
                    base.Tables.Add(new RoleDataTable(ds.Tables["Role"]));
                }
                if ((ds.Tables["Feature"] != null)) {
                    base.Tables.Add(new FeatureDataTable(ds.Tables["Feature"]));
                }
                if ((ds.Tables["Estimate_User_Tasks"] != null)) {
                    base.Tables.Add(new Estimate_User_TasksDataTable(ds.Tables["Estimate_User_Tasks"]));
                }
                if ((ds.Tables["DeletedEstimateAudit"] != null)) {
                    base.Tables.Add(new DeletedEstimateAuditDataTable(ds.Tables["DeletedEstimateAudit"]));
                }
                if ((ds.Tables["Branch"] != null)) {
                    base.Tables.Add(new BranchDataTable(ds.Tables["Branch"]));
                }
                if ((ds.Tables["_TotalsView"] != null)) {
                    base.Tables.Add(new _TotalsViewDataTable(ds.Tables["_TotalsView"]));
                }
                this.DataSetName = ds.DataSetName;
                this.Prefix = ds.Prefix;
                this.Namespace = ds.Namespace;
                this.Locale = ds.Locale;
                this.CaseSensitive = ds.CaseSensitive;
                this.EnforceConstraints = ds.EnforceConstraints;
                this.Merge(ds, false, global::System.Data.MissingSchemaAction.Add);
                this.InitVars();
            }
            else {
                this.ReadXml(reader);
                this.InitVars();
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        protected override global::System.Xml.Schema.XmlSchema GetSchemaSerializable() {
            global::System.IO.MemoryStream stream = new global::System.IO.MemoryStream();
            this.WriteXmlSchema(new global::System.Xml.XmlTextWriter(stream, null));
            stream.Position = 0;
            return global::System.Xml.Schema.XmlSchema.Read(new global::System.Xml.XmlTextReader(stream), null);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        internal void InitVars() {
            this.InitVars(true);
        }
    }
}

#pragma warning restore 1591
