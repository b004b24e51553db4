using System;

namespace Tool.GameUnit
{
    /// <summary>
    /// Formats numbers in game units: plain below 10000, then 万 (1e4), 亿 (1e8), 万亿 (1e12).
    /// </summary>
    public class MUnit
    {
        private static readonly double[] Steps = { 1e12, 1e8, 1e4 };
        private static readonly string[] Names = { "万亿", "亿", "万" };

        public string ToUnit(double value, int bits)
        {
            string format = "F" + Math.Max(bits, 0);
            for (int i = 0; i < Steps.Length; i++)
            {
                if (Math.Abs(value) >= Steps[i])
                {
                    return (value / Steps[i]).ToString(format) + Names[i];
                }
            }
            return value.ToString(format);
        }
    }
}
