// Stand-in for the Standard Assets FractalNoise (with its Perlin noise), not those scripts: Musgrave's hybrid
// multifractal over Ken Perlin's improved gradient noise (2D, reference permutation, values about -1..1).
using System;

public class FractalNoise
{
    readonly float lacunarity, octaves;
    readonly int intOctaves;
    readonly float[] exponent;

    /// <param name="h">fractal increment (roughness falls as it grows)</param>
    /// <param name="lacunarity">frequency gap between octaves</param>
    /// <param name="octaves">number of octaves; the fraction weights one last partial octave</param>
    public FractalNoise(float h, float lacunarity, float octaves)
    {
        this.lacunarity = lacunarity;
        this.octaves = octaves;
        intOctaves = (int)octaves;
        exponent = new float[intOctaves + 1];
        float frequency = 1f;
        for (int i = 0; i <= intOctaves; i++)
        {
            exponent[i] = MathF.Pow(frequency, -h);
            frequency *= lacunarity;
        }
    }

    public float HybridMultifractal(float x, float y, float offset)
    {
        float result = (Perlin.Noise(x, y) + offset) * exponent[0];
        float weight = result;
        x *= lacunarity; y *= lacunarity;
        int i = 1;
        for (; i < intOctaves; i++)
        {
            if (weight > 1f) weight = 1f;
            float signal = (Perlin.Noise(x, y) + offset) * exponent[i];
            result += weight * signal;
            weight *= signal;
            x *= lacunarity; y *= lacunarity;
        }
        float remainder = octaves - intOctaves;
        if (remainder > 0) result += remainder * Perlin.Noise(x, y) * exponent[Math.Min(i, intOctaves)];
        return result;
    }

    static class Perlin
    {
        static readonly int[] p = new int[512];

        static Perlin()
        {
            int[] perm = { 151,160,137,91,90,15,131,13,201,95,96,53,194,233,7,225,140,36,103,30,69,142,8,99,37,240,21,10,23,
                190,6,148,247,120,234,75,0,26,197,62,94,252,219,203,117,35,11,32,57,177,33,88,237,149,56,87,174,20,125,136,171,
                168,68,175,74,165,71,134,139,48,27,166,77,146,158,231,83,111,229,122,60,211,133,230,220,105,92,41,55,46,245,40,
                244,102,143,54,65,25,63,161,1,216,80,73,209,76,132,187,208,89,18,169,200,196,135,130,116,188,159,86,164,100,109,
                198,173,186,3,64,52,217,226,250,124,123,5,202,38,147,118,126,255,82,85,212,207,206,59,227,47,16,58,17,182,189,28,
                42,223,183,170,213,119,248,152,2,44,154,163,70,221,153,101,155,167,43,172,9,129,22,39,253,19,98,108,110,79,113,
                224,232,178,185,112,104,218,246,97,228,251,34,242,193,238,210,144,12,191,179,162,241,81,51,145,235,249,14,239,
                107,49,192,214,31,181,199,106,157,184,84,204,176,115,121,50,45,127,4,150,254,138,236,205,93,222,114,67,29,24,72,
                243,141,128,195,78,66,215,61,156,180 };
            for (int i = 0; i < 512; i++) p[i] = perm[i & 255];
        }

        static float Fade(float t) { return t * t * t * (t * (t * 6f - 15f) + 10f); }
        static float Lerp(float t, float a, float b) { return a + t * (b - a); }
        static float Grad(int hash, float x, float y)
        {
            int h = hash & 7;
            float u = h < 4 ? x : y, v = h < 4 ? y : x;
            return ((h & 1) != 0 ? -u : u) + ((h & 2) != 0 ? -2f * v : 2f * v);
        }

        public static float Noise(float x, float y)
        {
            float fx = MathF.Floor(x), fy = MathF.Floor(y);
            int X = (int)fx & 255, Y = (int)fy & 255;
            x -= fx; y -= fy;
            float u = Fade(x), v = Fade(y);
            int a = p[X] + Y, b = p[X + 1] + Y;
            float n = Lerp(v, Lerp(u, Grad(p[a], x, y), Grad(p[b], x - 1, y)),
                              Lerp(u, Grad(p[a + 1], x, y - 1), Grad(p[b + 1], x - 1, y - 1)));
            return n * 0.5f;
        }
    }
}
