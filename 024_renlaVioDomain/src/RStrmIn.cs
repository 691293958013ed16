using System;
using System.ComponentModel;

namespace renlaVio.Domain {
    /// <summary>
    /// Parsing API for streamed QM data
    /// </summary>
    public abstract class RStrmIn {
        public enum Error {
            None, KwdSrch, Object, Syntax, Incmplt, UnclsDblQt, UnclsIdent,
            UnclsCmt, BadChr, LineLong, NoOpen, ObjClose, ObjOpen
        };
        private readonly RErrorSet _errorSet = new RErrorSet();
        protected RStrmDat Data = new RStrmDat(); // Actual value being returned

        public int NestCount { get; protected set; } // Nesting level in object (readers view unknown nesting as 0)
        public bool IsObject { get; protected set; } // Is current element an object
        /// <summary>
        /// Settable by callers so that a reader can be told to stop; AddError also sets it for
        /// terminating errors.
        /// </summary>
        public bool Terminated { get; set; } // Ask reader to terminate, returned false from MoveNext

        public string PropertyName { get; protected set; } // Name of this property, meaningless if within an array
        public int ErrorCount {
            get {
                return _errorSet.ErrorCount;
            }
        }

        protected RStrmIn() {
            NestCount = 0;
            IsObject = false;
            Terminated = false;
        }

        public abstract bool MoveNext();

