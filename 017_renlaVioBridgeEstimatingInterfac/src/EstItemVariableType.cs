namespace renlaVio.Bridge.EstimatingInterface
{
    /// <summary>
    /// Read and Write the variable for this assignment from/to database.
    /// </summary>
    public enum EstItemVariableType
    {
        //Don't change the enumeration values
        //i.e.
        //Checkbox is 0
        //LookUp is 1
        //Text is 2
        //because, these values are stored into the database as Integers
        Checkbox,
        /// <summary>
        /// The integer values 0, 1 and 2 are stored in the database, so members must not be
        /// reordered.
        /// </summary>
        LookUp,
        Text
    }
}
