// Stand-in for the outside SimpleCharting chart library: the enumerations its callers name. The
// callers spell several members more than one way; each spelling is a member of its own.
namespace SimpleCharting
{
    /// <summary>Where the legend goes: none, top, bottom, left or right of the plot.</summary>
    public enum LegendOptionType
    {
        None,
        NO_LEGEND,
        LOTTop,
        One,
        LOTBottom,
        LEGEND_BELOW,
        LOTLeft,
        LOTRight,
        Four,
        LEGEND_BESIDE
    }

    public enum MarkerStyleType
    {
        Ellipse,
        Rectangle,
        Star,
        Triangle
    }

    /// <summary>The frame around the chart: none, a line, or a double line.</summary>
    public enum BorderStyleType
    {
        None,
        NONE,
        NO_BORDER,
        NO_BOARD,
        BORDER_NONE,
        NoBorder,
        Plain,
        Single,
        NICE_BORDER,
        DEFAULT_BOARD,
        BORDER_SIMPLE,
        Engraved,
        DOUBLE_BORDER
    }

    /// <summary>Every kind is drawn the same way: axis 0 across, axis 1 upwards.</summary>
    public enum CoordinateSystemType
    {
        Linear,
        POINT_XY,
        CARTESIAN,
        COORDINATE_CARTESIAN,
        CartesianCoordinate,
        VERTICAL_SYSTEM
    }

    public enum CoordinateSystemAxis
    {
        INDEX_FIRST_X_AXIS = 0,
        INDEX_FIRST_Y_AXIS = 1
    }

    /// <summary>Axis label text: level, turned a quarter turn, or turned 45 degrees.</summary>
    public enum LabelTextOrientationType
    {
        NORMAL_FONT_PORTRAIT_ORIENTATION,
        Vertical,
        ROTATED_090,
        ROTATE45_TEXT
    }

    public enum ChartType
    {
        Barchart,
        LINE_CHART,
        CHART_LINEGRAPH,
        NO_CHART,
        StockChart,
        CHART_STOCKCHART,
        ARROW_CHART,
        ComboBarchart,
        BLOCK_CHART,
        GROUP_BLOCK_CHART,
        VERTICAL_BLOCK_CHART
    }

    /// <summary>How the block sets of a combo block chart share a block position.</summary>
    public enum ComboBlockChartType
    {
        SideBySide,
        SIDE_BY_SIDE_BARCHART,
        FILLED_BLOCK,
        Stacked,
        STACK_SIDE_BY_SIDE
    }

    /// <summary>Whether a block position is the left edge or the centre of the block(s).</summary>
    public enum BlockHorizontalAlignment
    {
        Left,
        LEFT_ALIGNMENT,
        EAST,
        Center,
        CENTER
    }

    public enum ScalingAlgorithmType
    {
        SMART_ALGORITHM
    }

    public enum HatchType
    {
        HATCH_NONE = 0
    }
}
