/*
 * Adds a confidence score and a non-nullable original audio position to recognition entities.
 */
using System;

namespace Fennorio.CommonComponents.CommonDomain.SREntities
{
	[Serializable]
	public class BaseTipRecognitionEntity : BaseRecognitionEntity
	{
		public double Confidence { get; set; }

		public TimeSpan OriginalRelativeAudioPosition { get; set; }
	}
}
