using System;

namespace Fennorio.CommonComponents.CommonDomain.SREntities
{
	/// <summary>
	/// This class is a container for the data that will be returned to the SpeechServerToolkit client
	/// </summary>
	[Serializable]
	public class RecognitionAnswer : BaseRecognitionEntity
	{
		public RecognitionResult PrimaryResult { get; set; }

		public DateTime CreationUtcTime { get; set; }
		public int SequenceNumber { get; set; }
		public string Lexicon { get; set; }

		private bool hasChanges;
		public bool HasChanges { get { return hasChanges; } set { hasChanges = value; } }

		public string OriginalText { get; set; }
		public TimeSpan? OriginalRelativeAudioPosition { get; set; }
		public TimeSpan? OriginalAudioDuration { get; set; }

		/// <summary>
		/// Constructor for RecognitionAnswer that sets default values
		/// </summary>
		public RecognitionAnswer()
		{
			// Initializations
			CreationUtcTime = DateTime.UtcNow;
		}

		public override string ToString()
		{
			// Text range as start-end, and audio range in seconds; the end is "null" unless both
			// position and duration are set.
			return string.Format("s:{0}, t:{1}-{2}, a:{3}-{4}",
				SessionId,
				TextPosition,
				TextPosition + TextLength,
				AudioPosition.HasValue ? AudioPosition.Value.TotalSeconds.ToString() : "null",
				!AudioPosition.HasValue || !AudioDuration.HasValue ? "null" : (AudioPosition.Value.TotalSeconds + AudioDuration.Value.TotalSeconds).ToString());
		}

		/// <summary>
		/// A shallow copy, so PrimaryResult and its word and command lists are shared with the
		/// original.
		/// </summary>
		public RecognitionAnswer Clone()
		{
			return (RecognitionAnswer)MemberwiseClone();
		}
	}
}
