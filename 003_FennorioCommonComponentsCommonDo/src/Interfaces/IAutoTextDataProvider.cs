using System;
using System.Collections.Generic;
using Fennorio.CommonComponents.CommonDomain.BusinessObjects;

namespace Fennorio.CommonComponents.CommonDomain.Interfaces
{
/// <summary>
/// Provides IData access methods for autotexts of any category.
/// Standardizes the access and control of autotexts 
/// </summary>
    public interface IAutoTextDataProvider : IService, IDisposable
    {
        /// <summary>
        /// Adds/Updates/Delete autotexts
        /// </summary>
        /// <param name="autotexts">autotexts to be updated</param>
        void UpdateAutotexts(List<AutotextBag> autotexts);
        /// <summary>
        /// Gets the autotexts.
        /// </summary>
        List<AutotextBag> GetAutotexts();
        /// <summary>
        /// Department autotexts come back as a separate DepartmentAutotextBag list, keyed by
        /// department and author, not through GetAutotexts.
        /// </summary>
        List<DepartmentAutotextBag> GetDepartmentAutotexts(int departmentKey, int authorKey);
    }
}
