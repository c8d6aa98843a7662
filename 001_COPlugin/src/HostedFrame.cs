/*
 * Base UserControl for frames a host mounts; every hook below is virtual and empty, so a subclass
 * overrides only the ones it needs.
 */
using System;
using System.Data.Common;
using System.Windows.Forms;

namespace CO_Plugin {
  public class HostedFrame : UserControl {
    public string FrameName { get; set; }
    public int    FrameID   { get; set; }
    /// <summary>
    /// Holds Environment.TickCount from construction, a millisecond count that can wrap negative;
    /// nothing here updates it.
    /// </summary>
    public int LastUsed = Environment.TickCount;

    // VIRTUAL METHODS ------------------------------------------------------

    public virtual void OnClinicChanged() { }
    public virtual void OnActivePatientChanged() { }
    public virtual void OnMainFormActivated() { }
    public virtual void BuildMainFormCommonActions() { }
    public virtual void DoCommand(string CommandStr) { }
  }
}
