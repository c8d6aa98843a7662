/*
 * Pins are keyed by a record type and record id pair; a description is supplied only to SavePin.
 */
using System.Windows.Forms;
using System.ComponentModel;

namespace CO_Plugin {
  public interface IPinManager {
    void SavePin(short RecordType, long Record_ID, string Description);
    bool IsPinned(short RecordType, long Record_ID);
    void RemovePin(short RecordType, long Record_ID);
  }
}