        /// <summary>
        /// Return data type of current property (or object)
        /// </summary>
        public RStrmDat.DatType GetDataType() {
            return Data.Type;
        }
        /// <summary>
        /// Return property name as Id using given map.
        /// </summary>
        public int GetPropertyId(RKwdMap map) {
            return map.GetId(PropertyName);
        }
        public int GetPropertyId(RKwd[] arrKwd) {
            int seq = 0;
            return GetPropertyId(arrKwd, ref seq);
        }
        public int GetPropertyId(RKwd[] arrKwd, ref int seq) {
            int id = -1;
            // Any recorded error makes every property lookup return -1, the same value as a name
            // that is not found.
            if (ErrorCount == 0) {
                RKwd rkwd = RKwd.Find(arrKwd, this.PropertyName, ref seq);
                if (rkwd != null) {
                    id = rkwd.Id;
                }
            }
            return id;
        }
        /// <summary>
        /// A negative nestCnt is relative to the current depth, so -1 means "leave the current
        /// level". Returns the number of MoveNext calls made.
        /// </summary>
        public int PropSkipLevel(int nestCnt) {
            int seqCnt = 0;
            if (nestCnt < 0) {
                nestCnt += this.NestCount;
            }
            // Terminated is checked on each step so that a reader that stops or fails cannot leave
            // this loop spinning.
            while ((this.NestCount > nestCnt) && (!this.Terminated)) {
                seqCnt++;
                this.MoveNext();
            }
            return seqCnt;
        }
        /// <summary>
        /// Obtain a leading boolean value as a rvalue - Assert: MoveNext has been done.
        /// </summary>
        /// <returns>Boolean value read, or the value read converted [number == 0 ? false : true]</returns>
        public bool ReadBoolean() {
            bool bRval = false;
            if (this.IsObject) {
                // Asking an object for a value is recorded as a non-terminating error, and it also
                // makes later Read calls return defaults until ClearError is called.
                AddError(Error.Object, "Data requested for Object", false);
            } else if (this.ErrorCount == 0) {
                bRval = this.Data.ReadBoolean();
            }
            return bRval;
        }
        public System.Nullable<System.DateTime> ReadDateTime() {
            if (this.IsObject) {
                AddError(Error.Object, "Data requested for Object", false);
            } else if (this.ErrorCount == 0) {
                return Data.ReadDateTime();
            }
            return null;
        }
        /// <summary>
        /// Obtain a leading double rvalue - Assert: MoveNext has been done.
        /// </summary>
        /// <returns>double (or number converted to double) data type or 0.0 if error</returns>
        public double ReadDouble() {
            double dblRval = 0.0;
            if (this.IsObject) {
                AddError(Error.Object, "Data requested for Object", false);
            } else if (this.ErrorCount == 0) {
                dblRval = this.Data.ReadDouble();
            }
            return dblRval;
        }
        /// <summary>
        /// Read an Identifier data type - Assert: MoveNext has been done.
        /// </summary>
        /// <returns>Identifier value as a string</returns>
        public string ReadIdent() {
            string rval = "";
            if (this.IsObject) {
                AddError(Error.Object, "Data requested for Object", false);
            } else if ((this.ErrorCount == 0) && (this.Data.Type == RStrmDat.DatType.Ident)) {
                rval = this.Data.ReadString();
            }
            return rval;
        }
        /// <summary>
        /// Obtain a leading Integer value as a rvalue - Assert: MoveNext has been done.
        /// </summary>
        /// <returns>Integer value read, or the value read cast to integer (eg, double .234 ==> 0)</returns>
        public int ReadInteger() {
            int intRval = 0;
            if (this.IsObject) {
                AddError(Error.Object, "Data requested for Object", false);
            } else if (this.ErrorCount == 0) {
                intRval = this.Data.ReadInteger();
            }
            return intRval;
        }
        /// <summary>
        /// Obtain a leading string rvalue - Assert: MoveNext has been done.
        /// </summary>
        /// <returns>String (or identifier) data type value, or empty string if error</returns>
        public string ReadString() {
            string rval = "";
            if (this.IsObject) {
                AddError(Error.Object, "Data requested for Object", false);
            } else if (this.ErrorCount == 0) {
                rval = this.Data.ReadString();
            }
            return rval;
        }
        /// <summary>
        /// Read a Token data type - Assert: MoveNext has been done.
        /// </summary>
        /// <returns>Token value as a string</returns>
        public string ReadToken() {
            string rval = "";
            if (this.IsObject) {
                AddError(Error.Object, "Data requested for Object", false);
            } else if ((this.ErrorCount == 0) && (this.Data.Type == RStrmDat.DatType.Token)) {
                rval = this.Data.ReadToken();
            }
            return rval;
        }
        /// <summary>
        /// Skip the entire Object that is current.
        /// If not an Object, assume first property is the desired.
        /// </summary>
        public void SkipObject() {
            if (this.IsObject) {
                this.PropSkipLevel(-1);
            }
        }
        /// <summary>
        /// Add entry in error recording code for this {_innerIn} instance.
        /// </summary>
        /// <param name="errnum">Number for this error</param>
        /// <param name="text">Text for added error</param>
        /// <param name="bTerminate">(optional) Indicate whether terminates parsing - Assert: default==true</param>
        public void AddError(Error errnum, string text, bool bTerminate = true) {
            string pos = GetPosition();
            RError.Flag flags = bTerminate ? RError.Flag.Terminate : RError.Flag.None;
            _errorSet.AddError((int)errnum, text, flags, pos);
            // OR-assignment keeps an earlier termination in place even when a later error does not
            // terminate.
            this.Terminated |= bTerminate;
        }
        /// <summary>
        /// Clear error information prior to calling {AddError}
        /// This might need changed to allow multiple errors for one token.
        /// </summary>
        public void ClearError() {
            _errorSet.Clear();
        }
        /// <summary>
        /// Get error message from the {_innerIn} instance.
        /// </summary>
        /// <param name="idx">(optional) Error index (number of errors can be seen via {ErrorCount})</param>
        /// <returns>String of error message if error present; otherwise, an empty string</returns>
        public string GetErrorDescription(int idx=0) {
            RError rerr = _errorSet.GetError(idx);
            return (rerr != null) ? rerr.Description : "";
        }
        /// <summary>
        /// Get error number from the {_innerIn} instance.
        /// </summary>
        /// <param name="idx">(optional) Error index (number of errors can be seen via {ErrorCount})</param>
        /// <returns>Integer error number if error present; otherwise, -1</returns>
        public int GetErrorNumber(int idx=0) {
            RError rerr = _errorSet.GetError(idx);
            return (rerr != null) ? rerr.Number : -1;
        }
        /// <summary>
        /// Get error position (or empty string) associated with error.
        /// </summary>
        /// <param name="idx">(optional) Error index (number of errors can be seen via {ErrorCount})</param>
        /// <returns>Positional information describing cause for error</returns>
        public string GetErrorPosition(int idx=0) {
            RError rerr = _errorSet.GetError(idx);
            return (rerr != null) ? rerr.Position : "";
        }
        public virtual string GetPosition() {
            return ""; // Default...
        }
    }

    // ==========================================================================
    // RStrmDat class
    // ==========================================================================
    /// <summary>
    /// Storage class for handling of QM data streams.
    /// </summary>
    public class RStrmDat {
        public enum DatType { Bool, Int, Double, Ident, String, DateTime, Token, Other };

        private int _intData;
        private double _dblData;
        private string _strData;

