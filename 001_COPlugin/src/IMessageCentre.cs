/*
 * Three SendMessage overloads, taking nothing, a staff id, or a staff id with text.
 */
using System.Windows.Forms;

namespace CO_Plugin {
  public interface IMessageCentre {
    void SendMessage();
    void SendMessage(long to_staff_id);
    void SendMessage(long to_staff_id, string MsgText);
  }
}
