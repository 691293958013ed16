/*
 * Maps one source variable to a destination variable, with flags for appending values and for
 * primary or secondary measurement mapping, and persists the mapping through the keyword stream.
 * StreamIn and StreamOut both go through VariableAssignmentKeywordArray. Some keywords are kept
 * for the stream layout but carry no data: Tko, DfVal, MTko and OAU are read and discarded, and
 * are written as a fixed 0 or false. ToVariableDisplayName supplies a readable label for two
 * special destination names and otherwise shows the destination name itself.
 */
using renlaVio.Domain;
using renlaVio.Bridge.Core.Model;

namespace renlaVio.Bridge.DimensionTraceUtility.Core.Model
{
    public class VariableAssignment : ModelBase,IRStreamable
    {
        /// <summary>
        /// Ids are the enum ordinals 0 to 12, except AVal, which is pinned to 16, so no member
        /// takes 13 to 15. A member added after IsS would take 13 and leave AVal at 16, while one
        /// inserted earlier would shift the ids of every member after it.
        /// </summary>
        enum BridgeAssignVariableAssignProperty { Tko, FVar, TVar, Val, FOVal, TOVal, DfVal, HasFV, MTko, OAU, TTyp, IsP, IsS, AVal = 16 };

        /// <summary>
        /// Private to this class; the keyword names are the enum member names, such as FVar and
        /// TVar.
        /// </summary>
        private static RKwdMap VariableAssignmentKeywordArray = new RKwdMap(new[]
        {
            new RKwd((int) BridgeAssignVariableAssignProperty.Tko,
                BridgeAssignVariableAssignProperty.Tko.ToString()),
            new RKwd((int) BridgeAssignVariableAssignProperty.FVar,
                BridgeAssignVariableAssignProperty.FVar.ToString()),
            new RKwd((int) BridgeAssignVariableAssignProperty.TVar,
                BridgeAssignVariableAssignProperty.TVar.ToString()),
            new RKwd((int) BridgeAssignVariableAssignProperty.Val,
                BridgeAssignVariableAssignProperty.Val.ToString()),
            new RKwd((int) BridgeAssignVariableAssignProperty.FOVal,
                BridgeAssignVariableAssignProperty.FOVal.ToString()),
            new RKwd((int) BridgeAssignVariableAssignProperty.TOVal,
                BridgeAssignVariableAssignProperty.TOVal.ToString()),
            new RKwd((int) BridgeAssignVariableAssignProperty.DfVal,
                BridgeAssignVariableAssignProperty.DfVal.ToString()),
            new RKwd((int) BridgeAssignVariableAssignProperty.HasFV,
                BridgeAssignVariableAssignProperty.HasFV.ToString()),
            new RKwd((int) BridgeAssignVariableAssignProperty.MTko,
                BridgeAssignVariableAssignProperty.MTko.ToString()),
            new RKwd((int) BridgeAssignVariableAssignProperty.OAU,
                BridgeAssignVariableAssignProperty.OAU.ToString()),
            new RKwd((int) BridgeAssignVariableAssignProperty.TTyp,
                BridgeAssignVariableAssignProperty.TTyp.ToString()),
            new RKwd((int) BridgeAssignVariableAssignProperty.IsP,
                BridgeAssignVariableAssignProperty.IsP.ToString()),
            new RKwd((int) BridgeAssignVariableAssignProperty.IsS,
                BridgeAssignVariableAssignProperty.IsS.ToString()),
            new RKwd((int) BridgeAssignVariableAssignProperty.AVal,
                BridgeAssignVariableAssignProperty.AVal.ToString())
        });

        private string _fromVariableName;

        /// <summary>
        /// Not streamed and raises no notification; it lives only in memory.
        /// </summary>
        public int Index { get; set; }

        private bool _appendedVariableValue;

        public bool AppendVariableValue
        {
            get { return _appendedVariableValue; }
            set
            {
                _appendedVariableValue = value;
                OnPropertyChanged("AppendVariableValue");
            }
        }

        public string FromVariableName
        {
            get => _fromVariableName;
            set
            {
                _fromVariableName = value;
                OnPropertyChanged("FromVariableName");
            }
        }


        private string _toVariableName;

        public string ToVariableName
        {
            get => _toVariableName;
            set
            {
                _toVariableName = value;
                OnPropertyChanged("ToVariableName");
            }
        }

        private string _toVariableDisplayName;

        public string ToVariableDisplayName
        {
            get
            {
                // Falls back to the raw name when no label is set: ToVariableName "Length" with no
                // display name shows "Length", while "#Notes#" labelled by StreamIn shows "Notes".
                if (string.IsNullOrEmpty(_toVariableDisplayName))
                    return _toVariableName;
                return _toVariableDisplayName;
            }
            set
            {
                _toVariableDisplayName = value;
                OnPropertyChanged("ToVariableName");
            }
        }


        /// <summary>
        /// These flags and counts, like Index, are neither read nor written by the stream.
        /// </summary>
        public bool DefaultValueExists { get; set; }

        public bool MissingTkoVariable { get; set; }

        public bool IsOverridenInFullAutoSubmission { get; set; }

        public int AppendItemDescriptionRepeatCount { get; set; }

        public int RepeatCount { get; set; }

        public string TakeoffObjectType { get; set; }

        public bool MappedToSecondaryMeasurement { get; set; }

        public bool MappedToPrimaryMeasurement { get; set; }


        #region Implementation of IRStreamable

