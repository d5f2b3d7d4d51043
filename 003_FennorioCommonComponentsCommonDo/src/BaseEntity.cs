/*
 * Base for serializable domain entities, each identified by a Guid Key created in the constructor,
 * with a State that ResetState returns to Unchanged. Clone makes a shallow copy that shares the
 * same Key, so the clone equals the original and hashes alike.
 */
using System;

namespace Fennorio.CommonComponents.CommonDomain
{
    /// <summary>
    /// Equality and the hash code are by Key.
    /// </summary>
    [Serializable]
    public abstract class BaseEntity
    {
        public virtual Guid Key { get; set; }
        public virtual EntityStateEnum State { get; set; }

        public virtual bool HasChanges
        {
            get
            {
                // Reports no changes unless a subclass overrides it.
                return false;
            }
        }

        public BaseEntity() : base()
        {
            this.Key = Guid.NewGuid();
        }

        public virtual void ResetState()
        {
            this.State = EntityStateEnum.Unchanged;
        }

        public virtual T Clone<T>(bool alsoCloneState) where T : BaseEntity
        {
            // MemberwiseClone copies fields, so any referenced objects are shared between the
            // original and the clone.
            var clone = (T)this.MemberwiseClone();

            if (!alsoCloneState)
                clone.ResetState();

            return clone;
        }

        public override bool Equals(object obj)
        {
            // Non-entities, null included, fall back to reference equality, so null is never equal
            // to an entity.
            if (!(obj is BaseEntity))
                return base.Equals(obj);

            return (obj as BaseEntity).Key == this.Key;
        }

        public override int GetHashCode()
        {
            // Entities with equal Keys land in the same hash bucket.
            return this.Key.GetHashCode();
        }
    }
}
