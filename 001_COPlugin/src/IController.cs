/*
 * Services a plugin can ask of its host: the active form, a postcode lookup and sound playback.
 */
using System.Windows.Forms;

namespace CO_Plugin {
  public interface IController  {
    Form GetActiveForm();
    /// <summary>
    /// All eight address fields are ref, so an implementation can both read and overwrite them.
    /// </summary>
    bool ShowPostcodeLookup(ref string company, ref string address1, ref string address2, ref string address3, ref string towncity, ref string county, ref string postcode, ref string country);
    void PlaySound(string Sound);
  }
}
