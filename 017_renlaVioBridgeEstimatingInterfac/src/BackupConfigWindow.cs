namespace renlaVio.Bridge.EstimatingInterface
{
    using System;
    using System.Windows.Controls;
    using renlaVio.Domain;

    /// <summary>
    /// Base class for user controls that provide a UI for the configuration of a backup.
    /// </summary>
    public abstract class BackupConfigWindow : UserControl, IRStreamable
    {
        /// <summary>Determines whether or not the configuration provided by this window is valid.</summary>
        /// <param name="error">Will contain an error description when the return value is false.</param>
        /// <returns>True if the configuration provided by this window is valid; false otherwise.</returns>
        public abstract bool IsValid(out string error);

        /// <summary>
        /// Gets the backup configuration defined by the content of the window.
        /// </summary>
        /// <returns>A configuration reflecting the contents of the UI.</returns>
        public abstract BackupConfig GetBackupConfiguration();

        /// <summary>Signals cancellation of the backup configuration.</summary>
        public virtual void Cancel()
        {
        }

        /// <summary>
        /// Incoming data stream.
        /// </summary>
        /// <param name="reader">Read stream to use.</param>
        public virtual void StreamIn(RStrmIn reader)
        {
            // Throws unless a derived window overrides this, so streaming a panel in only works
            // for subclasses that supply their own implementation. Overrides of StreamIn and
            // StreamOut should be written together so both directions stay symmetric.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Outgoing data stream.
        /// </summary>
        /// <param name="writer">Write stream to use.</param>
        public virtual void StreamOut(RStrmOut writer)
        {
            // Throws unless overridden, like StreamIn. A caller streaming a panel out must hold a
            // subclass that overrides this, or expect NotSupportedException.
            throw new NotSupportedException();
        }
    }
}
