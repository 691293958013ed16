namespace renlaVio.Bridge.CorrenlaVio
{
    /// <summary>
    /// Values are exchanged as integers, so each name must keep its number; ProjectId is zero.
    /// </summary>
    internal enum RenlaVioProjectProperty
    {
        /// <summary>
        /// Defines the ProjectId
        /// </summary>
        ProjectId = 0
    }

    /// <summary>
    /// The numbers identify a variable's kind to the other side; None is zero, so a default value
    /// reads as untyped.
    /// </summary>
    internal enum RenlaVioVariableType
    {
        /// <summary>
        /// Defines the None
        /// </summary>
        None = 0,

        /// <summary>
        /// Defines the Boolean
        /// </summary>
        Boolean = 1,

        /// <summary>
        /// Defines the Numeric
        /// </summary>
        Numeric = 2,

        /// <summary>
        /// Defines the String
        /// </summary>
        String = 3
    }
}
