/*
 * Shows a debug readout of device acceleration: the largest absolute x or y reading seen so far,
 * the current values, and a counter drawn as a bar that grows by half the reading whenever it
 * exceeds 1, then wraps at screen width.
 */
using UnityEngine;
using quavoza;

namespace quavoza
{
    public class YXVibrate : MonoBehaviour
    {
        private float addi = 0;
        private float cmax = 0;

        void Start()
        {

        }


        void Update()
        {

        }

        /// <summary>
        /// OnGUI runs once per GUI event, so addi can grow more than once per frame.
        /// </summary>
        void OnGUI()
        {
            float[] fs = new float[] { Mathf.Abs(Input.acceleration.x), Mathf.Abs(Input.acceleration.y) };
            float max = Mathf.Max(fs);
            if (max > cmax)
            {
                cmax = max;
            }
            if (max > 1)
            {
                addi += max / 2;
            }
            GUI.Label(new Rect(50, 150, 200, 100), cmax + "," + fs[0] + "," + fs[1]);
            GUI.Label(new Rect(100, 210, 100, 100), "i:" + addi);
            GUI.Button(new Rect(0, 150, addi, 50), string.Empty);
            if (addi >= yxpublic.pwidth(true))
            {
                addi = 0;
            }
        }

    }

}
