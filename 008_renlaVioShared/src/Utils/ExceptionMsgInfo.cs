namespace renlaVio.Shared.Utils
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    ///     Contains all necessary information about exception message.
    /// </summary>
    [Serializable]
    public class ExceptionMsgInfo
    {
        /// <summary>
        ///     Gets or sets message buttons type.
        /// </summary>
        public MessageBoxButtons ButtonsType { get; set; }

        /// <summary>
        ///     Gets or sets message button icon type.
        /// </summary>
        public MessageBoxIcon IconType { get; set; }

        /// <summary>
        ///     Gets or sets message header.
        /// </summary>
        public string Header { get; set; }

        /// <summary>
        ///     Gets or sets information to show notify message.
        /// </summary>
        public bool IsDisplayMsg { get; set; }

        /// <summary>
        ///     Gets or sets information to transfer exception.
        /// </summary>
        public bool IsTransferException { get; set; }
    }
}
