using System;

namespace DorriVia.Data.SqlClient {
    // holds the state needed to rollback if the database write fails
    internal sealed class EntityWriteInfo : IEquatable<EntityWriteInfo>
    {
        // the entity tracked for rollback
        internal Entity Entity { get; set; }

        // the rollback needed to undo what we just did.
        internal object RollbackData { get; set; }

        public bool Equals(EntityWriteInfo obj)
        {
            if (obj == null) throw new ArgumentNullException(nameof(obj));
            // Equality is by reference to the same Entity instance, so two records for
            // equal-valued but distinct entities stay separate; RollbackData is ignored.
            return ReferenceEquals(Entity, obj.Entity);
        }

        public override bool Equals(object obj) {
            var other = obj as EntityWriteInfo;
            return other != null  && Equals(other);
        }

        public override int GetHashCode() {
            // Throws if Entity is null.
            return Entity.GetHashCode();
        }
    }
}
