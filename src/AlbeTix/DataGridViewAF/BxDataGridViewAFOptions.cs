/*
 * Process-wide defaults for the grid, kept in static fields behind plain get/set properties:
 * whether a system column is used and its name prefix, the filter menu item cap, the
 * partial-filter separator, sort arrow style and glyphs, filter menu sizes and a few behaviour
 * switches. Because the state is static, one assignment affects every later read in the process.
 * No setter validates or clamps its value, so a minimum width set above the maximum is stored as
 * given. The static constructor replaces the two arrow glyphs before any outside code can read
 * them.
 */
namespace AlbeTix.DataGridViewAF {
    /// <summary>
    /// Every member is static, so an instance carries no separate copy of these settings.
    /// </summary>
    public class BxDataGridViewAFOptions {
        // System列を生成するかどうか
        private static bool _useSystemColumn = true;
        public static bool UseSystemColumn {
            get {
                return _useSystemColumn;
            }
            set {
                _useSystemColumn = value;
            }
        }

        // System列名の固定値
        private static string _systemColumnNamePrefix = "_";
        public static string SystemColumnNamePrefix {
            get {
                return _systemColumnNamePrefix;
            }
            set {
                _systemColumnNamePrefix = value;
            }
        }

        // フィルタメニューの項目表示の上限
        private static int _filterMaxSelectCount = 300;
        public static int FilterMaxSelectCount {
            get {
                return _filterMaxSelectCount;
            }
            set {
                _filterMaxSelectCount = value;
            }
        }

        // 部分一致フィルタのデフォルトのセパレータ
        private static string _defaultPartialFilterSeparator = ",";
        public static string DefaultPartialFilterSeparator {
            get {
                return _defaultPartialFilterSeparator;
            }
            set {
                _defaultPartialFilterSeparator = value;
            }
        }

        // ソート矢印のデフォルト
        private static BxDataGridViewAFSortArrowType _defaultSortArrowType = BxDataGridViewAFSortArrowType.Default;
        public static BxDataGridViewAFSortArrowType DefaultSortArrowType {
            get {
                return _defaultSortArrowType;
            }
            set {
                _defaultSortArrowType = value;
            }
        }
        /// <summary>
        /// This literal is overwritten in the static constructor, which runs after the field
        /// initializers and before any outside access.
        /// </summary>
        private static string _defaultSortArrowAscending = "▲";
        public static string DefaultSortArrowAscending {
            get {
                return _defaultSortArrowAscending;
            }
            set {
                _defaultSortArrowAscending = value;
            }
        }
        private static string _defaultSortArrowDescending = "▼";
        public static string DefaultSortArrowDescending {
            get {
                return _defaultSortArrowDescending;
            }
            set {
                _defaultSortArrowDescending = value;
            }
        }

        // メニューの最初の方にあるヘッダからのソートメニューが列位置ではなく列名順のリストかどうか
        private static bool _sortHeaderMenuColumnsList = false;
        public static bool SortHeaderMenuColumnsList {
            get {
                return _sortHeaderMenuColumnsList;
            }
            set {
                _sortHeaderMenuColumnsList = value;
            }
        }

        // フィルタメニューのサイズ変更を許可するか
        private static bool _allowResizeFilterMenu = true;
        public static bool AllowResizeFilterMenu {
            get {
                return _allowResizeFilterMenu;
            }
            set {
                _allowResizeFilterMenu = value;
            }
        }
        // フィルタリストの絞込み検索を許可するか
        private static bool _allowFilterListNarrowing = true;
        public static bool AllowFilterListNarrowing {
            get {
                return _allowFilterListNarrowing;
            }
            set {
                _allowFilterListNarrowing = value;
            }
        }
        // フィルタメニューの最小幅
        private static int _filterFormMinimumWidth = 350;
        public static int FilterFormMinimumWidth {
            get {
                return _filterFormMinimumWidth;
            }
            set {
                _filterFormMinimumWidth = value;
            }
        }
        // フィルタメニューの最大幅
        private static int _filterFormMaximumWidth = 1100;
        public static int FilterFormMaximumWidth {
            get {
                return _filterFormMaximumWidth;
            }
            set {
                _filterFormMaximumWidth = value;
            }
        }
        // フィルタメニュー幅調節時の変更幅
        private static int _filterFormWidthStep = 150;
        /// <summary>
        /// With the defaults, (1100 − 350) / 150 = 5, so the width range splits into whole steps.
        /// </summary>
        public static int FilterFormWidthStep {
            get {
                return _filterFormWidthStep;
            }
            set {
                _filterFormWidthStep = value;
            }
        }

        // フィルタメニューのデフォルトの幅
        private static int _defaultFilterFormWidth = _filterFormMinimumWidth;
        public static int DefaultFilterFormWidth {
            get {
                return _defaultFilterFormWidth;
            }
            set {
                _defaultFilterFormWidth = value;
            }
        }

        // フィルタメニューのデフォルトの高さ
        private static int _defaultFilterListFormHeight = 550;
        public static int DefaultFilterListFormHeight {
            get {
                return _defaultFilterListFormHeight;
            }
            set {
                _defaultFilterListFormHeight = value;
            }
        }

        // altキーでフィルタメニューを閉じられるかどうか
        private static bool _allowAltKeyMenuClose = false;
        public static bool AllowAltKeyMenuClose {
            get {
                return _allowAltKeyMenuClose;
            }
            set {
                _allowAltKeyMenuClose = value;
            }
        }

        /// <summary>
        /// Both assignments go through the public setters. They replace the literal initial values
        /// with what AlbeTix.Misc.Trns.Get returns for keys that also carry the glyph.
        /// </summary>
        static BxDataGridViewAFOptions() {
            DefaultSortArrowAscending = AlbeTix.Misc.Trns.Get("$AlbeTix.DataGridViewAF.ColumnHeaderCell.SortArrowAscending,▲", true);
            DefaultSortArrowDescending = AlbeTix.Misc.Trns.Get("$AlbeTix.DataGridViewAF.ColumnHeaderCell.SortArrowDescending,▼", true);
        }
    }
}
