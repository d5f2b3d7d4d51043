using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;

namespace Fennorio.CommonComponents.CommonDomain.Helpers
{
    public class DatabaseHelper
    {
        /// <summary>
        /// Seconds allowed for the whole bulk copy before SqlBulkCopy gives up.
        /// </summary>
        private const int BULK_COPY_TIMEOUT = 90;

        /// <summary>
        /// Performs bulk insert into a database from a DataTable in memory.
        /// This method only supports SQL server backend.
        /// </summary>
        public static void PerformBulkCopy(DataTable table, string connectionString)
        {
            SqlBulkCopy bulkcopy = new SqlBulkCopy(connectionString);
            bulkcopy.BulkCopyTimeout = BULK_COPY_TIMEOUT;
            foreach(DataColumn dtCol in table.Columns)
            {
                // Columns are mapped by name, so the destination table needs a column with the
                // same name for each DataTable column.
                bulkcopy.ColumnMappings.Add(dtCol.ColumnName, dtCol.ColumnName);
            }
            // The DataTable's TableName is used as the destination table name.
            bulkcopy.DestinationTableName = table.TableName;
            try
            {
                // The write runs on the caller's thread, so errors from WriteToServer are traced
                // here and reach the caller.
                bulkcopy.WriteToServer(table);
            }
            catch(Exception e)
            {
                Trace.TraceError("Error trying to perform BulkCopy. Details: " + e.ToString());
                throw;
            }
            finally
            {
                bulkcopy.Close();
            }
        }
    }
}
