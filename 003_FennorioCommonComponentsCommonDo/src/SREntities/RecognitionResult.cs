/*
 * Holds one recognition result: a confidence fixed at construction, plus word and command lists
 * that start empty and that callers fill, since the setters are private.
 */
using System;
using System.Collections.Generic;

namespace Fennorio.CommonComponents.CommonDomain.SREntities
{
	[Serializable]
	public class RecognitionResult : BaseSREntity
	{
		public double Confidence { get; private set; }

		public List<RecognizedWord> Words { get; private set; }

		public List<RecognizedCommand> Commands { get; private set; }

		public RecognitionResult(double confidence)
		{
			this.Confidence = confidence;
			this.Words = new List<RecognizedWord>();
			this.Commands = new List<RecognizedCommand>();
		}
	}
}
