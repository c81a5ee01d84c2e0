/*
 * Three enums of search options: how a query is matched, which field it is matched against, and a
 * Migemo mode with two variants.
 */
using AlbeTix;
using AlbeTix.Tes;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using LazyVoiceFinder;

namespace LazyVoiceFinder
{
    /// <summary>
    /// Members take implicit values from zero in declaration order, so reordering them changes
    /// their numbers.
    /// </summary>
    public enum SearchMode
    {
        Partial,
        Regex,
        And,
        Or,
        Prefix,
        Suffix,
        Exact,
    }
    public enum SearchTarget
    {
        Dialogue1,
        Dialogue2,
        FormId,
        Edid,
        FileName,
        RelativePath,
    }
    public enum MigemoMode
    {
        Standard,
        Extended,
    }
}
