/*
 * Wraps one entity for a view and exposes its Key and State. Replacing the wrapped entity raises
 * change notifications for every property. Given null, the constructor creates a fresh T marked
 * Added, so the view model can stand for a new record.
 */
using System;

namespace Fennorio.CommonComponents.CommonDomain
{
    public class BaseEntityViewModel<T> : BaseViewModel where T : BaseEntity
    {
        protected T wrappedEntity;
        public T WrappedEntity
        {
            get
            {
                return this.wrappedEntity;
            }
            set
            {
                this.wrappedEntity = value;
                this.RaiseAllPropertiesChanged();
            }
        }
        public Guid EntityKey
        {
            get
            {
                return this.wrappedEntity.Key;
            }
            set
            {
                this.wrappedEntity.Key = value;
            }
        }
        public EntityStateEnum EntityState
        {
            get
            {
                return this.wrappedEntity.State;
            }
            set
            {
                this.wrappedEntity.State = value;
            }
        }

        public BaseEntityViewModel(T wrappedEntity)
        {
            if (wrappedEntity == null)
            {
                // Activator needs T to have a public parameterless constructor.
                this.wrappedEntity = (T)System.Activator.CreateInstance(typeof(T));
                this.wrappedEntity.State = EntityStateEnum.Added;
            }
            else
            {
                this.wrappedEntity = wrappedEntity;
            }

            // The hook receives the argument as passed, so it gets null when a new entity was
            // created. It runs from this base constructor, before the body of any derived
            // constructor.
            this.OnConstructing(wrappedEntity);
        }

        protected virtual void OnConstructing(T wrappedEntity)
        {
        }
    }
}
