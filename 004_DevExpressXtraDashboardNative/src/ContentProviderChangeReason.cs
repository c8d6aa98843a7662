/*
 * Tells item-property changes apart from data changes; ItemProperties is zero.
 */
namespace DevExpress.XtraDashboard.Native {
    public enum ContentProviderChangeReason { ItemProperties, Data }
}
