/*
 * Collects the words, spell-checked words, answers and batches of one dictation, and links words
 * to answers and answers to batches by searching these lists.
 */
using System;
using System.Collections.Generic;
using Fennorio.Atlas.CommonComponents.SpeechServerInterface;

namespace Fennorio.CommonComponents.CommonDomain.SREntities
{
	/// <summary>
	/// This class encapsulates the definition of a Dictation document that will be returned to clients of the Speech Server
	/// </summary>
	[Serializable]
	public class RecognitionContents
	{
		public string UnclearDictationMarker { get; private set; }

		public List<RecognizedWord> AllRecognizedWords
		{
			get;
		} = new List<RecognizedWord>();
		
		public List<RecognizedWord> SpellCheckedWords
		{
			get;
		} = new List<RecognizedWord>();

		public List<RecognitionAnswer> AllRecognitionAnswers
		{
			get;
		} = new List<RecognitionAnswer>();

		public List<RecognitionBatch> AllRecognitionBatches
		{
			get;
		} = new List<RecognitionBatch>();

		public RecognitionContents(string unclearDictationMarkerToUse)
		{
			UnclearDictationMarker = unclearDictationMarkerToUse;
		}

		public RecognitionAnswer GetAnswerForWord(RecognizedWord word, Guid answerKey)
		{
			// Returns the first answer, in list order, whose Key equals answerKey or whose text
			// range contains the word's range; an answer at 10 of length 20 covers a word at 12 of
			// length 5. Returns null when none match.
			return AllRecognitionAnswers.Find(x => x.Key == answerKey || (word.TextPosition >= x.TextPosition && word.TextPosition + word.TextLength <= x.TextPosition + x.TextLength));
		}

		public RecognitionBatch GetBatchForAnswer(RecognitionAnswer answer)
		{
			// Matches on SessionId only, so the first batch added for that session is returned.
			return AllRecognitionBatches.Find(x => x.SessionId == answer.SessionId);
		}
	}
}
