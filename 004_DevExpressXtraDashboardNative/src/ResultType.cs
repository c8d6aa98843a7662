/*
 * Internal three-way outcome: Warning, Good or Bad; Warning is zero, the default.
 */
namespace DevExpress.XtraDashboard.Native {
	internal enum ResultType {
		Warning,
		Good,
		Bad
	}
}
