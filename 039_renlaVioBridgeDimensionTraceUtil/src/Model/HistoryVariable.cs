/*
 * Describes one variable carried in trace history, with its takeoff type, order, visibility and
 * mapping flags, and reads or writes four of these through the keyword stream. StreamIn and
 * StreamOut share HistoryVariableKeywordArray, so each keyword's numeric id and its written name
 * both come from the HistoryVariableProperty enum. Only VariableName, Order, TakeoffVariableType
 * and DefaultValueExists are persisted; the remaining flags live only in memory.
 */
using System.Linq.Expressions;
using renlaVio.Domain;
using renlaVio.Bridge.Core.Model;
// ReSharper disable once CheckNamespace

namespace renlaVio.Bridge.DimensionTraceUtility.Core.Model
{
    public class
        HistoryVariable : ModelBase, IRStreamable
    {
        /// <summary>
        /// Member order fixes the ids 0 to 3 and ToString supplies the keyword names, so renaming
        /// or reordering members changes what is written and which keywords existing streams match.
        /// </summary>
        public enum HistoryVariableProperty { Vnm, OId, Typ, Dfe } 
        /// <summary>
        /// Shared by reading and writing; StreamOut walks RKwdCollection of this map, so each entry
        /// gets one write.
        /// </summary>
        public static RKwdMap HistoryVariableKeywordArray = new RKwdMap(new RKwd[] { new RKwd((int)HistoryVariableProperty.Vnm, HistoryVariableProperty.Vnm.ToString()), new RKwd((int)HistoryVariableProperty.OId, HistoryVariableProperty.OId.ToString()), new RKwd((int)HistoryVariableProperty.Typ, HistoryVariableProperty.Typ.ToString()), new RKwd((int)HistoryVariableProperty.Dfe, HistoryVariableProperty.Dfe.ToString()) });
        private bool _displayVariableStatus;

        /// <summary>
        /// The type defaults to DimensionVariable, and that value stays if a stream carries no Typ
        /// entry.
        /// </summary>
        public HistoryVariable()
        {
            TakeoffVariableType = TakeoffVariableType.DimensionVariable;
        }
        /// <summary>
        ///     Hide variable 
        /// </summary>
        public bool Hide { get; set; }

        public bool IsFromGenericTrace { get; set; }

        public bool IsDataType1 { get; set; }

        public int Order { get; set; }

        public bool DefaultValueExists { get; set; }

        public TakeoffVariableType TakeoffVariableType { get; set; }

        public string VariableName { get; set; }

        public bool AllowOverrideDefaultValue { get; set; }

        /// <summary>
        ///     DisplayVariableStatus true display other false display with grey background
        /// </summary>
        public bool DisplayVariableStatus { get => _displayVariableStatus;
            set
            {
                _displayVariableStatus = value;
                // Uses the lambda form of the notification, so the property name comes from the
                // expression rather than a string literal.
                RaisePropertyChanged(() => DisplayVariableStatus);
            }
        }

        /// <summary>
        /// IsRequired Is required mapping history variable to destination variable
        /// </summary>
        public bool IsRequired { get; set; }

        #region Implementation of IRStreamable

        /// <summary>
        ///     Deserializes instance from stream
        /// </summary>
        public void StreamIn(RStrmIn reader)
        {
            // Consumes keywords until MoveNext returns false; each matched id reads exactly one
            // value of the type StreamOut writes for it.
            while (reader.MoveNext())
            {
                switch (reader.GetPropertyId(HistoryVariableKeywordArray))
                {
                    case (int)HistoryVariableProperty.Vnm:
                        VariableName = reader.ReadString();
                        break;
                    case (int)HistoryVariableProperty.OId:
                        Order = reader.ReadInteger();
                        break;
                    case (int)HistoryVariableProperty.Typ:
                        // Single-letter codes: E gives ExtensionVariable, W gives WbsCode, and any
                        // other string, including the D that StreamOut writes, gives
                        // DimensionVariable.
                        var takeoffVaraibleType = reader.ReadString();
                        if (takeoffVaraibleType == "E")
                            TakeoffVariableType = TakeoffVariableType.ExtensionVariable;
                        else if (takeoffVaraibleType == "W")
                            TakeoffVariableType = TakeoffVariableType.WbsCode;
                        else
                            TakeoffVariableType = TakeoffVariableType.DimensionVariable;
                        break;
                    case (int)HistoryVariableProperty.Dfe:
                        DefaultValueExists = reader.ReadBoolean();
                        break;
                }
            }
        }

        /// <summary>
        ///     Serializes instance to stream
        /// </summary>
        public void StreamOut(RStrmOut writer)
        {
            // One write per keyword in the map; with four entries and four matching cases, each
            // persisted property is written once.
            foreach(var  wobject in HistoryVariableKeywordArray.RKwdCollection)
            {
                var propName = wobject.Name;
                var  objProperty = wobject.Id;
                switch (objProperty)
                {
                    case (int)HistoryVariableProperty.Vnm:
                        writer.WriteString(propName,VariableName);
                        break;
                    case (int)HistoryVariableProperty.OId:
                        writer.WriteInteger(propName,Order);
                        break;
                    case (int)HistoryVariableProperty.Typ:
                        // Reverse of the read mapping: any type other than ExtensionVariable or
                        // WbsCode is written as D, so it reads back as DimensionVariable.
                        var takeoffVariableType = string.Empty;
                        if (TakeoffVariableType == TakeoffVariableType.ExtensionVariable)
                            takeoffVariableType = "E";
                        else if (TakeoffVariableType == TakeoffVariableType.WbsCode)
                            takeoffVariableType = "W";
                        else
                            takeoffVariableType = "D";
                        writer.WriteString(propName, takeoffVariableType);
                        break;
                    case (int)HistoryVariableProperty.Dfe:
                        writer.WriteBoolean(propName,DefaultValueExists);
                        break;
                    default:
                        break;
                }
            }
        }

        #endregion
    }
}
