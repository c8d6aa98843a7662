/*
 * Error handler that also takes an owner window and look-and-feel through Initialize.
 */
using DevExpress.LookAndFeel;
using DevExpress.DashboardCommon.Native;
using System.Windows.Forms;
namespace DevExpress.XtraDashboard.Native {
	public interface IErrorHandlerForm : IErrorHandler {
		void Initialize(IWin32Window owner, UserLookAndFeel lookAndFeel);
	}
}
