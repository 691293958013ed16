/*
 * Property identifiers valued 0 and 1 by declaration order; reordering changes them.
 */
namespace renlaVio.Bridge.Core.DataAccess
{
    internal enum AssignEstItemProperty
    {
        Id,
        Asgn
    }
}
