/*
 * Connection-parameters provider that also receives a dashboard viewer and wait-form activator
 * through Initialize.
 */
using DevExpress.DashboardCommon.DB;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using DevExpress.DashboardCommon.Native;
namespace DevExpress.XtraDashboard.Native {
	public interface IDataConnectionProviderForm : IDataConnectionParametersProvider {
		void Initialize(DashboardViewer viewer, IWaitFormActivator waitformActivator);
	}
}
