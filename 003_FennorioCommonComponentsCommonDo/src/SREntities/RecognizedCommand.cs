using System;

namespace Fennorio.CommonComponents.CommonDomain.SREntities
{
	[Serializable]
	public class RecognizedCommand : BaseTipRecognitionEntity
	{
		/// <summary>
		/// Used when recognizing in command mode to indicate if an appropriate command was found in the expected position.
		/// </summary>
		public bool WasExecuted { get; set; }

		#region Start: Tip command atributes
		/// <summary>
		/// Action, Scope, Direction and Count are kept as raw integers, and ToString shows only
		/// Action and Scope.
		/// </summary>
		public int Action { get; set; }

		public int Scope { get; set; }

		public int Direction { get; set; }

		public int Count { get; set; }

		public string Word { get; set; }

		public string Word2 { get; set; }
		#endregion End: Tip command atributes	

		public RecognizedCommand()
		{
			// A command starts as not executed until a match is found in the expected position.
			this.WasExecuted = false;
		}

		public RecognizedCommand(int action, int scope)
		{
			this.Action = action;
			this.Scope = scope;
			this.WasExecuted = false;
		}

		public override string ToString()
		{
			return Action.ToString() + " " + Scope.ToString();
		}
	}
}
