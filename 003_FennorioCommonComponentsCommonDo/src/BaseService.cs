using Fennorio.CommonComponents.CommonDomain.Interfaces;
using System;

namespace Fennorio.CommonComponents.CommonDomain
{
    /// <summary>
    /// Base of the services: names the interface the service serves, which is also the name its
    /// endpoints are reached under.
    /// </summary>
    public abstract class BaseService<I> : IService where I : IService
    {
        public Type ServiceInterface
        {
            get { return typeof(I); }
        }

        protected string ServiceName
        {
            get { return typeof(I).Name; }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public virtual void Dispose(bool disposing)
        {
        }
    }
}
