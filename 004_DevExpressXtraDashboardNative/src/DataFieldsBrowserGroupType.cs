/*
 * Eleven group kinds for data fields: value types such as text, dates, booleans and numbers, plus
 * custom, data source, complex, list and unknown.
 */
using System;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.DashboardCommon.DataProcessing;
using DevExpress.DashboardCommon.Localization;

namespace DevExpress.XtraDashboard.Native {
	public enum DataFieldsBrowserGroupType {
		Text,
		DateTime,
		Bool,
		Integer,
		Float,
		Decimal,
		Custom,
		DataSource,
		Complex,
		List,
		Unknown
	}
}
