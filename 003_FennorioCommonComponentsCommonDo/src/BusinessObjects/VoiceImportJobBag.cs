/*
 * Describes one voice import job as a serializable data contract, so every property marked
 * DataMember travels with it; GetVoiceImportJob builds an instance from a data row, and the nested
 * enums give the job's status, priority and the kind of message it carries.
 */
using System;
using System.Runtime.Serialization;
using Spe = Fennorio.Atlas.CommonComponents.SpeechServerInterface;

namespace Fennorio.CommonComponents.CommonDomain.BusinessObjects
{
  [Serializable]
  [DataContract]
  public class VoiceImportJobBag : BagBase
  {
    public enum Statuses
    {
      /// <summary>
      /// Pending is zero, so a new bag's Status defaults to Pending until it is set.
      /// </summary>
      Pending,
      InProgress,
      Finished,
      Error
    }

    public enum MessageTypes
    {
      NewJob,
      Shutdown,
      Stop
    }

    /// <summary>
    /// Invalid takes zero, so a JobPriority that is never set keeps the default Invalid rather than
    /// Normal.
    /// </summary>
    public enum Priority
    {
      //           Highest                                                                Lowest
      Invalid = 0,
      Urgent = 1,
      High = 2,
      Normal = 3
    }

    /// <summary>
    /// Delegates entirely to the base class's generic ConvertRowToBag, closed over this type.
    /// </summary>
    public static VoiceImportJobBag GetVoiceImportJob(System.Data.DataRow row)
    {
      return ConvertRowToBag<VoiceImportJobBag>(row);
    }

    [DataMember]
    public string JobKey { get; set; }

    [DataMember]
    public string JobSectionKey { get; set; }

    [DataMember]
    public string SectionName { get; set; }

    [DataMember]
    public string Context { get; set; }

    [DataMember]
    public string UserID { get; set; }

    [DataMember]
    public string LanguageID { get; set; }

    [DataMember]
    public string InputChannel { get; set; }

    [DataMember]
    public Priority JobPriority { get; set; }

    [DataMember]
    public DateTime Queued { get; set; }

    [DataMember]
    public MessageTypes MessageType { get; set; }

    [DataMember]
    public Statuses Status { get; set; }

    [DataMember]
    public UserBag.SpeechProcessingUserTypes SpeechProcessingType { get; set; }
  }
}
