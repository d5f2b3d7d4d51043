/*
 * Describes one user account: identity and name parts, permission and feature flags, speech
 * settings, and the user's lexicons, carried through DataContract serialization. The display
 * strings FullName, FormalName, Name and Stamp are rebuilt from the name parts on every read,
 * skipping empty parts. ActiveLexiconPath falls back to the default lexicon's path the first time
 * it is read empty, and ActiveLexicon finds the lexicon with that path. The static CurrentUser
 * holds one instance shared across the process.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Xml.Serialization;
using Fennorio.CommonComponents.CommonDomain.Types;
using System.Threading;
using System.CodeDom.Compiler;

namespace Fennorio.CommonComponents.CommonDomain.BusinessObjects
{
  [CLSCompliant(true)]
  [DataContract]
  public class UserBag : BagBase
  {
    /// <summary>
    /// Starts as an empty list so a new instance can be queried at once. DataContractSerializer
    /// does not run field initializers, so after deserialization the list stays null if the member
    /// is absent; DefaultLexicon and ActiveLexicon both handle null.
    /// </summary>
    List<LexiconBag> lexicons = new List<LexiconBag>();
    string activeLexiconPath;

    [DataMember]
    public string Key { get; set; }

    [DataMember]
    public string ID { get; set; }

    [DataMember]
    public string FirstName { get; set; }

    [DataMember]
    public string LastName { get; set; }

    [DataMember]
    public string Title { get; set; }

    [DataMember]
    public string Specialty { get; set; }

    [XmlIgnore]
    public string FullName
    {
      // Title, FirstName and LastName are joined by single spaces, and empty parts are skipped
      // without leaving extra spaces. Title "Dr.", FirstName "Ann" and an empty LastName give "Dr.
      // Ann"; all empty gives "".
      get
      {
        StringBuilder sb = new StringBuilder();
        if (!String.IsNullOrEmpty(Title))
          sb.Append(Title);

        if (!String.IsNullOrEmpty(FirstName))
        {
          if (sb.Length > 0)
            sb.Append(" ");
          sb.Append(FirstName);
        }

        if (!String.IsNullOrEmpty(LastName))
        {
          if (sb.Length > 0)
            sb.Append(" ");

          sb.Append(LastName);
        }

        return sb.ToString();
      }
    }

    [XmlIgnore]
    public string FormalName
    {
      // Gives "Last, First", for example "Lee, Ann". With only one part present there is no comma:
      // just "Ann" or "Lee".
      get
      {
        StringBuilder sb = new StringBuilder();

        if (!String.IsNullOrEmpty(LastName))
          sb.Append(LastName);

        if (!String.IsNullOrEmpty(FirstName))
        {
          if (sb.Length > 0) sb.Append(", ");
          sb.Append(FirstName);
        }

        return sb.ToString();
      }
    }

    [XmlIgnore]
    public string Name
    {
      // The same joining rule as FullName, but without the Title.
      get
      {
        StringBuilder sb = new StringBuilder();
        if (!String.IsNullOrEmpty(FirstName))
          sb.Append(FirstName);

        if (!String.IsNullOrEmpty(LastName))
        {
          if (sb.Length > 0)
            sb.Append(" ");

          sb.Append(LastName);
        }

        return sb.ToString();
      }
    }

    [DataMember]
    public bool PromptForSign { get; set; }

    [DataMember]
    public string SpeechProcessingID { get; set; }

    [DataMember]
    public string SignOffPassword { get; set; }

    ///<summary>
    /// What software package is in use for processing the speech file
    /// None: when no processing will be done OR when handling Non-audio (Voice Recorder)
    ///</summary>
    [DataMember]
    public SpeechProcessingUserTypes SpeechProcessingUserType { get; set; }

    [DataMember]
    public bool ForceSpellcheckOnComplete { get; set; }

    [DataMember]
    public bool SubscriberFlag { get; set; }

    [DataMember]
    public bool AllowPrintFlag { get; set; }

    [DataMember]
    public bool AllowReturnReport { get; set; }

    [DataMember]
    public bool AllowEditTranscribedJobs { get; set; }

    [DataMember]
    public bool CoSignerFlag { get; set; }

    [DataMember]
    public string AlternateID { get; set; }

    [DataMember]
    public bool ManualSubjectEntryFlag { get; set; }

    [DataMember]
    public bool DisableDistributionUI { get; set; }

    [DataMember]
    public bool HideDemographicCreationMsg { get; set; }

    [DataMember]
    public bool HidePatientVisits { get; set; }

    [DataMember]
    public bool AllowTextFormatting { get; set; }

    [DataMember]
    public bool CopyReportLocalFlag { get; set; }

    [DataMember]
    public bool AllowFinalize { get; set; }

    [DataMember]
    public List<LexiconBag> Lexicons
    {
      get { return lexicons; }
      set { lexicons = value; }
    }

    public LexiconBag DefaultLexicon
    {
      get
      {
        if (Lexicons == null)
          return null;

        // The first lexicon flagged IsDefault, or null when none is flagged.
        return Lexicons.FirstOrDefault<LexiconBag>(a => a.IsDefault);
      }
    }

    public string ActiveLexiconPath
    {
      get
      {
        // The first read with an empty path stores the default lexicon's path in the field. Later
        // changes to which lexicon is the default do not move it until the path is cleared to null
        // or empty.
        if (String.IsNullOrEmpty(activeLexiconPath) && DefaultLexicon != null)                  
          ActiveLexiconPath = DefaultLexicon.Path;                  

        return activeLexiconPath;
      }
      set { activeLexiconPath = value; }
    }

    public LexiconBag ActiveLexicon
    {
      // Reading ActiveLexiconPath first fills the field, so the match below compares against the
      // possibly defaulted path. The result is null when no lexicon has that path.
      get
      {
        // Without lexicons there is no active lexicon, whatever path is stored.
        if (ActiveLexiconPath != null && Lexicons != null)
          return Lexicons.FirstOrDefault<LexiconBag>(l => l.Path == activeLexiconPath);
        return null;
      }
    }

    [DataMember]
    public string Email { get; set; }

    /// <summary>
    /// Spell out speech processing options supported by Fennorio.
    /// </summary>
    public enum SpeechProcessingUserTypes
    {
      /// <summary>
      /// None is the zero value, so a user whose type was never set reads as None.
      /// </summary>
      None = 0,
      SpeechMagic = 1,
      Dragon = 2,
      FennorioDictation = 3,
      FennorioVR = 4,
      MicrosoftSpeech = 5,
      DragonMedical = 6
    }
    /// <summary>
    /// Static, so it is shared by all threads and is not part of any serialized UserBag.
    /// </summary>
    public static UserBag CurrentUser { get; set; }      
    
    [XmlIgnore]
    public string Stamp
    {
      get
      {

        // The full name is followed by the short date and short time in the current thread's
        // culture, for example "Dr. Ann Lee 3/1/2024 2:05 PM" in en-US. An empty FullName leaves a
        // leading space.
        return FullName + " " + DateTime.Now.ToString("d", Thread.CurrentThread.CurrentCulture) + " " + DateTime.Now.ToString("t", Thread.CurrentThread.CurrentCulture);

      }
    }    
    
    /// <summary>
    /// This flag has no [DataMember] attribute and is also marked [XmlIgnore], so neither
    /// serializer carries it.
    /// </summary>
    [XmlIgnore]
    public bool DisplayPatientNamesAsURL { get; set; }

    [DataMember]
    public bool UseBackgroundSR { get; set; }

    [DataMember]
    public bool WarnDuplicateNames { get; set; }

    /// <summary>
    /// Spell out supported speech file format options.
    /// </summary>
    public enum SpeechVoiceFormat
    {
      None = 0,
      PCM8 = -1, //old PCM8 kept for backward-compatibility
      PCM11 = 2,
      PCM16 = 4
    }

    [DataMember]
    public bool IsBatchSignOffUser { get; set; }

    [DataMember]
    public SpeechVoiceFormat AudioFormat { get; set; }

    [DataMember]
    public bool DisableSubmit { get; set; }

    [DataMember]
    public bool AllowSubmitWithoutVoice { get; set; }

    [DataMember]
    public bool AllowInstantDictation { get; set; }

    [DataMember]
    public bool AllowCreateAuthors { get; set; }

    [DataMember]
    public bool AllowAddAccessions { get; set; }

    [DataMember]
    public bool AllowAttachments { get; set; }

    [DataMember]
    public bool AllowSignWithoutPIN { get; set; }

    [DataMember]
    public bool AllowLateCorrection { get; set; }

    [DataMember]
    public bool EnableGesphar { get; set; }

    [DataMember]
    public bool EnableeREQ { get; set; }

    [DataMember]
    public bool EnableAudioWithDragon { get; set; }    
  }


}
