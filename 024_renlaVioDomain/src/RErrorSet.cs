/*
 * Collects RError records in a private list, in the order they are added. The AddError overloads
 * that take values build the record through RError's constructors, so those records carry New.
 */
using System;
using System.Collections.Generic;

namespace renlaVio.Domain
{
    public class RErrorSet
    {
        public int ErrorCount { get { return _errors.Count; } }

        /// <summary>
        /// The given object itself is stored, so later changes to it show in the set. Duplicates
        /// are kept.
        /// </summary>
        public void AddError(RError rerror)
        {
            _errors.Add(rerror);
        }
        public void AddError(int number, string desc, RError.Flag flags, string pos)
        {
            _errors.Add(new RError(number, desc, flags, pos));
        }
        public void AddError(int number, RError.Flag flags, string pos, string format, params object[] args)
        {
            _errors.Add(new RError(number, flags, pos, format, args));
        }
        public void Clear()
        {
            _errors.Clear();
        }
        /// <summary>
        /// An index outside 0..ErrorCount-1 returns null instead of throwing.
        /// </summary>
        public RError GetError(int idx)
        {
            RError rerror = null;

            if (idx >= 0 && idx < ErrorCount)
                rerror = _errors[idx];

            return rerror;
        }
        public String GetErrorDescription(int idx, ref int number, ref RError.Flag flag, ref String pos)
        {
            // For an out-of-range index it returns "" and leaves the ref arguments unchanged. For
            // example, idx 2 with ErrorCount 2 returns "".
            if(idx < 0 || idx >= ErrorCount)
                return "";

            RError rerror = _errors[idx];
            number = rerror.Number;
            flag   = rerror.Flags;
            pos    = rerror.Position;
            return rerror.Description;
        }

        private readonly List<RError> _errors = new List<RError>();
    }
}
