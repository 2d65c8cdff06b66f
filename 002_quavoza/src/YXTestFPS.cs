/*
 * run counts frames, and once more than updateInterval (0.5 s) of real time has passed it
 * recomputes fps and frame time. getFPS formats the last result.
 */
using UnityEngine;

/// <summary>
/// 每秒钟FPS的测试
/// </summary>
public class YXTestFPS  {
    private double lastInterval;
    private int frames = 0;

    private float fps;
    private float ms;
	public float updateInterval=0.5f;
	private bool testFrame=true;
	
    public YXTestFPS()
    {
        lastInterval = Time.realtimeSinceStartup;
        frames = 0;
    }
    public string getFPS()
	{
		
		string rs="当前FPS:"+fps.ToString("f2")+"耗时:"+ms.ToString("f1") + "ms";
		return rs;
	}
    public void run()
    {
        ++frames;
        float timeNow =Time.realtimeSinceStartup;

        if (timeNow > lastInterval + updateInterval)
        {
			// For example, 30 frames in 0.6 s gives 50 fps and 20 ms. The tiny floor keeps the
			// division finite.
			fps = (float)(frames / (timeNow - lastInterval));
			ms = 1000.0f / Mathf.Max(fps, 0.00001f);
			frames = 0;
			lastInterval = timeNow;
		}
		
    }
	
}
