using System;
using Fennorio.CommonComponents.CommonDomain.BusinessObjects;
using System.Collections.ObjectModel;

namespace Fennorio.CommonComponents.CommonDomain.Interfaces
{
    /// <summary>
    /// Provides proxied setup and control abilities for autocommands
    /// Standardizes the control and access of autocommands 
    /// </summary>
    public interface IAutocommandProxyProvider : IProxyService, IService, IDisposable
    {

        /// <summary>
        /// The collection is observable, so bound views can react to changes. Raise its change
        /// notifications on the thread those views expect.
        /// </summary>
        ObservableCollection<AutocommandBag> Autocommands { get; }

        /// <summary>
        /// Adds an autocommand to the database.
        /// </summary>
        void CreateAutocommand(AutocommandBag autocommand);
        /// <summary>
        /// Updates an individually selected autocommand.
        /// </summary>
        /// <param name="autocommand">Autocommand to update and data that it should updated to contain.</param>
        void UpdateAutocommand(AutocommandBag autocommand);
        /// <summary>
        /// Delete and individually selected autocommand.
        /// </summary>
        void DeleteAutocommand(AutocommandBag autocommand);
    }
}