        /// <summary>
        ///     Deserializes instance from stream
        /// </summary>
        public void StreamIn(RStrmIn reader)
        {
            // Notifications are switched off while properties are assigned from the stream and
            // switched back on after the loop.
            NotifyOnPropertyChange = false;
            while (reader.MoveNext())
            {
                // Each keyword resolves to an id from the map; ids with no case, such as FOVal and
                // TOVal, fall to default and nothing is read for them.
                switch (reader.GetPropertyId(VariableAssignmentKeywordArray))
                {
                    case (int)BridgeAssignVariableAssignProperty.Tko:
                        // Tko is consumed and discarded so the reader moves past its integer;
                        // StreamOut always writes 0 for it.
                        var _ = reader.ReadInteger();
                        break;
                    case (int)BridgeAssignVariableAssignProperty.FVar:
                        FromVariableName = reader.ReadString();
                        break;
                    case (int)BridgeAssignVariableAssignProperty.TVar:
                        ToVariableName = reader.ReadString();
                        // Two special destination names get readable labels; any other name leaves
                        // ToVariableDisplayName unset, so it shows ToVariableName.
                        if (ToVariableName == "#Description#")
                        {
                            ToVariableDisplayName = "Assembly SSheet Desc";
                        }
                        else if (ToVariableName == "#Notes#")
                        {
                            ToVariableDisplayName = "Notes";
                        }
                        break;
                    case (int)BridgeAssignVariableAssignProperty.Val:
                        break;
                    case (int)BridgeAssignVariableAssignProperty.DfVal:
                        // DfVal, MTko and OAU are read only to advance the reader; the results are
                        // discarded, and StreamOut writes false for each.
                        reader.ReadBoolean();
                        break;
                    case (int)BridgeAssignVariableAssignProperty.HasFV:
                        var _HasFV = reader.ReadBoolean();

                        break;
                    case (int)BridgeAssignVariableAssignProperty.MTko:
                        reader.ReadBoolean();
                        break;
                    case (int)BridgeAssignVariableAssignProperty.OAU:
                        reader.ReadBoolean();
                        break;
                    // AVal is matched by id 16, so its position in the switch does not matter.
                    case (int)BridgeAssignVariableAssignProperty.AVal:
                        AppendVariableValue = reader.ReadBoolean();
                        break;
                    case (int)BridgeAssignVariableAssignProperty.TTyp:
                        TakeoffObjectType = reader.ReadString();
                        break;
                    case (int)BridgeAssignVariableAssignProperty.IsP:
                        // The primary and secondary flags are read independently, so a stream may
                        // set both.
                        MappedToPrimaryMeasurement = reader.ReadBoolean();
                        break;
                    case (int)BridgeAssignVariableAssignProperty.IsS:
                        MappedToSecondaryMeasurement = reader.ReadBoolean();
                        break;
                    default:
                        break;
                }
            }
            // Restored only after every keyword has been consumed.
            NotifyOnPropertyChange = true;
        }

        /// <summary>
        ///     Serializes instance to stream
        /// </summary>
        public void StreamOut(RStrmOut writer)
        {
            // Walks every keyword in the map and writes those that have a case; FOVal and TOVal
            // have no case here or in StreamIn, so they fall to default and are never written.
            foreach (var writeObject in VariableAssignmentKeywordArray.RKwdCollection)
            {
                var strPropName = writeObject.Name;
                // The id selects the case, and the name is passed to the writer as the keyword, so
                // each value is tagged with its enum member's name.
                var enmProperty = writeObject.Id;
                switch (enmProperty)
                {
                    case (int) BridgeAssignVariableAssignProperty.Tko:
                        //Tko not used anymore
                        writer.WriteInteger(strPropName, 0);
                        break;
                    case (int) BridgeAssignVariableAssignProperty.FVar:
                        writer.WriteString(strPropName, FromVariableName);
                        break;
                    case (int) BridgeAssignVariableAssignProperty.TVar:
                        writer.WriteString(strPropName, ToVariableName);
                        break;
                    case (int) BridgeAssignVariableAssignProperty.Val:
                        //Do not write
                        break;
                    case (int) BridgeAssignVariableAssignProperty.DfVal:
                        // Written as false regardless of DefaultValueExists, and StreamIn discards
                        // the value when it reads it back.
                        writer.WriteBoolean(strPropName, false);
                        break;
                    case (int) BridgeAssignVariableAssignProperty.HasFV:
                        //Do not write
                        break;
                    case (int) BridgeAssignVariableAssignProperty.MTko:
                        writer.WriteBoolean(strPropName, false);
                        break;
                    case (int) BridgeAssignVariableAssignProperty.OAU:
                        writer.WriteBoolean(strPropName, false);
                        break;
                    case (int) BridgeAssignVariableAssignProperty.TTyp:
                        writer.WriteString(strPropName, TakeoffObjectType);
                        break;
                    case (int) BridgeAssignVariableAssignProperty.IsP:
                        writer.WriteBoolean(strPropName, MappedToPrimaryMeasurement);
                        break;
                    case (int) BridgeAssignVariableAssignProperty.IsS:
                        writer.WriteBoolean(strPropName, MappedToSecondaryMeasurement);
                        break;
                    case (int)BridgeAssignVariableAssignProperty.AVal:
                        // Round-trips with the AVal case in StreamIn, which assigns
                        // AppendVariableValue.
                        writer.WriteBoolean(strPropName, AppendVariableValue);
                        break;
                    default:
                        break;
                }
            }
        }

        #endregion
    }
}
