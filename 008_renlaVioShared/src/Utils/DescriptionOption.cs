namespace renlaVio.Shared.Utils
{
    /// <summary>
    ///     Sets who final description
    /// </summary>
    public enum DescriptionOption
    {
        /// <summary>
        ///     Will be use native object name
        /// </summary>
        NativeName,

        /// <summary>
        ///     Will be use parent group name
        /// </summary>
        ParentGrouName,

        /// <summary>
        ///     Will be use connection of parent group and native name in brackets
        /// </summary>
        ParentGrouAndNativeName,

        /// <summary>
        ///     Will be use custom description
        /// </summary>
        CustomDescription
    }
}
