/*
 * Holds one error record: a number, a combinable set of flags, a description and a position
 * string. Every constructor except the copy constructor, and Init as well, adds Flag.New to the
 * flags, so a fresh or re-initialised record is always marked New.
 */
using System;

namespace renlaVio.Domain
{
    public class RError
    {
        /// <summary>
        /// Each named flag is a single bit, so flags combine with |. All covers the low 16 bits,
        /// and None is zero.
        /// </summary>
        public enum Flag { None = 0, Critical = 0x0001, New = 0x0002, Duplicate = 0x0004, Terminate = 0x0008, All = 0xffff };

        /// <summary>
        /// Description and Position stay null here.
        /// </summary>
        public RError()
        {
            Number = 0;
            Flags  = Flag.New;
        }
        public RError(int number, string desc)
        {
            Number = number;
            Flags  = Flag.New;

            Description = desc;
        }
        public RError(int number, string desc, Flag flags, string pos)
        {
            Number      = number;
            // The OR keeps the caller's bits and adds New. For example, Critical (0x0001) becomes
            // 0x0003.
            Flags       = flags | Flag.New;
            Description = desc;
            Position    = pos;
        }
        public RError(int number, Flag flags, string pos, string format, params object[] args)
        {
            Number      = number;
            Flags       = flags | Flag.New;
            // string.Format throws FormatException if the format refers to more arguments than are
            // passed.
            Description = string.Format(format, args);
            Position    = pos;
        }
        /// <summary>
        /// Flags are copied unchanged, without adding New, so a copy matches its source exactly;
        /// errSrc must not be null.
        /// </summary>
        public RError(RError errSrc)
        {
            Number      = errSrc.Number;
            Flags       = errSrc.Flags;
            Description = errSrc.Description;
            Position    = errSrc.Position;
        }

        public int Number { get; set; }
        public Flag Flags { get; set; }
        public String Description { get; set; }
        public String Position { get; set; }

        public void Init(int number, string desc, Flag flags, string pos)
        {
            Number      = number;
            Flags       = flags | Flag.New;
            Description = desc;
            Position    = pos;
        }
        public void SetDescription(string format, params object[] args)
        {
            Description = string.Format(format, args);
        }
    }
}
