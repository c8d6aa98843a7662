/*
 * Two internal contracts: a provider builds a data-references form from a data selection, key
 * table, alias, existing references and look-and-feel, and that form, being IDisposable, returns
 * the resulting DataReferences and is disposed by its holder.
 */
using DevExpress.DashboardCommon.DB;
using DevExpress.Xpo.DB;
using System.Collections.Generic;
using DevExpress.LookAndFeel;
using System;
using DevExpress.DashboardCommon.DataProcessing;
using DevExpress.Xpo;
namespace DevExpress.XtraDashboard.Native {
	internal interface IDataReferencesForm : IDisposable {
		DataReferences GetReferences();
	}
	internal interface IDataReferencesFormProvider {
		IDataReferencesForm CreateForm(DataSelection dataSelection, DBTable keyDBTable, string alias, IList<DataReference> references, UserLookAndFeel lookAndFeel);
	}
}
