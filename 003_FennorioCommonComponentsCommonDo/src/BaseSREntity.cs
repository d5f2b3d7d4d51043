/*
 * A serializable base that gives each instance a new Guid Key, without BaseEntity's state or key
 * equality.
 */
using System;

namespace Fennorio.CommonComponents.CommonDomain
{
    [Serializable]
    public class BaseSREntity
    {
        public virtual Guid Key { get; set; }

        public BaseSREntity() : base()
        {
            this.Key = Guid.NewGuid();
        }
    }
}
