namespace renlaVio.Bridge.DorriVia
{
    /// <summary>
    /// Where an edited saved pass of an assembly assignment now lives: its position and sequence
    /// id, the position of its editable copy, and whether that copy has been made. The SQL engine's
    /// class of this name is internal to its assembly.
    /// </summary>
    internal class PassRevisionInfo
    {
        public int ActualPassIndex { get; set; }
        public int NewPassIndex { get; set; }
        public bool IsNew { get; set; }
        public int ActualPassSequenceId { get; set; }
    }
}
