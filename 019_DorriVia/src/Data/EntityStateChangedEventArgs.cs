using System;

namespace DorriVia.Data
{
    /// <summary>
    /// Tells which state an entity left and which it entered.
    /// </summary>
    public sealed class EntityStateChangedEventArgs : EventArgs
    {
        public EntityStateChangedEventArgs(EntityState previousEntityState, EntityState newEntityState)
        {
            PreviousEntityState = previousEntityState;
            NewState = newEntityState;
        }

        public EntityState PreviousEntityState { get; }

        public EntityState NewState { get; }
    }
}
