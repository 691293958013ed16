namespace renlaVio.Bridge.Application
{
    /// <summary>
    /// Message bus tokens shared by the controllers and view models.
    /// </summary>
    public static class MessageTokens
    {
        public const string AssignmentCancelled = "AssignmentCancelled";
    }
}
