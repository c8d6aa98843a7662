/*
 * Each Start overload takes a message, optionally a maximum and an owner control, and returns an
 * IDisposable.
 */
using System;
using System.Windows.Forms;

namespace CO_Plugin {
  public interface IWorking {
    IDisposable Start(string Msg);
    IDisposable Start(string Msg, Control WorkingFormOwner);

    IDisposable Start(string Msg, int Max);
    IDisposable Start(string Msg, int Max, Control WorkingFormOwner);

    void Finish();
    void Clear();
    void Step();
  }
}
