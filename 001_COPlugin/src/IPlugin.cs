/*
 * Calls a host makes on a plugin: frame lookup by id, home page links and editors.
 */
using System.Windows.Forms;

namespace CO_Plugin {
  public interface IPlugin {
    string PluginName { get; }

    HostedFrame GetFrameID(int FrameID);
    bool HandleHomePageClick(string Link);
    bool HandleShowEditor(short RecordType, long Record_ID);
  }
}
