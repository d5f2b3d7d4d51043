using System;

namespace Fennorio.CommonComponents.CommonDomain.SREntities
{
	[Serializable]
	public class BaseRecognitionEntity : BaseSREntity
	{
		/// <summary>
		/// Null means no audio position was set explicitly, unlike a zero position.
		/// </summary>
		public TimeSpan? AudioPosition { get; set; }

		public TimeSpan? AudioDuration { get; set; }

		public int TextPosition { get; set; }

		/// <summary>
		/// Kept separately from TextPosition.
		/// </summary>
		public int TextPositionOffset { get; set; }

		public int TextLength { get; set; }

		public Guid SessionId { get; set; }

		public BaseRecognitionEntity()
		{
			// Default is null, meaning that the Relative Audio Position was not set explicitly.
			AudioPosition = null;
		}
	}
}
