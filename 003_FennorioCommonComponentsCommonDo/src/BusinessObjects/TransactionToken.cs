using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Fennorio.CommonComponents.CommonDomain.BusinessObjects
{
  ///<summary>
  /// Keeps track of a series of calls made to the server to narrow down a large result set of relevant results in the UI.
  ///</summary>    
  [DataContract]
  public class TransactionToken
  {
    [DataContract]
    public struct FilterCriteria
    {
      [DataMember]
      public string Field;
      [DataMember]
      public string Filter;
      //no defaults
    }

    #region fields

    [DataMember]
    public Guid TransactionID { get; set; }
    
    [DataMember]
    public Guid SessionID { get; set; }

    /// <summary>
    /// Position is the starting row of the current page within the full result set.
    /// </summary>
    [DataMember]
    public int Position { get; set; }              //default 0

    [DataMember]
    public string Sort { get; set; }

    /// <summary>
    /// PageSize is the number of rows to return per call. 0 asks for all rows or the server
    /// default.
    /// </summary>
    [DataMember]
    public int PageSize { get; set; }              //total number of rows returned.  0 indicates all rows or default PageSize on the server.

    [DataMember]
    public int ResultSetSize { get; set; }

    /// <summary>
    /// Each entry pairs a field name with its filter text. The criteria are carried to the server
    /// with the token.
    /// </summary>
    [DataMember]
    public List<FilterCriteria> Filter { get; set; }

    #endregion

  }
}
