/*
 * Produces smooth time-driven values by sampling a single, lazily created FractalNoise with
 * HybridMultifractal at a position scaled from Time.time.
 */
using UnityEngine;
using quavoza;
/// <summary>
/// 控制value渐变
/// </summary>
public class SmoothRandom 
{
    private static FractalNoise s_Noise;

    public static Vector3 GetVector3(float speed)
    {
        float tt = Time.time * 0.01f * speed;
        return new Vector3(
            Get().HybridMultifractal(tt, 15.73f, 0.58f),
            Get().HybridMultifractal(tt, 63.94f, 0.58f),
            Get().HybridMultifractal(tt, 0.2f, 0.58f));
    }

    public static float Get(float speed)
    {
        float tt = Time.time * 0.01f * speed;
        // Time is scaled by 0.01 twice, so at speed 1 and Time.time 100 the sample point is 0.01.
        return Get().HybridMultifractal(tt * 0.01f, 15.7f, 0.65f);
    }

    private static FractalNoise Get()
    {
        if (s_Noise == null)
        {
            s_Noise = new FractalNoise(1.27f, 2.04f, 8.36f);
        }
        return s_Noise;
    }
}
