// Stand-in for the outside SimpleCharting chart library: the axes of a chart's coordinate system
// and the rounding of axis limits.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace SimpleCharting
{
    /// <summary>
    /// One axis: a value range from StartValue to EndValue, split into LabelNumber label steps and
    /// MarkNumber tick steps. A label shows its value in LabelTextFormat unless a text was set for it.
    /// </summary>
    public class Axis
    {
        private Dictionary<int, string> labelTexts = new Dictionary<int, string>();

        internal ScalingAlgorithmType? ScalingAlgorithm;

        public bool HasGrid { get; set; }
        public double StartValue { get; set; }
        public double EndValue { get; set; }
        public int MarkNumber { get; set; }
        public int LabelNumber { get; set; }
        public string Title { get; set; }
        public string LabelTextFormat { get; set; }

        public void SetLabelText(int index, string text)
        {
            labelTexts[index] = text;
        }

        /// <summary>The text shown at label index: the one set for it, or its value formatted.</summary>
        public string GetLabelText(int index)
        {
            string text;
            if (labelTexts.TryGetValue(index, out text))
                return text;
            return ValueAt(index, LabelNumber).ToString(LabelTextFormat);
        }

        internal void ClearLabelTexts()
        {
            labelTexts.Clear();
        }

        /// <summary>The value at step (which may be fractional) of an axis split into steps.</summary>
        internal double ValueAt(double step, int steps)
        {
            return StartValue + step * (EndValue - StartValue) / steps;
        }
    }

    /// <summary>The axis kind every coordinate system is made of.</summary>
    public class LineAxis : Axis
    {
        public LabelTextOrientationType LabelTextOrientation { get; set; }
        public Font LabelFont { get; set; }
        /// <summary>How far labels sit past their value, in label steps (0.5 puts them between ticks).</summary>
        public float LabelOffset { get; set; }

        internal float LabelAngle
        {
            get
            {
                switch (LabelTextOrientation)
                {
                    case LabelTextOrientationType.Vertical:
                        return 90;
                    case LabelTextOrientationType.Rotated45:
                        return 45;
                    default:
                        return 0;
                }
            }
        }
    }

    public static class ScaleUtility
    {
        /// <summary>Sets start and end to round values around [min, max].</summary>
        public static void SetAxisRange(double min, double max, ref double start, ref double end)
        {
            RoundRange(min, max, ref start, ref end);
        }

        /// <summary>
        /// Rounds [min, max] outwards to multiples of a step of 1, 2 or 5 times a power of ten, about
        /// a fifth of the range; returns the number of steps between start and end.
        /// </summary>
        internal static int RoundRange(double min, double max, ref double start, ref double end)
        {
            double range = max > min ? max - min : Math.Max(Math.Abs(max), 1);
            double rawStep = range / 5;
            double magnitude = Math.Pow(10, Math.Floor(Math.Log10(rawStep)));
            double step = magnitude * (rawStep <= magnitude ? 1 : rawStep <= 2 * magnitude ? 2 : rawStep <= 5 * magnitude ? 5 : 10);
            start = Math.Floor(min / step) * step;
            end = Math.Ceiling(max / step) * step;
            if (end <= start)
                end = start + step;
            return (int)Math.Round((end - start) / step);
        }
    }
}
