using System;

namespace renlaVio.Bridge.Core.Model
{
    /// <summary>
    /// What changed in a submitted assignment; single bits so changes combine.
    /// </summary>
    [Flags]
    public enum AssignmentChangeType
    {
        None = 0,
        Edited = 1,
        Resource = 2,
        PrimaryTko = 4,
        SecondaryTko = 8,
        TkoVarValueChange = 16,
        ReferenceValueChange = 32,
        TkoAdditionOrDeletion = 64,
        NotesModified = 128
    }
}