        //------------------------------------------
        /// <summary>
        /// ctor for RStrmDat
        /// </summary>
        public RStrmDat() {
            Type = DatType.Other;
            _intData = 0;
            _dblData = 0.0;
            _strData = "";
        }

        //------------------------------------------
        /// <summary>
        /// copyctor for RStrmDat
        /// </summary>
        /// <param name="datSrc">Source RStrmDat instance</param>
        public RStrmDat(RStrmDat datSrc) {
            Type = datSrc.Type;
            _intData = datSrc._intData;
            _dblData = datSrc._dblData;
            _strData = datSrc._strData;
        }
        public DatType Type { get; private set; }
        public void Init(RStrmDat datSrc) {
            Type = datSrc.Type;
            _intData = datSrc._intData;
            _dblData = datSrc._dblData;
            _strData = datSrc._strData;
        }
        public bool ReadBoolean() {
            bool rval = false;
            // Only Bool, Int and Double map to true or false; every other type gives false.
            switch (Type) { // Note: We don't cast strings to Boolean
                case DatType.Bool:
                case DatType.Int:
                    rval = (_intData != 0);
                    break;
                case DatType.Double:
                    rval = (_dblData != 0.0);
                    break;
                default: // We don't convert dates, Idents, strings, etc., to boolean
                    break; // Falls out as false...
            }
            return rval;
        }
        public System.Nullable<System.DateTime> ReadDateTime() {
            if (Type == DatType.Double) {
                string str = _dblData.ToString(System.Globalization.CultureInfo.InvariantCulture);
                // With the invariant culture an exact zero prints as "0", so a zero timestamp
                // reads as no date.
                if ((String.IsNullOrEmpty(str)) || (str == "0"))
                    return null;
                double seconds;
                if (Double.TryParse(_dblData.ToString(System.Globalization.CultureInfo.InvariantCulture), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds)) {
                    // The stored double is seconds since 1970-01-01; for example, 86400 gives
                    // 1970-01-02. The DateTime has an unspecified Kind, not UTC.
                    System.DateTime epoch = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
                    return epoch.AddSeconds(seconds);
                }
            }
            return null;
        }
        public double ReadDouble() {
            double rval = 0.0;
            switch (Type) {
                case DatType.Bool:
                case DatType.Int:   rval = _intData;  break;
                case DatType.Ident:
                case DatType.String: rval = Convert.ToDouble(_strData);  break;
                case DatType.Double:    rval = _dblData;  break;
                default:  break; // Falls out as 0.0...
            }
            return rval;
        }
        public int ReadInteger() {
            int rval = 0;
            switch (Type) {
                case DatType.Bool:
                case DatType.Int:   rval = _intData;  break;
                case DatType.Ident:
                case DatType.String: rval = Convert.ToInt32(_strData);  break;
                // The cast truncates toward zero, so 2.9 gives 2 and -2.9 gives -2.
                case DatType.Double:    rval = (int) _dblData;  break; // Note: NO rounding
                default:  break; // Falls out as 0...
            }
            return rval;
        }
        public string ReadString() {
            string rval = "";
            switch (Type) {
                case DatType.Ident:
                case DatType.String:
                case DatType.Token:
                    rval = _strData;
                    break;
                default: /* Other, Double, Bool, Int - NOT converted to string */
                    break; // Falls out as an empty string...
            }
            return rval;
        }
        public string ReadToken() {
            string rval = "";
            DatType type = Type;
            if (type == DatType.Token) {
                rval = _strData;
            }
            return rval;
        }
        /// <summary>
        /// Set a RStrmIn data item to an appropriate state.
        /// </summary>
        /// <param name="type">New data type</param>
        public void SetDataType(DatType type) {
            // Resets every slot, unlike the Write methods, which change only the slot for their
            // own type and leave the others stale.
            this.Type = type;
            _intData = 0;
            _dblData = 0.0;
            _strData = "";
        }
        public void WriteBoolean(bool data) {
            this.Type = DatType.Bool;
            _intData = data ? 1 : 0;
        }
        public void WriteDouble(double data) {
            this.Type = DatType.Double;
            _dblData = data;
        }
        public void WriteIdent(string data) {
            this.Type = DatType.Ident;
            _strData = data;
        }
        public void WriteInteger(int data) {
            this.Type = DatType.Int;
            _intData = data;
        }
        public void WriteString(string data) {
            this.Type = DatType.String;
            _strData = data;
        }
        public void WriteToken(string data) {
            this.Type = DatType.Token;
            _strData = data;
        }
    }
}
