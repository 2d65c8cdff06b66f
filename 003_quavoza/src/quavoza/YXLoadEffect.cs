/*
 * Draws full-screen transition overlays through a small state machine: a whole-screen rectangle,
 * side bars, top and bottom bars, both sets of bars, or a 20 by 20 grid of growing blocks.
 * setState starts a transition and picks the start and end values for the current type. run
 * interpolates those values each frame into changeColorIndex with MathC.Lerp and one timer per
 * channel, and paint draws them. isLoadOver reports when both timers reach maxtime, and setToOver
 * returns the effect to waiting. A new transition starts only from waiting unless it is forced.
 */
using UnityEngine;
using quavoza;

namespace quavoza
{
    public class YXLoadEffect
    {
        /// <summary>
        /// Number of interpolated channels: channel 0 uses changeColor[0] and [1], and channel 1
        /// uses [2] and [3].
        /// </summary>
        private const int SE_MAX_ = 2;

        public int type;
        /// <summary>
        /// Held in an array so MathC.updataTime receives it by reference; -1 means no pending
        /// drawing after a transition, and it starts at 0.
        /// </summary>
        public long[] quiting = new long[1];
        /// <summary>
        /// RUN_STEP_OUT and RUN_STEP_IN share their values with STATE_0 and STATE_1, so setToOver
        /// treats STATE_0 as the outgoing step.
        /// </summary>
        public const int RUN_STEP_WAIT = -1;
        public const int RUN_STEP_OUT = 0;
        public const int RUN_STEP_IN = 1;
        public int state = RUN_STEP_WAIT;
        public const int STATE_0 = 0;
        public const int STATE_1 = 1;
        public const int STATE_2 = 2;
        public const int STATE_3 = 3;
        public const int STATE_4 = 4;

        /// <summary>
        /// Duration in milliseconds, as isLoadOver compares it against the timers multiplied by
        /// 1000.
        /// </summary>
        public int maxtime;

        /// <summary>
        /// Elapsed-time cells for each channel, as one-element arrays handed to MathC.Lerp.
        /// </summary>
        private float[][] thisTime = new float[SE_MAX_][];
        private int[] changeColor = new int[4];
        /// <summary>
        /// Current interpolated channel values that the draw methods read.
        /// </summary>
        private float[] changeColorIndex = new float[SE_MAX_];

        public YXLoadEffect(int type = 0)
        {
            for (int i = 0; i < thisTime.Length; i++)
            {
                thisTime[i] = new float[1];
            }
            setType(type);
        }

        public void setType(int type1)
        {
            type = type1;
        }

        private int getState()
        {
            return state;
        }

        /// <summary>
        /// Ignored while a transition runs unless force is true. Both timers are reset, then
        /// endpoints are set for the current type. States other than STATE_0 and STATE_1 set no
        /// endpoints, so the earlier values in changeColor stay.
        /// </summary>
        public void setState(int state1, bool force = false, int maxtime1 = 1000)
        {
            if (!force && state != RUN_STEP_WAIT)
            {
                return;
            }

            state = state1;

            for (int i = 0; i < thisTime.Length; i++)
            {
                thisTime[i][0] = 0;
            }

            maxtime = maxtime1;
            switch (type)
            {
                // Type 0 sets only channel 0 (0 to 255 or back); channel 1 keeps whatever
                // endpoints an earlier type left.
                case 0:
                    switch (state1)
                    {
                        case STATE_0:
                            changeColor[0] = 0;
                            changeColor[1] = 255;
                            break;
                        case STATE_1:
                            changeColor[0] = 255;
                            changeColor[1] = 0;
                            break;
                    }
                    break;
                case 1:
                    switch (state1)
                    {
                        case STATE_0:
                            changeColor[0] = 0;
                            changeColor[1] = yxpublic.pwidth2();
                            break;
                        case STATE_1:
                            changeColor[0] = yxpublic.pwidth2();
                            changeColor[1] = 0;
                            break;
                    }
                    break;
                case 2:
                    switch (state1)
                    {
                        case STATE_0:
                            changeColor[2] = 0;
                            changeColor[3] = yxpublic.pheight2();
                            break;
                        case STATE_1:
                            changeColor[2] = yxpublic.pheight2();
                            changeColor[3] = 0;
                            break;
                    }
                    break;
                case 3:
                    switch (state1)
                    {
                        case STATE_0:
                            changeColor[0] = 0;
                            changeColor[1] = yxpublic.pwidth2();
                            changeColor[2] = 0;
                            changeColor[3] = yxpublic.pheight2();
                            break;
                        case STATE_1:
                            changeColor[0] = yxpublic.pwidth2();
                            changeColor[1] = 0;
                            changeColor[2] = yxpublic.pheight2();
                            changeColor[3] = 0;
                            break;
                    }
                    break;
                // Block size for the grid: with pwidth() at 1280, STATE_0 grows each block's width
                // from 0 to 64.
                case 4:
                    switch (state1)
                    {
                        case STATE_0:
                            changeColor[0] = 0;
                            changeColor[1] = yxpublic.pwidth() / 20;
                            changeColor[2] = 0;
                            changeColor[3] = yxpublic.pheight() / 20;
                            break;
                        case STATE_1:
                            changeColor[0] = yxpublic.pwidth() / 20;
                            changeColor[1] = 0;
                            changeColor[2] = yxpublic.pheight() / 20;
                            changeColor[3] = 0;
                            break;
                    }
                    break;
            }
        }

