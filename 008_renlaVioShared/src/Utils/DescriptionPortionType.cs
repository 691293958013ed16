namespace renlaVio.Shared.Utils
{
    /// <summary>
    ///     Hold info about types of object which can be provided as description
    /// </summary>
    public enum DescriptionPortionType
    {
        /// <summary>
        ///     Native object name
        /// </summary>
        NativeObjectName,

        /// <summary>
        ///     First level object name
        /// </summary>
        FirstTreeLevel,

        /// <summary>
        ///     Second level object name
        /// </summary>
        SecondTreeLevel,

        /// <summary>
        ///     Custom user name
        /// </summary>
        CustomUserDescription = int.MaxValue //Very important to always be at the end
    }
}
