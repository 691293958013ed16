namespace renlaVio.Bridge.DorriVia.SQL
{
    /// <summary>
    /// The helper.
    /// </summary>
    public class Helper
    {
        #region Static Methods

        /// <summary>
        /// The create item id.
        /// </summary>
        /// <param name="phase">
        /// The phase.
        /// </param>
        /// <param name="itemCode">
        /// The item code.
        /// </param>
        /// <returns>
        /// The System.String.
        /// </returns>
        public static string CreateItemId(string phase, string itemCode)
        {
            // Joins phase and item with "|", so "03" and "10" give "03|10"; GetPhase and
            // GetItemCode split on that character.
            return string.Format("{0}|{1}", phase, itemCode);
        }

        /// <summary>
        /// The create assembly id.
        /// </summary>
        /// <param name="assembly">
        /// The assembly.
        /// </param>
        /// <returns>
        /// The System.String.
        /// </returns>
        public static string CreateAssemblyId(string assembly)
        {
            // Assembly ids are the assembly code itself, unchanged.
            return assembly;
        }

        /// <summary>
        /// The get phase.
        /// </summary>
        /// <param name="id">
        /// The id.
        /// </param>
        /// <returns>
        /// The System.String.
        /// </returns>
        public static string GetPhase(string id)
        {
            // Text before the first "|"; an id with no "|" returns the whole id.
            return id.Split('|')[0];
        }

        /// <summary>
        /// The get item code.
        /// </summary>
        /// <param name="id">
        /// The id.
        /// </param>
        /// <returns>
        /// The System.String.
        /// </returns>
        public static string GetItemCode(string id)
        {
            // Needs at least one "|"; an id without it throws IndexOutOfRangeException.
            return id.Split('|')[1];
        }

        #endregion
    }
}
