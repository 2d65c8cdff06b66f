namespace quavoza
{
    /// <summary>Integer maths in degrees: atan of a slope scaled by 1000, sin and cos of degrees.</summary>
    public static class YXMath
    {
        /// <summary>The angle in whole degrees (-90..90) whose tangent is slope1000 / 1000.</summary>
        public static int atan(long slope1000)
        {
            return (int)System.Math.Round(System.Math.Atan(slope1000 / 1000.0) * 180 / System.Math.PI);
        }

        public static float sin(int deg)
        {
            return (float)System.Math.Sin(deg * System.Math.PI / 180);
        }

        public static float cos(int deg)
        {
            return (float)System.Math.Cos(deg * System.Math.PI / 180);
        }

        public static int abs(int a)
        {
            return a < 0 ? -a : a;
        }

        public static int min(int a, int b)
        {
            return a < b ? a : b;
        }

        public static int max(int a, int b)
        {
            return a > b ? a : b;
        }
    }
}
