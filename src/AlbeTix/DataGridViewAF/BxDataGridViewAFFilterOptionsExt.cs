/*
 * Extension helpers that use Enum.HasFlag to test whether the Partial or PartialDefaultEnabled
 * flag is set in a BxDataGridViewAFFilterOptions value.
 */
namespace AlbeTix.DataGridViewAF {
    internal static class BxDataGridViewAFFilterOptionsExt {
        public static bool IsPartial(this BxDataGridViewAFFilterOptions opts) {
            return opts.HasFlag(BxDataGridViewAFFilterOptions.Partial);
        }
        public static bool IsPartialDefaultEnabled(this BxDataGridViewAFFilterOptions opts) {
            return opts.HasFlag(BxDataGridViewAFFilterOptions.PartialDefaultEnabled);
        }
    }
}
