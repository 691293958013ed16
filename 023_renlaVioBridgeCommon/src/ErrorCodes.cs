/*
 * Error and warning codes as string constants; each value equals its field name, so a code can be
 * reported or compared by that text.
 */
using System;

namespace renlaVio.Bridge.Common
{
    public class ErrorCodes
    {
        public const String E001 = "E001";
        public const String E002 = "E002";
        public const String E003 = "E003";
        public const String E004 = "E004";
        public const string TkoError = "TkoError";
        public const string ResError = "ResError";
        public const String E051 = "E051";
        /// <summary>
        /// W068 and E068 share a number but differ in their first letter, so they are separate
        /// codes.
        /// </summary>
        public const string W068 = "W068";
        public const string E068 = "E068";
        public const string E083 = "E083";
        public const string E088 = "E088";
        public const string E089 = "E089";
        public const string InvalidPassVariable = "InvalidPassVariable";
        public const string InvalidUnit = "InvalidUnit";
        public const string InvalidSecondaryMeasurementTag = "InvalidSecondaryMeasurementTag";
        public const string AutoAssignSecondaryMeasurementDisabled = "AutoAssignSecondaryMeasurementDisabled";
        public const string SecondaryMeasurementLinkFailed = "SecondaryMeasurementLinkFailed";
    }
}
