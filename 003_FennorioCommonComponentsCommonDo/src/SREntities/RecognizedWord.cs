/*
 * Represents a recognized word with its original and final text, its spell-check details and its
 * positions, and can format itself for tracing or copy itself.
 */
using System;
using Fennorio.Atlas.CommonComponents.SpeechServerInterface;

namespace Fennorio.CommonComponents.CommonDomain.SREntities
{
	[Serializable]
	public class RecognizedWord : BaseTipRecognitionEntity
	{
		public string OriginalWord { get; set; }

		/// <summary>
		/// Text of the recognized word.
		/// </summary>
		public string FinalWord { get; set; }

		public WordResult WordResult { get; set; }

		public Guid SplitGroupKey { get; set; }

		public string SpellCheckMessage { get; set; }

		public bool WasReplaced { get; set; }

		public RecognizedWord()
		{
			// Each new word gets its own group key.
			this.SplitGroupKey = Guid.NewGuid();
		}

		public override string ToString()
		{
			return string.Format("s:{0}, t:{1}-{2}, a:{3}-{4} [{5}]",
				SessionId,
				TextPosition,
				TextPosition + TextLength,
				AudioPosition.HasValue ? AudioPosition.Value.TotalSeconds.ToString() : "null",
				!AudioPosition.HasValue || !AudioDuration.HasValue ? "null" : (AudioPosition.Value.TotalSeconds + AudioDuration.Value.TotalSeconds).ToString(),
				OriginalWord);
		}

		public RecognizedWord Clone()
		{
			// The copy is shallow, so it keeps the same SplitGroupKey and shares the same
			// WordResult object.
			return (RecognizedWord)MemberwiseClone();
		}
	}
}
