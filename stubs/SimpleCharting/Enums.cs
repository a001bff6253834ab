// Stand-in for the outside SimpleCharting chart library: the enumerations its callers name.
namespace SimpleCharting
{
    /// <summary>Where the legend goes: none, top, bottom, left or right of the plot.</summary>
    public enum LegendOptionType
    {
        None,
        LOTTop,
        LOTBottom,
        LOTLeft,
        LOTRight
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
        Single,
        Double
    }

    /// <summary>Axis 0 across, axis 1 upwards.</summary>
    public enum CoordinateSystemType
    {
        Cartesian
    }

    public enum CoordinateSystemAxis
    {
        INDEX_FIRST_X_AXIS = 0,
        INDEX_FIRST_Y_AXIS = 1
    }

    /// <summary>Axis label text: level, turned a quarter turn, or turned 45 degrees.</summary>
    public enum LabelTextOrientationType
    {
        Horizontal,
        Vertical,
        Rotated45
    }

    public enum ChartType
    {
        Barchart,
        LineChart,
        NoChart,
        StockChart,
        ArrowChart,
        ComboBarchart
    }

    /// <summary>How the block sets of a combo block chart share a block position.</summary>
    public enum ComboBlockChartType
    {
        SideBySide,
        Stacked
    }

    /// <summary>Whether a block position is the left edge or the centre of the block(s).</summary>
    public enum BlockHorizontalAlignment
    {
        Left,
        Center
    }

    public enum ScalingAlgorithmType
    {
        SMART_ALGORITHM
    }
}
