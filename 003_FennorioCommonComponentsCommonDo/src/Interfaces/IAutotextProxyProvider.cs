using System;
using System.Collections.Generic;
using Fennorio.CommonComponents.CommonDomain.BusinessObjects;
using System.Collections.ObjectModel;

namespace Fennorio.CommonComponents.CommonDomain.Interfaces
{
    /// <summary>
    /// Provides proxied setup and control abilities for an autotext requests
    /// Standardizes the control of autotexts 
    /// </summary>
    public interface IAutotextProxyProvider : IProxyService, IService, IDisposable
    {
        /// <summary>
        /// The collection is observable, so bound views track changes as autotexts are added,
        /// updated or deleted through UpdateAutotexts.
        /// </summary>
        ObservableCollection<AutotextBag> Autotexts { get; }

        /// <summary>
        /// Adds/Updates/Delete autotexts
        /// </summary>
        /// <param name="autotexts">autotexts to be updated</param>
        void UpdateAutotexts(IEnumerable<AutotextBag> autotexts);
    }
}
