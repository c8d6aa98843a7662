using System;
using System.Windows.Forms;

namespace ZenleVo.Extensions
{
    public static class ControlExtensions
    {
        /// <summary>
        /// Runs the action on the control's own thread: through Invoke when called from another
        /// thread, else directly.
        /// </summary>
        public static void InvokeIfRequired(this Control aControl, Action aAction)
        {
            if (aControl.InvokeRequired)
                aControl.Invoke(aAction);
            else
                aAction();
        }
    }
}
