/*
 * Pairs an audio start position with a duration; both are given to the constructor and stay
 * publicly settable.
 */
using System;

namespace Fennorio.CommonComponents.CommonDomain.SREntities
{
	public class AudioSpanToDelete
	{
		public TimeSpan AudioPosition { get; set; }

		public TimeSpan AudioDuration { get; set; }

		public AudioSpanToDelete(TimeSpan audioPosition, TimeSpan audioDuration)
		{
			AudioPosition = audioPosition;
			AudioDuration = audioDuration;
		}
	}
}
