using System;

namespace Fennorio.CommonComponents.CommonDomain.SREntities
{
	[Serializable]
	public class RecognitionBatch : BaseSREntity
	{
		/// <summary>
		/// Timeout value; its unit is not stated here.
		/// </summary>
		public const int TIMEOUT_VALUE = 60;

		/// <summary>
		/// Yielded length of the audio that was used to generate these answers (not including what we already have)
		/// </summary>
		public TimeSpan AudioPosition { get; set; }

		/// <summary>
		/// The latest information received in the outside world about the audio position. This will be used if the
		/// execution is cut short (e.g. in case of an erasure of the correcion window).
		/// 
		/// (This is needed because when the erasure happens, the AudioPosition might be brought back to a lower value. 
		/// And we need to have the high value in case we need to delete an audio sample.)
		/// </summary>
		public TimeSpan? LastKnownAudioPosition { get; set; }

		/// <summary>
		/// The text position where the next result will be inserted
		/// </summary>
		public int NextAnswerTextPosition { get; set; }

		/// <summary>
		/// Used to access the text contents while it is being generated
		/// </summary>
		public int OriginalTextPosition { get; set; }

		/// <summary>
		/// Identifier of the parent session
		/// </summary>
		public Guid SessionId { get; set; }

		/// <summary>
		/// Used to set the AudioPosition in the expected range
		/// </summary>
		public TimeSpan AudioOffsetForNextResults { get; set; }

		/// <summary>
		/// UTC time of the latest response
		/// </summary>
		public DateTime CreationUtcTime { get; private set; }

		public int LastAnswerSequenceNumber { get; set; }

		public bool IsCompletelyAnswered { get; set; }

		/// <summary>
		/// Flag indicating if the starting area of the batch was already cleaned up (i.e. audio deleted, 
		/// contents marked for deletion, etc.)
		/// </summary>
		public bool WasStartCleanedUp { get; set; }

		/// <summary>
		/// Culture corresponding to the AM and LM to be used during the processing (relevant for the multi-lingual setups)
		/// </summary>
		public string Culture { get; set; }

		public String Lexicon { get; set; }
		
		/// <summary>
		/// SubGrammar that was used for dictation on this batch
		/// </summary>
		public SubGrammarEnum SubGrammar { get; set; }
		
		/// <summary>
		/// Execution mode of this batch
		/// </summary>
		public ExecutionMode ExecutionMode { get; set; }

		public byte[] OriginalAudio { get; set; }
		
		/// <summary>
		/// A new batch starts with zero audio offset, no answers, start not cleaned up, and the
		/// default subgrammar.
		/// </summary>
		public RecognitionBatch() 
		{
			// Offset needs to be reset when we start an utterance
			AudioOffsetForNextResults = TimeSpan.FromMilliseconds(0);
			CreationUtcTime = DateTime.UtcNow;
			IsCompletelyAnswered = false;
			LastAnswerSequenceNumber = 0;
			WasStartCleanedUp = false;
			SubGrammar = SubGrammarEnum.Default;
		}

		public override string ToString()
		{
			return string.Format("s:{0}, t:{1}, a:{2}", SessionId, OriginalTextPosition, AudioPosition.TotalSeconds);
		}
	}
}
