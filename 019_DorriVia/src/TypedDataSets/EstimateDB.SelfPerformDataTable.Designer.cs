using System;
using System.Data;
using System.Xml.Serialization;
using System.Xml;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Diagnostics;
namespace DorriVia.TypedDataSets {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class EstimateDB : DataSet {
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        [global::System.Serializable()]
        [XmlSchemaProvider("GetTypedTableSchema")]
        public partial class SelfPerformDataTable : TypedTableBase<SelfPerformRow> {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            internal void InitVars() {
                this.columnSelfPerformId = base.Columns["SelfPerformId"];
                this.columnItemId = base.Columns["ItemId"];
                this.columnSelfPerformCategories = base.Columns["SelfPerformCategories"];
                this.columnLabProductivity = base.Columns["LabProductivity"];
                this.columnLabPrice = base.Columns["LabPrice"];
                this.columnLabAmount = base.Columns["LabAmount"];
                this.columnLabLump = base.Columns["LabLump"];
                this.columnLabMultDiv = base.Columns["LabMultDiv"];
                this.columnLabUnit = base.Columns["LabUnit"];
                this.columnLabCurrencyAbbrev = base.Columns["LabCurrencyAbbrev"];
                this.columnLabCurrencyPrice = base.Columns["LabCurrencyPrice"];
                this.columnLabCurrencyAmount = base.Columns["LabCurrencyAmount"];
                this.columnIsLabForeignCurrencyControl = base.Columns["IsLabForeignCurrencyControl"];
                this.columnMatProductivity = base.Columns["MatProductivity"];
                this.columnMatPrice = base.Columns["MatPrice"];
                this.columnMatAmount = base.Columns["MatAmount"];
                this.columnMatLump = base.Columns["MatLump"];
                this.columnMatMultDiv = base.Columns["MatMultDiv"];
                this.columnMatUnit = base.Columns["MatUnit"];
                this.columnMatCurrencyAbbrev = base.Columns["MatCurrencyAbbrev"];
                this.columnMatCurrencyPrice = base.Columns["MatCurrencyPrice"];
                this.columnMatCurrencyAmount = base.Columns["MatCurrencyAmount"];
                this.columnIsMatForeignCurrencyControl = base.Columns["IsMatForeignCurrencyControl"];
                this.columnSubProductivity = base.Columns["SubProductivity"];
                this.columnSubPrice = base.Columns["SubPrice"];
                this.columnSubAmount = base.Columns["SubAmount"];
                this.columnSubLump = base.Columns["SubLump"];
                this.columnSubMultDiv = base.Columns["SubMultDiv"];
                this.columnSubUnit = base.Columns["SubUnit"];
                this.columnSubCurrencyAbbrev = base.Columns["SubCurrencyAbbrev"];
                this.columnSubCurrencyPrice = base.Columns["SubCurrencyPrice"];
                this.columnSubCurrencyAmount = base.Columns["SubCurrencyAmount"];
                this.columnIsSubForeignCurrencyControl = base.Columns["IsSubForeignCurrencyControl"];
                this.columnEqpProductivity = base.Columns["EqpProductivity"];
                this.columnEqpPrice = base.Columns["EqpPrice"];
                this.columnEqpAmount = base.Columns["EqpAmount"];
                this.columnEqpLump = base.Columns["EqpLump"];
                this.columnEqpMultDiv = base.Columns["EqpMultDiv"];
                this.columnEqpUnit = base.Columns["EqpUnit"];
                this.columnEqpCurrencyAbbrev = base.Columns["EqpCurrencyAbbrev"];
                this.columnEqpCurrencyPrice = base.Columns["EqpCurrencyPrice"];
                this.columnEqpCurrencyAmount = base.Columns["EqpCurrencyAmount"];
                this.columnIsEqpForeignCurrencyControl = base.Columns["IsEqpForeignCurrencyControl"];
                this.columnOthProductivity = base.Columns["OthProductivity"];
                this.columnOthPrice = base.Columns["OthPrice"];
                this.columnOthAmount = base.Columns["OthAmount"];
                this.columnOthLump = base.Columns["OthLump"];
                this.columnOthMultDiv = base.Columns["OthMultDiv"];
                this.columnOthUnit = base.Columns["OthUnit"];
                this.columnOthCurrencyAbbrev = base.Columns["OthCurrencyAbbrev"];
                this.columnOthCurrencyPrice = base.Columns["OthCurrencyPrice"];
                this.columnOthCurrencyAmount = base.Columns["OthCurrencyAmount"];
                this.columnIsOthForeignCurrencyControl = base.Columns["IsOthForeignCurrencyControl"];
                this.columnEstimateId = base.Columns["EstimateId"];
                this.columnLabCurrencyConversionFactor = base.Columns["LabCurrencyConversionFactor"];
                this.columnMatCurrencyConversionFactor = base.Columns["MatCurrencyConversionFactor"];
                this.columnSubCurrencyConversionFactor = base.Columns["SubCurrencyConversionFactor"];
                this.columnEqpCurrencyConversionFactor = base.Columns["EqpCurrencyConversionFactor"];
                this.columnOthCurrencyConversionFactor = base.Columns["OthCurrencyConversionFactor"];
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            private void InitClass() {
                this.columnSelfPerformId = new global::System.Data.DataColumn("SelfPerformId", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSelfPerformId);
                this.columnItemId = new global::System.Data.DataColumn("ItemId", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnItemId);
                this.columnSelfPerformCategories = new global::System.Data.DataColumn("SelfPerformCategories", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSelfPerformCategories);
                this.columnLabProductivity = new global::System.Data.DataColumn("LabProductivity", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLabProductivity);
                this.columnLabPrice = new global::System.Data.DataColumn("LabPrice", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLabPrice);
                this.columnLabAmount = new global::System.Data.DataColumn("LabAmount", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLabAmount);
                this.columnLabLump = new global::System.Data.DataColumn("LabLump", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLabLump);
                this.columnLabMultDiv = new global::System.Data.DataColumn("LabMultDiv", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLabMultDiv);
                this.columnLabUnit = new global::System.Data.DataColumn("LabUnit", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLabUnit);
                this.columnLabCurrencyAbbrev = new global::System.Data.DataColumn("LabCurrencyAbbrev", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLabCurrencyAbbrev);
                this.columnLabCurrencyPrice = new global::System.Data.DataColumn("LabCurrencyPrice", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLabCurrencyPrice);
                this.columnLabCurrencyAmount = new global::System.Data.DataColumn("LabCurrencyAmount", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLabCurrencyAmount);
                this.columnIsLabForeignCurrencyControl = new global::System.Data.DataColumn("IsLabForeignCurrencyControl", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnIsLabForeignCurrencyControl);
                this.columnMatProductivity = new global::System.Data.DataColumn("MatProductivity", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMatProductivity);
                this.columnMatPrice = new global::System.Data.DataColumn("MatPrice", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMatPrice);
                this.columnMatAmount = new global::System.Data.DataColumn("MatAmount", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMatAmount);
                this.columnMatLump = new global::System.Data.DataColumn("MatLump", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMatLump);
                this.columnMatMultDiv = new global::System.Data.DataColumn("MatMultDiv", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMatMultDiv);
                this.columnMatUnit = new global::System.Data.DataColumn("MatUnit", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMatUnit);
                this.columnMatCurrencyAbbrev = new global::System.Data.DataColumn("MatCurrencyAbbrev", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMatCurrencyAbbrev);
                this.columnMatCurrencyPrice = new global::System.Data.DataColumn("MatCurrencyPrice", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMatCurrencyPrice);
                this.columnMatCurrencyAmount = new global::System.Data.DataColumn("MatCurrencyAmount", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMatCurrencyAmount);
                this.columnIsMatForeignCurrencyControl = new global::System.Data.DataColumn("IsMatForeignCurrencyControl", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnIsMatForeignCurrencyControl);
                this.columnSubProductivity = new global::System.Data.DataColumn("SubProductivity", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSubProductivity);
                this.columnSubPrice = new global::System.Data.DataColumn("SubPrice", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSubPrice);
                this.columnSubAmount = new global::System.Data.DataColumn("SubAmount", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSubAmount);
                this.columnSubLump = new global::System.Data.DataColumn("SubLump", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSubLump);
                this.columnSubMultDiv = new global::System.Data.DataColumn("SubMultDiv", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSubMultDiv);
                this.columnSubUnit = new global::System.Data.DataColumn("SubUnit", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSubUnit);
                this.columnSubCurrencyAbbrev = new global::System.Data.DataColumn("SubCurrencyAbbrev", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSubCurrencyAbbrev);
                this.columnSubCurrencyPrice = new global::System.Data.DataColumn("SubCurrencyPrice", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSubCurrencyPrice);
                this.columnSubCurrencyAmount = new global::System.Data.DataColumn("SubCurrencyAmount", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSubCurrencyAmount);
                this.columnIsSubForeignCurrencyControl = new global::System.Data.DataColumn("IsSubForeignCurrencyControl", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnIsSubForeignCurrencyControl);
                this.columnEqpProductivity = new global::System.Data.DataColumn("EqpProductivity", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEqpProductivity);
                this.columnEqpPrice = new global::System.Data.DataColumn("EqpPrice", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEqpPrice);
                this.columnEqpAmount = new global::System.Data.DataColumn("EqpAmount", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEqpAmount);
                this.columnEqpLump = new global::System.Data.DataColumn("EqpLump", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEqpLump);
                this.columnEqpMultDiv = new global::System.Data.DataColumn("EqpMultDiv", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEqpMultDiv);
                this.columnEqpUnit = new global::System.Data.DataColumn("EqpUnit", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEqpUnit);
                this.columnEqpCurrencyAbbrev = new global::System.Data.DataColumn("EqpCurrencyAbbrev", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEqpCurrencyAbbrev);
                this.columnEqpCurrencyPrice = new global::System.Data.DataColumn("EqpCurrencyPrice", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEqpCurrencyPrice);
                this.columnEqpCurrencyAmount = new global::System.Data.DataColumn("EqpCurrencyAmount", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEqpCurrencyAmount);
                this.columnIsEqpForeignCurrencyControl = new global::System.Data.DataColumn("IsEqpForeignCurrencyControl", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnIsEqpForeignCurrencyControl);
                this.columnOthProductivity = new global::System.Data.DataColumn("OthProductivity", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOthProductivity);
                this.columnOthPrice = new global::System.Data.DataColumn("OthPrice", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOthPrice);
                this.columnOthAmount = new global::System.Data.DataColumn("OthAmount", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOthAmount);
                this.columnOthLump = new global::System.Data.DataColumn("OthLump", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOthLump);
                this.columnOthMultDiv = new global::System.Data.DataColumn("OthMultDiv", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOthMultDiv);
                this.columnOthUnit = new global::System.Data.DataColumn("OthUnit", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOthUnit);
                this.columnOthCurrencyAbbrev = new global::System.Data.DataColumn("OthCurrencyAbbrev", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOthCurrencyAbbrev);
                this.columnOthCurrencyPrice = new global::System.Data.DataColumn("OthCurrencyPrice", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOthCurrencyPrice);
                this.columnOthCurrencyAmount = new global::System.Data.DataColumn("OthCurrencyAmount", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOthCurrencyAmount);
                this.columnIsOthForeignCurrencyControl = new global::System.Data.DataColumn("IsOthForeignCurrencyControl", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnIsOthForeignCurrencyControl);
                this.columnEstimateId = new global::System.Data.DataColumn("EstimateId", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEstimateId);
                this.columnLabCurrencyConversionFactor = new global::System.Data.DataColumn("LabCurrencyConversionFactor", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLabCurrencyConversionFactor);
                this.columnMatCurrencyConversionFactor = new global::System.Data.DataColumn("MatCurrencyConversionFactor", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMatCurrencyConversionFactor);
                this.columnSubCurrencyConversionFactor = new global::System.Data.DataColumn("SubCurrencyConversionFactor", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSubCurrencyConversionFactor);
                this.columnEqpCurrencyConversionFactor = new global::System.Data.DataColumn("EqpCurrencyConversionFactor", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEqpCurrencyConversionFactor);
                this.columnOthCurrencyConversionFactor = new global::System.Data.DataColumn("OthCurrencyConversionFactor", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOthCurrencyConversionFactor);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] {
                                this.columnSelfPerformId,
                                this.columnEstimateId}, true));
                this.columnSelfPerformId.AutoIncrement = true;
                this.columnSelfPerformId.AutoIncrementSeed = -1;
                this.columnSelfPerformId.AutoIncrementStep = -1;
                this.columnSelfPerformId.AllowDBNull = false;
                this.columnSelfPerformId.ReadOnly = true;
                this.columnItemId.AllowDBNull = false;
                this.columnSelfPerformCategories.AllowDBNull = false;
                this.columnSelfPerformCategories.MaxLength = 5;
                this.columnLabProductivity.AllowDBNull = false;
                this.columnLabPrice.AllowDBNull = false;
                this.columnLabAmount.AllowDBNull = false;
                this.columnLabLump.AllowDBNull = false;
                this.columnLabMultDiv.AllowDBNull = false;
                this.columnLabMultDiv.MaxLength = 1;
                this.columnLabUnit.MaxLength = 8;
                this.columnLabCurrencyAbbrev.MaxLength = 3;
                this.columnLabCurrencyPrice.AllowDBNull = false;
                this.columnLabCurrencyAmount.AllowDBNull = false;
                this.columnIsLabForeignCurrencyControl.AllowDBNull = false;
                this.columnMatProductivity.AllowDBNull = false;
                this.columnMatPrice.AllowDBNull = false;
                this.columnMatAmount.AllowDBNull = false;
                this.columnMatLump.AllowDBNull = false;
                this.columnMatMultDiv.AllowDBNull = false;
                this.columnMatMultDiv.MaxLength = 1;
                this.columnMatUnit.MaxLength = 8;
                this.columnMatCurrencyAbbrev.MaxLength = 3;
                this.columnMatCurrencyPrice.AllowDBNull = false;
                this.columnMatCurrencyAmount.AllowDBNull = false;
                this.columnIsMatForeignCurrencyControl.AllowDBNull = false;
                this.columnSubProductivity.AllowDBNull = false;
                this.columnSubPrice.AllowDBNull = false;
                this.columnSubAmount.AllowDBNull = false;
                this.columnSubLump.AllowDBNull = false;
                this.columnSubMultDiv.AllowDBNull = false;
                this.columnSubMultDiv.MaxLength = 1;
                this.columnSubUnit.MaxLength = 8;
                this.columnSubCurrencyAbbrev.MaxLength = 3;
                this.columnSubCurrencyPrice.AllowDBNull = false;
                this.columnSubCurrencyAmount.AllowDBNull = false;
                this.columnIsSubForeignCurrencyControl.AllowDBNull = false;
                this.columnEqpProductivity.AllowDBNull = false;
                this.columnEqpPrice.AllowDBNull = false;
                this.columnEqpAmount.AllowDBNull = false;
                this.columnEqpLump.AllowDBNull = false;
                this.columnEqpMultDiv.AllowDBNull = false;
                this.columnEqpMultDiv.MaxLength = 1;
                this.columnEqpUnit.MaxLength = 8;
                this.columnEqpCurrencyAbbrev.MaxLength = 3;
                this.columnEqpCurrencyPrice.AllowDBNull = false;
                this.columnEqpCurrencyAmount.AllowDBNull = false;
                this.columnIsEqpForeignCurrencyControl.AllowDBNull = false;
                this.columnOthProductivity.AllowDBNull = false;
                this.columnOthPrice.AllowDBNull = false;
                this.columnOthAmount.AllowDBNull = false;
                this.columnOthLump.AllowDBNull = false;
                this.columnOthMultDiv.AllowDBNull = false;
                this.columnOthMultDiv.MaxLength = 1;
                this.columnOthUnit.MaxLength = 8;
                this.columnOthCurrencyAbbrev.MaxLength = 3;
                this.columnOthCurrencyPrice.AllowDBNull = false;
                this.columnOthCurrencyAmount.AllowDBNull = false;
                this.columnIsOthForeignCurrencyControl.AllowDBNull = false;
                this.columnEstimateId.AllowDBNull = false;
                this.columnLabCurrencyConversionFactor.AllowDBNull = false;
                this.columnMatCurrencyConversionFactor.AllowDBNull = false;
                this.columnSubCurrencyConversionFactor.AllowDBNull = false;
                this.columnEqpCurrencyConversionFactor.AllowDBNull = false;
                this.columnOthCurrencyConversionFactor.AllowDBNull = false;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            public SelfPerformRow NewSelfPerformRow() {
                return ((SelfPerformRow)(this.NewRow()));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new SelfPerformRow(builder);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            protected override global::System.Type GetRowType() {
                return typeof(SelfPerformRow);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            protected override void OnRowChanged(DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.SelfPerformRowChanged != null)) {
                    this.SelfPerformRowChanged(this, new SelfPerformRowChangeEvent(((SelfPerformRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            protected override void OnRowChanging(DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.SelfPerformRowChanging != null)) {
                    this.SelfPerformRowChanging(this, new SelfPerformRowChangeEvent(((SelfPerformRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            protected override void OnRowDeleted(DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.SelfPerformRowDeleted != null)) {
                    this.SelfPerformRowDeleted(this, new SelfPerformRowChangeEvent(((SelfPerformRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            protected override void OnRowDeleting(DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.SelfPerformRowDeleting != null)) {
                    this.SelfPerformRowDeleting(this, new SelfPerformRowChangeEvent(((SelfPerformRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            public void RemoveSelfPerformRow(SelfPerformRow row) {
                this.Rows.Remove(row);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
                global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
                global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
                EstimateDB ds = new EstimateDB();
                global::System.Xml.Schema.XmlSchemaAny any1 = new global::System.Xml.Schema.XmlSchemaAny();
                any1.Namespace = "http://www.w3.org/2001/XMLSchema";
                any1.MinOccurs = new decimal(0);
                any1.MaxOccurs = decimal.MaxValue;
                any1.ProcessContents = global::System.Xml.Schema.XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any1);
                global::System.Xml.Schema.XmlSchemaAny any2 = new global::System.Xml.Schema.XmlSchemaAny();
                any2.Namespace = "urn:schemas-microsoft-com:xml-diffgram-v1";
                any2.MinOccurs = new decimal(1);
                any2.ProcessContents = global::System.Xml.Schema.XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any2);
                global::System.Xml.Schema.XmlSchemaAttribute attribute1 = new global::System.Xml.Schema.XmlSchemaAttribute();
                attribute1.Name = "namespace";
                attribute1.FixedValue = ds.Namespace;
                type.Attributes.Add(attribute1);
                global::System.Xml.Schema.XmlSchemaAttribute attribute2 = new global::System.Xml.Schema.XmlSchemaAttribute();
                attribute2.Name = "tableTypeName";
                attribute2.FixedValue = "SelfPerformDataTable";
                type.Attributes.Add(attribute2);
                type.Particle = sequence;
                global::System.Xml.Schema.XmlSchema dsSchema = ds.GetSchemaSerializable();
                if (xs.Contains(dsSchema.TargetNamespace)) {
                    global::System.IO.MemoryStream s1 = new global::System.IO.MemoryStream();
                    global::System.IO.MemoryStream s2 = new global::System.IO.MemoryStream();
                    try {
                        global::System.Xml.Schema.XmlSchema schema = null;
                        dsSchema.Write(s1);
                        for (global::System.Collections.IEnumerator schemas = xs.Schemas(dsSchema.TargetNamespace).GetEnumerator(); schemas.MoveNext(); ) {
                            schema = ((global::System.Xml.Schema.XmlSchema)(schemas.Current));
                            s2.SetLength(0);
                            schema.Write(s2);
                            if ((s1.Length == s2.Length)) {
                                s1.Position = 0;
                                s2.Position = 0;
                                for (; ((s1.Position != s1.Length) 
                                            && (s1.ReadByte() == s2.ReadByte())); ) {
                                    ;
                                }
                                if ((s1.Position == s1.Length)) {
                                    return type;
                                }
                            }
                        }
                    }
                    finally {
                        if ((s1 != null)) {
                            s1.Close();
                        }
                        if ((s2 != null)) {
                            s2.Close();
                        }
                    }
                }
                xs.Add(dsSchema);
                return type;
            }
        }
        
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        [global::System.Serializable()]
        [XmlSchemaProvider("GetTypedTableSchema")]
        public partial class SpreadsheetFilterDataTable : TypedTableBase<SpreadsheetFilterRow> {
            
            private global::System.Data.DataColumn columnId;
            
            private global::System.Data.DataColumn columnUserName;
            
            private global::System.Data.DataColumn columnName;
            
            private global::System.Data.DataColumn columnDescription;
            
            private global::System.Data.DataColumn columnExpression;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            public SpreadsheetFilterDataTable() {
                this.TableName = "SpreadsheetFilter";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            internal SpreadsheetFilterDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                    this.Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace)) {
                    this.Namespace = table.Namespace;
                }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            protected SpreadsheetFilterDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                    base(info, context) {
                this.InitVars();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            public global::System.Data.DataColumn IdColumn {
                get {
                    return this.columnId;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            public global::System.Data.DataColumn UserNameColumn {
                get {
                    return this.columnUserName;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            public global::System.Data.DataColumn NameColumn {
                get {
                    return this.columnName;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            public global::System.Data.DataColumn DescriptionColumn {
                get {
                    return this.columnDescription;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            public global::System.Data.DataColumn ExpressionColumn {
                get {
                    return this.columnExpression;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            public SpreadsheetFilterRow this[int index] {
                get {
                    return ((SpreadsheetFilterRow)(this.Rows[index]));
                }
            }
            
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            public event SpreadsheetFilterRowChangeEventHandler SpreadsheetFilterRowChanging;
        }
    }
}

#pragma warning restore 1591
