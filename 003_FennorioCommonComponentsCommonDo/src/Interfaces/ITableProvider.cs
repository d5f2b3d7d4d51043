namespace Fennorio.CommonComponents.CommonDomain.Interfaces
{
    using BusinessObjects;
    using System.Data;

    /// <summary>
    /// PANDA data table interface
    /// </summary>
    public interface ITableProvider
    {
        /// <summary>
        /// Gets the default data.
        /// </summary>
        /// <param name="sectionTable">The section table.</param>
        /// <param name="columnMappings">The column mappings.</param>
        /// <returns>The data set containing the table and the hospital</returns>
        DataSet GetDefaultData(SectionTableBag sectionTable, DataRow[] columnMappings);

        /// <summary>
        /// Updates the stored data.
        /// </summary>
        /// <param name="newData">The new data to be stored.</param>
        /// <param name="author">The author.</param>
        /// <param name="job">The job.</param>
        /// <param name="columnMappings">The column mappings.</param>
        void Update(DataRow newData, UserBag author, JobBag job, DataRow[] columnMappings);
    }
}
