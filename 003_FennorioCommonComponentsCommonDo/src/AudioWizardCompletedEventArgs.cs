/*
 * Event data carrying one settable flag telling whether the completed wizard succeeded.
 */
using System;


namespace Fennorio.CommonComponents.CommonDomain
{
  public class AudioWizardCompletedEventArgs : System.EventArgs
  {
    /// <summary>
    /// Defaults to false unless the raiser sets it.
    /// </summary>
    public bool Successful { get; set; }
  }
}
