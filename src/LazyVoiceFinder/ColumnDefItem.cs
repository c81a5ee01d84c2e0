/*
 * Describes one grid column: its position, caption, visibility, sizing, value type and alignment,
 * plus filter options. One constructor sets the layout fields and leaves the filter flags at false
 * or zero, and another copies every property from an existing definition.
 */
using System;

namespace LazyVoiceFinder
{
    public class ColumnDefItem
    {
        public int Index { get; set; }
        public int DisplayIndex { get; set; }
        public string Name { get; set; }
        public bool Visible { get; set; }
        public int Width { get; set; }
        public Type ValueType { get; set; }
        public bool Fill { get; set; }
        public float FillWeight { get; set; }
        public bool System { get; set; }
        public bool PartialFilter { get; set; }
        public bool PartialFilterDefaultOn { get; set; }
        public int Alignment { get; set; }
        public bool Wrap { get; set; }
        public bool NoFilter { get; set; }
        public string PartialFilterSeparator { get; set; }
        public string Format { get; set; }
        public string NullValue { get; set; }
        public int FilterMenuWidth { get; set; }

        public ColumnDefItem()
        { }

        /// <summary>
        /// A negative displayIndex means "same as index", so (3, -1, ...) gives DisplayIndex 3.
        /// Alignment defaults to -1 and FillWeight to 100. PartialFilterSeparator starts as ""
        /// rather than null, while Format and NullValue start as null.
        /// </summary>
        public ColumnDefItem(int index, int displayIndex, string name, bool visible, int width, Type valueType, int alignment = -1, bool fill = false, float fillWeight = 100)
        {
            Index = index;
            if (displayIndex < 0) displayIndex = Index;
            DisplayIndex = displayIndex;
            Name = name;
            Visible = visible;
            Width = width;
            ValueType = valueType;
            Alignment = alignment;
            Fill = fill;
            FillWeight = fillWeight;
            PartialFilterSeparator = "";
            Format = null;
            NullValue = null;
        }

        /// <summary>
        /// Copies all eighteen properties one by one, so any new property must also be added here
        /// or copies will silently drop it. ValueType is copied by reference.
        /// </summary>
        public ColumnDefItem(ColumnDefItem src)
        {
            Index = src.Index;
            DisplayIndex = src.DisplayIndex;
            Name = src.Name;
            Visible = src.Visible;
            Width = src.Width;
            ValueType = src.ValueType;
            Alignment = src.Alignment;
            Fill = src.Fill;
            FillWeight = src.FillWeight;
            System = src.System;
            PartialFilter = src.PartialFilter;
            PartialFilterDefaultOn = src.PartialFilterDefaultOn;
            Wrap = src.Wrap;
            NoFilter = src.NoFilter;
            PartialFilterSeparator = src.PartialFilterSeparator;
            Format = src.Format;
            NullValue = src.NullValue;
            FilterMenuWidth = src.FilterMenuWidth;
        }
    }
}