        public void paint(YXGraphics g)
        {
            // While quiting is not -1, paint keeps drawing whatever the state, until
            // MathC.updataTime reports true and it is reset to -1. Because quiting starts at 0,
            // this also happens right after construction.
            if (quiting[0] != -1)
            {
                if (MathC.updataTime(quiting, 100, true))
                {
                    quiting[0] = -1;
                }
            }
            else if (state == RUN_STEP_WAIT)
            {
                return;
            }

            switch (type)
            {
                case 0:
                    draw0(g);
                    break;
                case 1:
                    draw1(g);
                    break;
                case 2:
                    draw2(g);
                    break;
                case 3:
                    draw3(g);
                    break;
                case 4:
                    draw4(g);
                    break;
            }
        }

        public void run()
        {
            if (state == RUN_STEP_WAIT)
            {
                return;
            }
            // Every type is interpolated the same way; the types differ only in their endpoints
            // and drawing.
            switch (type)
            {
                default:
                    run0();
                    break;
            }
        }

        public void run0()
        {
            // i walks the endpoint pairs and j the channel: (0,1) feeds channel 0 and (2,3) feeds
            // channel 1.
            for (int i = 0, j = 0; i < changeColor.Length; i += 2, j++)
            {
                changeColorIndex[j] = MathC.Lerp(changeColor[i], changeColor[i + 1], maxtime, thisTime[j]);
            }

        }

        public void draw0(YXGraphics g)
        {
            // A zero value draws nothing; otherwise setColor(0, value) takes the interpolated 0 to
            // 255 value.
            if (changeColorIndex[0] > 0)
            {
                g.setColor(0, (int)changeColorIndex[0]);
                // The rectangle reaches 10 units past each edge of pwidth(true) by pheight(true).
                g.fillRect(-10, -10, yxpublic.pwidth(true) + 20, yxpublic.pheight(true) + 20, Vector3.zero, 0, false, true, 0, false);
            }
        }

        public void draw1(YXGraphics g)
        {
            int pwidth = yxpublic.pwidth();
            g.setColor(0, 255);
            // Two full-height bars, each changeColorIndex[0] wide, grow inward from the left and
            // right edges.
            g.fillRect(0, 0, changeColorIndex[0], yxpublic.pheight(), Vector3.zero, 0, false, true, 0, true);
            g.fillRect(pwidth - (int)changeColorIndex[0], 0, (int)changeColorIndex[0], yxpublic.pheight(), Vector3.zero, 0, false, true, 0, true);
        }

        public void draw2(YXGraphics g)
        {
            int pheight = yxpublic.pheight();
            g.setColor(0, 255);
            // Two full-width bars, each changeColorIndex[1] high, grow inward from the top and
            // bottom edges.
            g.fillRect(0, 0, yxpublic.pwidth(), (int)changeColorIndex[1], Vector3.zero, 0, false, true, 0, true);
            g.fillRect(0, pheight - (int)changeColorIndex[1], yxpublic.pwidth(), (int)changeColorIndex[1], Vector3.zero, 0, false, true, 0, true);
        }

        public void draw3(YXGraphics g)
        {
            draw1(g);
            draw2(g);
        }

        public void draw4(YXGraphics g)
        {
            g.setColor(0, 255);
            int w = yxpublic.pwidth() / 20;
            int h = yxpublic.pheight() / 20;
            for (int i = 0; i < 20; i++)
            {
                for (int j = 0; j < 20; j++)
                {
                    // Each of the 400 cells fills from its top-left corner with the current
                    // channel sizes; at 1280x720 the cells are 64x36.
                    g.fillRect(i * w, j * h, (int)changeColorIndex[0], (int)changeColorIndex[1], Vector3.zero, 0, false, true, 0, true);
                }
            }
        }
        /// <summary>
        /// Returns false while waiting, and becomes true only when both timers reach maxtime; with
        /// maxtime 1000, each thisTime value must be at least 1. changeToDefault then calls
        /// setToOver.
        /// </summary>
        public bool isLoadOver(bool changeToDefault = false)
        {
            if(state==RUN_STEP_WAIT)
            {
                return false;
            }
            for (int i = 0; i < thisTime.Length; i++)
            {
                if (thisTime[i][0] * 1000 < maxtime)
                {
                    return false;
                }
            }
            if (changeToDefault)
            {
                setToOver();
            }
            return true;
        }

        public void setToOver()
        {
            // Only the outgoing step arms quiting, so paint keeps drawing after state returns to
            // waiting.
            if (state == RUN_STEP_OUT)
            {
                quiting[0] = 0;
            }
            state = RUN_STEP_WAIT;
        }

        public bool isChangeIng()
        {
            if (getState() != RUN_STEP_WAIT)
            {
                return true;
            }
            return false;
        }
    }
}
