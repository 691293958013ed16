/*
 * Holds one extension variable: its descriptive fields, type and value settings, required flag,
 * view strings and a set of generic-trace add-on values. Most setters raise OnPropertyChanged
 * through ModelBase so bound views refresh. Derived read-only properties turn the stored type
 * code, default value and required flag into display text. StreamIn and StreamOut move only nine
 * of the properties through the keyword stream, using the shared static keyword map. Everything
 * else, such as Type, Formula, Hide, Dec and IsRequired, must be filled by other code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using renlaVio.Bridge.Core.Model;
using renlaVio.Domain;
using System.ComponentModel;
using System.Windows;
using renlaVio.Bridge.Core;

namespace renlaVio.Bridge.DimensionTraceUtility.Core.Model
{
    /// <summary>
    /// Bindable model that can also be read from and written to the keyword-based stream through
    /// IRStreamable.
    /// </summary>
    public class ExtensionVariable : ModelBase, IRStreamable
    {
        #region Enum

        /// <summary>
        /// Each member's ordinal becomes the keyword id and its name becomes the keyword text in
        /// ExtensionVariableKeywordArray. Renaming a member changes the keyword StreamOut writes
        /// and StreamIn resolves, so existing data would no longer map to the property.
        /// </summary>
        enum ExtensionVariableProperty { Dsc, Nme, Nte, Uom, YTp, Vle, MnV, MxV, Ord};

        #endregion

        #region Properties

        /// <summary>
        /// Backing fields for the notifying properties below. _type has no change notification, and
        /// _calcByGrp is a plain int, so it defaults to 0.
        /// </summary>
        private string _type;
        private bool _hide;
        private string _description;
        private string _name;
        private int? _dec;
        private string _notes;
        private string _uom;
        private string _formula;
        private string _defaultValue;
        private string _minValue;
        private string _maxValue;
        private int _calcByGrp;
        private bool? _isRequired;

        /// <summary>
        /// Backing fields for the generic-trace add-on properties. The nullable ints stay null
        /// until something assigns them, and none of them is streamed by this class.
        /// </summary>
        private int? _projDflt;
        private string _mPTko;
        private int? _qtyTxt;
        private int? _lCol;
        private int? _lColTot;
        private int? _clrHide;
        private int? _hideUnused;
        private string _zone;
        private int? _incrementKey;
        private List<StringImageItem> _mPTkoCollection;

        #endregion

        /// <summary>
        /// Both lists are created here so callers can add items straight away. StreamIn does not
        /// touch either list.
        /// </summary>
        public ExtensionVariable() 
        {
            DropdownItemCollection = new List<DropdownItem>();
            MPTkoCollection = new List<StringImageItem>();
        }

        #region Public property

        public bool IgnoreExtensionVariable { get; set; }

        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
                OnPropertyChanged("Description");
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
                OnPropertyChanged("Name");
            }
        }


        public bool Hide
        {
            get
            {
                return _hide;
            }
            set
            {
                _hide = value;
                OnPropertyChanged("Hide");
            }
        }

        public int? Dec
        {
            get
            {
                return _dec;
            }
            set
            {
                _dec = value;
                OnPropertyChanged("Dec");
            }
        }

        public bool IsFromGenericTrace { get; set; }

        public bool IsDataType1 { get; set; }

        public string Notes
        {
            get
            {
                return _notes;
            }
            set
            {
                _notes = value;
                OnPropertyChanged("Notes");
            }
        }

        public string Uom
        {
            get
            {
                return _uom;
            }
            set
            {
                _uom = value;
                OnPropertyChanged("Uom");
            }
        }

        public string Formula
        {
            get
            {
                return _formula;
            }
            set
            {
                _formula = value;
                OnPropertyChanged("Formula");
            }
        }

        public string DefaultValue
        {
            get
            {
                return _defaultValue;
            }
            set
            {
                _defaultValue = value;
                OnPropertyChanged("DefaultValue");
            }
        }

        public string MinValue
        {
            get
            {
                 return _minValue;
            }
            set
            {
                _minValue = value;
                OnPropertyChanged("MinValue");
            }
        }

        public string MaxValue
        {
            get
            {
                return _maxValue;
            }
            set
            {
                _maxValue = value;
                OnPropertyChanged("MaxValue");
            }
        }

        public string OriginalName { get; set; }

        /// <summary>
        /// Formula variables show their formula text instead of a default value. Every other type
        /// goes through FormatValue. For example, Type "formula" with Formula "A*2" yields "A*2",
        /// whatever DefaultValue holds.
        /// </summary>
        public string FormattedDefaultValue
        {
            get
            {
                if (Type == "formula") 
                {
                    return Formula;
                }

                return FormatValue(DefaultValue);
            }
        }

        /// <summary>
        /// Null or empty input gives an empty string. A yes/no variable shows its stored boolean as
        /// checkbox text, and any other variable's value is returned unchanged.
        /// </summary>
        private string FormatValue(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }

            // This depends on IsYesNoType, which is streamed as YTp, not on Type being "boolean",
            // so the two can disagree.
            if (IsYesNoType)
            {
                bool boolValue = false;
                // bool.TryParse accepts "true" or "false" in any letter case. "True" gives
                // "Checked", "false" gives "Unchecked", and text such as "yes" or "1" fails to
                // parse and gives an empty string.
                if (bool.TryParse(value, out boolValue))
                {
                    if (boolValue == false)
                        return "Unchecked";
                    else
                        return "Checked";
                }

                return string.Empty;
            }
            else
            {
                return value.ToString();
            }
        }

        public int CalcByGrp
        {
            get
            {
                return _calcByGrp;
            }
            set
            {
                _calcByGrp = value;
                OnPropertyChanged("CalcByGrp");
            }
        }

        /// <summary>
        /// Lower-case type code compared by FormattedDefaultValue and TypeDisplayValue. It is not
        /// part of the streamed keywords.
        /// </summary>
        public string Type 
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
            }
        }

        /// <summary>
        /// Maps the five known type codes to labels. The comparison is case-sensitive, so "Number"
        /// or any unknown code, like null or empty, yields an empty string.
        /// </summary>
        public string TypeDisplayValue
        {
            get
            {
                if (!string.IsNullOrEmpty(Type))
                {
                    if (Type == "boolean")
                    {
                        return "Checkbox";
                    }
                    else if (Type == "number")
                    {
                        return "Numeric";
                    }
                    else if (Type == "text")
                    {
                        return "Text";
                    }
                    else if (Type == "formula")
                    {
                        return "Formula";
                    }
                    else if (Type == "dropdown")
                    {
                        return "Dropdown";
                    }
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Filled from the YTp keyword when streaming in, and controls checkbox formatting in
        /// FormatValue.
        /// </summary>
        public bool IsYesNoType { get; set; }

        public int Order { get; set; }

        #endregion

        #region Save

        /// <summary>
        /// One map shared by all instances. StreamIn resolves incoming keywords against it, and
        /// StreamOut walks its RKwdCollection to decide which properties to write, so a property
        /// added here also needs a case in both switches.
        /// </summary>
        private static RKwdMap ExtensionVariableKeywordArray = new RKwdMap(new[]
        {
             new RKwd((int)ExtensionVariableProperty.Dsc, ExtensionVariableProperty.Dsc.ToString()),
             new RKwd((int)ExtensionVariableProperty.Nme, ExtensionVariableProperty.Nme.ToString()),
             new RKwd((int)ExtensionVariableProperty.Nte, ExtensionVariableProperty.Nte.ToString()),
             new RKwd((int)ExtensionVariableProperty.Uom, ExtensionVariableProperty.Uom.ToString()),
             new RKwd((int)ExtensionVariableProperty.YTp, ExtensionVariableProperty.YTp.ToString()),
             new RKwd((int)ExtensionVariableProperty.Vle, ExtensionVariableProperty.Vle.ToString()),
             new RKwd((int)ExtensionVariableProperty.MnV, ExtensionVariableProperty.MnV.ToString()),
             new RKwd((int)ExtensionVariableProperty.MxV, ExtensionVariableProperty.MxV.ToString()),
             new RKwd((int)ExtensionVariableProperty.Ord, ExtensionVariableProperty.Ord.ToString())
        });

        /// <summary>
        /// Read object from stream.
        /// </summary>
        public void StreamIn(RStrmIn reader)
        {
            // Reads keyword entries until MoveNext reports no more. The order of the entries in
            // the stream does not matter, because each is dispatched by id.
            while (reader.MoveNext())
            {
                // The keyword at the reader's current position is turned into an enum id through
                // the shared map.
                int propertyId = reader.GetPropertyId(ExtensionVariableKeywordArray);
                switch (propertyId)
                {
                    case (int)ExtensionVariableProperty.Dsc:
                        Description = reader.ReadString();
                        break;

                    case (int)ExtensionVariableProperty.Nme:
                        Name = reader.ReadString();
                        break;

                    case (int)ExtensionVariableProperty.Nte:
                        Notes = reader.ReadString();
                        break;

                    case (int)ExtensionVariableProperty.Uom:
                        Uom = reader.ReadString();
                        break;

                    case (int)ExtensionVariableProperty.Ord:
                        Order = reader.ReadInteger();
                        break;

                    case (int)ExtensionVariableProperty.YTp:
                        // The YTp value sets IsYesNoType, which changes how FormattedDefaultValue
                        // shows DefaultValue.
                        IsYesNoType = reader.ReadBoolean();
                        break;

                    case (int)ExtensionVariableProperty.Vle:
                        DefaultValue = reader.ReadString();
                        break;

                    case (int)ExtensionVariableProperty.MnV:
                        MinValue = reader.ReadString();
                        break;

                    case (int)ExtensionVariableProperty.MxV:
                        MaxValue = reader.ReadString();
                        break;

                    // Keywords with no case here are skipped, so extra entries in the stream leave
                    // this object unchanged.
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Write object to stream
        /// </summary>
        public void StreamOut(RStrmOut writer)
        {
            // The write order follows the map's order: Dsc, Nme, Nte, Uom, YTp, Vle, MnV, MxV,
            // Ord. Every keyword is written on each call, including properties that are null.
            foreach (var keyword in ExtensionVariableKeywordArray.RKwdCollection)
            {
                var keywordName = keyword.Name;

                switch (keyword.Id)
                {
                    case (int)ExtensionVariableProperty.Dsc:
                        writer.WriteString(keywordName, Description);
                        break;

                    case (int)ExtensionVariableProperty.Nme:
                        writer.WriteString(keywordName, Name);
                        break;

                    case (int)ExtensionVariableProperty.Nte:
                        writer.WriteString(keywordName, Notes);
                        break;

                    case (int)ExtensionVariableProperty.Uom:
                        writer.WriteString(keywordName, Uom);
                        break;

                    case (int)ExtensionVariableProperty.Ord:
                        writer.WriteInteger(keywordName, Order);
                        break;

                    case (int)ExtensionVariableProperty.YTp:
                        writer.WriteBoolean(keywordName, IsYesNoType);
                        break;

                    case (int)ExtensionVariableProperty.Vle:
                        writer.WriteString(keywordName, DefaultValue);
                        break;

                    case (int)ExtensionVariableProperty.MnV:
                        writer.WriteString(keywordName, MinValue);
                        break;

                    case (int)ExtensionVariableProperty.MxV:
                        writer.WriteString(keywordName, MaxValue);
                        break;

                    default:
                        break;
                }
            }
        }

        #endregion

        #region User Settable Properties

        public bool DisplayVariableStatus { get; set; }

        public bool AllowOverrideDefaultValue { get; set; }

        /// <summary>
        /// Null and false both show as "No". Only an explicit true shows "Yes".
        /// </summary>
        public string IsRequiredDisplayValue
        {
            get
            {
                if (IsRequired.HasValue)
                {
                    if (IsRequired.Value)
                    {
                        return "Yes";
                    }
                }

                return "No";
            }
        }

        /// <summary>
        /// Three-valued flag: null means not set, which IsRequiredDisplayValue shows as "No".
        /// </summary>
        public bool? IsRequired
        {
            get
            {
                return _isRequired;
            }
            set
            {
                _isRequired = value;
                OnPropertyChanged("IsRequired");
            }
        }

        public bool? OldIsRequired { get; set; }

        public ThreeStates CurrentIsRequiredState { get; set; }

        /// <summary>
        /// Created empty by the constructor. A caller can replace it, including with null.
        /// </summary>
        public List<DropdownItem> DropdownItemCollection { get; set; }

        // Below public properties are for viewing only.

        public string OrderString { get; set; }

        /// <summary>
        /// These string properties are separate from the typed values above and are not kept in
        /// step with them by this class.
        /// </summary>
        public string IsRequiredString { get; set; }

        public string DefaultValueString { get; set; }

        public string MinValueString { get; set; }

        public string MaxValueString { get; set; }

        #endregion

        #region For Generic Trace Variable add ons

        /// <summary>
        /// The add-on properties below all notify on change, are not streamed, and default to null
        /// or an empty list.
        /// </summary>
        public int? ProjDflt
        {
            get
            {
                return _projDflt;
            }
            set
            {
                _projDflt = value;
                OnPropertyChanged("ProjDflt");
            }
        }

        public string MPTko
        {
            get
            {
                return _mPTko;
            }
            set
            {
                _mPTko = value;
                OnPropertyChanged("MPTko");
            }
        }

        public int? QtyTxt
        {
            get
            {
                return _qtyTxt;
            }
            set
            {
                _qtyTxt = value;
                OnPropertyChanged("QtyTxt");
            }
        }

        public int? LCol
        {
            get
            {
                return _lCol;
            }
            set
            {
                _lCol = value;
                OnPropertyChanged("LCol");
            }
        }

        public int? LColTot
        {
            get
            {
                return _lColTot;
            }
            set
            {
                _lColTot = value;
                OnPropertyChanged("LColTot");
            }
        }

        public int? ClrHide
        {
            get
            {
                return _clrHide;
            }
            set
            {
                _clrHide = value;
                OnPropertyChanged("ClrHide");
            }
        }

        public int? HideUnused
        {
            get
            {
                return _hideUnused;
            }
            set
            {
                _hideUnused = value;
                OnPropertyChanged("HideUnused");
            }
        }

        public string Zone
        {
            get
            {
                return _zone;
            }
            set
            {
                _zone = value;
                OnPropertyChanged("Zone");
            }
        }

        public int? IncrementKey
        {
            get
            {
                return _incrementKey;
            }
            set
            {
                _incrementKey = value;
                OnPropertyChanged("IncrementKey");
            }
        }

        /// <summary>
        /// Created empty by the constructor. Its setter raises no change notification, unlike most
        /// properties here.
        /// </summary>
        public List<StringImageItem> MPTkoCollection
        {
            get
            {
                return _mPTkoCollection;
            }
            set
            {
                _mPTkoCollection = value;
            }
        }

        #endregion
    }
}
