using System;
using System.Collections.Generic;
using Fennorio.CommonComponents.CommonDomain.BusinessObjects;

namespace Fennorio.CommonComponents.CommonDomain.Interfaces
{
    /// <summary>
    /// Provides IData access methods for autocommands of any category.
    /// Standardizes the access and control of autocommands 
    /// </summary>
    public interface IAutocommandDataProvider : IService, IDisposable
    {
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
        /// <summary>
        /// Loads autocommands of the specified categories, to be used in the specified inheritance (for said categories).
        /// </summary>
        List<AutocommandBag> GetAutocommands(AutocommandBag.CommandCategory category, int inheritanceKey);
    }
}
