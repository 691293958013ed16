namespace renlaVio.Bridge.DorriVia.Properties
{
    /// <summary>
    /// Strongly typed access to the engine's message texts, kept in the resources
    /// "renlaVio.Bridge.DorriVia.Properties.Messages" (Messages.resx beside this file).
    /// </summary>
    internal class Messages
    {
        private static global::System.Resources.ResourceManager _resourceManager;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                return _resourceManager ?? (_resourceManager = new global::System.Resources.ResourceManager("renlaVio.Bridge.DorriVia.Properties.Messages", typeof(Messages).Assembly));
            }
        }

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static string E001
        {
            get { return ResourceManager.GetString("E001", Culture); }
        }

        internal static string E002
        {
            get { return ResourceManager.GetString("E002", Culture); }
        }

        internal static string E003
        {
            get { return ResourceManager.GetString("E003", Culture); }
        }

        internal static string E004
        {
            get { return ResourceManager.GetString("E004", Culture); }
        }

        internal static string E005
        {
            get { return ResourceManager.GetString("E005", Culture); }
        }

        internal static string E006
        {
            get { return ResourceManager.GetString("E006", Culture); }
        }

        internal static string E010
        {
            get { return ResourceManager.GetString("E010", Culture); }
        }

        internal static string E012
        {
            get { return ResourceManager.GetString("E012", Culture); }
        }

        internal static string E013
        {
            get { return ResourceManager.GetString("E013", Culture); }
        }

        internal static string W004
        {
            get { return ResourceManager.GetString("W004", Culture); }
        }

        internal static string W005
        {
            get { return ResourceManager.GetString("W005", Culture); }
        }
    }
}
