/*
 * Wraps an instance of a TextMesh prefab as a 2D text label that is placed and sized in screen
 * units through one of two canvas cameras: the direct 2D camera or the buffer camera. The
 * constructor picks the camera, instantiates the prefab, sets its layer and calls setSize, which
 * turns the screen size into a world scale and recomputes the cached text extent. drawString moves
 * the label through setPos and re-measures only when the text changes. Width estimates count a
 * character as a full fontWidth when Encoding.Default needs more than one byte for it, and as half
 * otherwise. The static clear disposes every label in publicLabel and empties it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using quavoza;

namespace quavoza
{
    public class YXLabel
    {
        public int anchor = 0;
        public GameObject label;
        public TextMesh labelMesh;
        public float fontWidth;
        public float fontHeight;
        /// <summary>
        /// Estimated text extent in screen units: x is the widest line and y is the total height,
        /// both filled by getStringWidthandHeight.
        /// </summary>
        public Vector2 stringSize;
        /// <summary>
        /// Last applied screen position, including any camera offset, kept so setPos can skip moves
        /// that change nothing.
        /// </summary>
        public Vector3 pos2d;
        public Vector3 scale = new Vector3(0, 0, 0);
        public Camera camera;

        public static List<YXLabel> publicLabel = new List<YXLabel>();
        /// <summary>
        /// Set to true by drawString when a buffered label draws; nothing in this class resets it.
        /// </summary>
        public static bool canShowLabel = false;
        public static int publicLabelIndex = 0;

        /// <summary>
        /// fw and fh are the font width and height in screen units; drawInBuffer sends the label
        /// through the buffer camera, which is activated if it is inactive.
        /// </summary>
        public YXLabel(float fw, float fh, bool drawInBuffer = false)
        {
            if (drawInBuffer)
            {
                camera = YXCanvas.canvas.camera2dBuffer;
            }
            else
            {
                camera = YXCanvas.canvas.camera2d;
            }
            // GUI skin index 3 uses its own label prefab.
            if (yxpublic.GUISKININDEX == 3)
            {
                label = (GameObject)yxpublic.Instantiate((UnityEngine.Object)yxpublic.Resources_Load("prefab/base/YXGUI/YXlabel3", yxpublic.hzprefab));
            }
            else
            {
                label = (GameObject)yxpublic.Instantiate((UnityEngine.Object)yxpublic.Resources_Load("prefab/base/YXGUI/YXlabel", yxpublic.hzprefab));
            }
            // Labels are parented under this scene object when it exists; otherwise they stay at
            // the scene root.
            GameObject ins = GameObject.Find("/initGame/YXLable");
            if (ins != null)
            {
                label.transform.parent = ins.transform;
            }

            labelMesh = label.GetComponent<TextMesh>();

            // Seeding with an out-of-range position keeps the equality check in setPos from
            // skipping the first real placement.
            pos2d.x = pos2d.y = -999999;

            // Must run after the camera is chosen because the world scale depends on it; fontWidth
            // and fontHeight start at 0, so a 0 by 0 size returns early and leaves the prefab's
            // own scale untouched.
            setSize(fw, fh);
            if (camera == YXCanvas.canvas.camera2d)
            {
                // A negative lookup result falls back to layer 0.
                int layer = MathC.getNameToLayer("YX2DGUI");
                if (layer < 0)
                {
                    layer = 0;
                }
                label.layer = layer;
            }
            else if (camera == YXCanvas.canvas.camera2dBuffer)
            {
                if (!camera.gameObject.active)
                {
                    camera.gameObject.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Each stored label's GameObject is destroyed before the list is emptied, then
        /// MathS.DestroyUnload is called.
        /// </summary>
        public static void clear()
        {
            if (publicLabel != null)
            {
                for (int i = 0; i < publicLabel.Count; i++)
                {
                    if (publicLabel[i] != null)
                    {
                        publicLabel[i].dispose();
                        publicLabel[i] = null;
                    }
                }
            }
            publicLabel.Clear();
            MathS.DestroyUnload();
        }

        /// <summary>
        /// Only the camera and layer change here; scale and pos2d are not recomputed, and setSize
        /// and setPos return early when called again with unchanged values.
        /// </summary>
        public void setDrawInBuffer(bool drawInBuffer)
        {
            if (drawInBuffer && camera != YXCanvas.canvas.camera2dBuffer)
            {
                camera = YXCanvas.canvas.camera2dBuffer;
                // Buffered labels use the "2dGUI" layer, while direct labels use "YX2DGUI".
                int layer = MathC.getNameToLayer("2dGUI");
                if (layer < 0)
                {
                    layer = 0;
                }
                label.layer = layer;
                if (!camera.gameObject.active)
                {
                    camera.gameObject.SetActive(true);
                }
            }
            else if (!drawInBuffer && camera != YXCanvas.canvas.camera2d)
            {
                camera = YXCanvas.canvas.camera2d;
                int layer = MathC.getNameToLayer("YX2DGUI");
                if (layer < 0)
                {
                    layer = 0;
                }
                label.layer = layer;
            }
        }

        public void dispose()
        {
            if (label != null)
            {
                // DestroyImmediate is called with allowDestroyingAssets set to true; nulling label
                // makes a second dispose a no-op.
                UnityEngine.Object.DestroyImmediate(label, true);
                label = null;
            }
        }

        public void setPos(float x, float y, float z)
        {
            // While the 2D camera is moving, the coordinates are shifted by its GUI offset before
            // the comparison and the conversion.
            if (YXGraphics.moveCamera && camera == YXCanvas.canvas.camera2d)
            {
                x += YXCanvas.camera2dGUIX;
                y += YXCanvas.camera2dGUIY;
            }
            // The comparison uses the shifted values, so pos2d holds the shifted position, not the
            // caller's.
            if (pos2d.x == x && pos2d.y == y && pos2d.z == z)
            {
                return;
            }
            // Only x and y go through the camera conversion; z is written into the world position
            // unchanged.
            Vector3 wpos = YXMeshArray.getWorldPos(camera, x, y);
            wpos.z = z;
            label.transform.position = wpos;
            pos2d.x = x;
            pos2d.y = y;
            pos2d.z = z;
        }

        public void setSize(float width, float height)
        {
            if (fontWidth == width && fontHeight == height)
            {
                return;
            }

            fontWidth = width;
            fontHeight = height;

            // localScale becomes the world size of a width-by-height screen rectangle at the
            // origin for this camera, so the glyph size tracks fontWidth and fontHeight.
            scale = YXMeshArray.screenSizeToWorldSize(camera, 0, 0, width, height);
            label.transform.localScale = scale;
            // The text extent depends on fontWidth, fontHeight and scale.y, so it is recomputed
            // after all three are updated.
            getStringWidthandHeight();
        }

        public void setColor(int color, int alpha = 255)
        {
            // Pure white 0xffffff is stepped down to 0xfffffe, which gives blue 254/255.
            if (color == 0xffffff)
            {
                color--;
            }
            Color c = labelMesh.color;
            // Example: 0x3366cc gives r = 0x33/255 = 0.2, g = 0.4 and b = 0.8.
            c.r = ((color & 0xff0000) >> 16) / 255f;
            c.g = ((color & 0x00ff00) >> 8) / 255f;
            c.b = ((color & 0x0000ff)) / 255f;

            c.a = alpha / 255f;
            // In the buffer camera the text is drawn opaque, and the requested alpha and colour go
            // to the buffer image instead.
            if (camera == YXCanvas.canvas.camera2dBuffer)
            {
                c.a = 1f;
                YXCanvas.canvas.camer2dBufferImg.meshImg.setAlpha(0, alpha);
                YXCanvas.canvas.camer2dBufferImg.meshImg.setColor(0, c, new Color(0, 0, 0, 0));
            }
            labelMesh.color = c;
        }

        public void setColor(Color color)
        {
            Color c = color;
            if (camera == YXCanvas.canvas.camera2dBuffer)
            {
                float alpha = c.a;
                c.a = 1f;
                YXCanvas.canvas.camer2dBufferImg.meshImg.setAlpha(0, alpha);
                YXCanvas.canvas.camer2dBufferImg.meshImg.setColor(0, c, c);
            }
            labelMesh.color = c;
        }

        /// <summary>
        /// Unlike the other overloads, this one always forces alpha to 1 and never touches the
        /// buffer image.
        /// </summary>
        public void setColor(int r, int g, int b)
        {
            Color c = labelMesh.color;

            c.r = r / 255f;
            c.g = g / 255f;
            c.b = b / 255f;
            c.a = 1f;

            labelMesh.color = c;
        }

        public void drawString(string str, float x, float y, float z)
        {
            // A buffered label draws nothing while the buffer image is missing; otherwise it
            // raises canShowLabel.
            if (camera == YXCanvas.canvas.camera2dBuffer)
            {
                if (YXCanvas.canvas.camer2dBufferImg == null)
                {
                    return;
                }
                YXLabel.canShowLabel = true;
            }
            setPos(x, y, z);
            // str must not be null; re-measuring happens only when the text actually differs.
            if (!str.Equals(labelMesh.text))
            {
                labelMesh.text = str;
                getStringWidthandHeight();
            }
        }

        /// <summary>
        /// Maps integer anchor codes to TextAnchor values, with both 0 and 20 giving UpperLeft. A
        /// code that is not listed still gets stored, but leaves the mesh anchor unchanged. Because
        /// anchor starts at 0, setAnchor(0) on a new label keeps the prefab's anchor.
        /// </summary>
        public void setAnchor(int anchor1)
        {
            if (anchor == anchor1)
            {
                return;
            }
            switch (anchor1)
            {
                case 0:
                case 20:
                    labelMesh.anchor = TextAnchor.UpperLeft;
                    break;
                case 17:
                    labelMesh.anchor = TextAnchor.UpperCenter;
                    break;
                case 24:
                    labelMesh.anchor = TextAnchor.UpperRight;
                    break;
                case 6:
                    labelMesh.anchor = TextAnchor.MiddleLeft;
                    break;
                case 3:
                    labelMesh.anchor = TextAnchor.MiddleCenter;
                    break;
                case 10:
                    labelMesh.anchor = TextAnchor.MiddleRight;
                    break;
                case 36:
                    labelMesh.anchor = TextAnchor.LowerLeft;
                    break;
                case 33:
                    labelMesh.anchor = TextAnchor.LowerCenter;
                    break;
                case 40:
                    labelMesh.anchor = TextAnchor.LowerRight;
                    break;
            }
            anchor = anchor1;
        }

        /// <summary>
        /// Walks the text one character at a time, adding fontWidth or half of it to the current
        /// line width. At each newline it keeps the widest line and adds fontHeight plus fontHeight
        /// times scale.y to the height, which starts at one fontHeight. Example: fontWidth 16,
        /// fontHeight 16, scale.y 0.5 and text "abcd\nab" give a width of max(32, 16) = 32 and a
        /// height of 16 + 16 + 8 = 40.
        /// </summary>
        public void getStringWidthandHeight()
        {
            string str = labelMesh.text;
            float fs = fontWidth;
            float fs2 = fs / 2;
            float tw = 0;
            float th = 0;

            float thh = fontHeight;
            for (int i = 0; i < str.Length; i++)
            {
                string s = str.Substring(i, 1);
                if (s.Equals("\n"))
                {
                    if (tw > th)
                    {
                        th = tw;
                    }
                    tw = 0;
                    thh += fontHeight;
                    thh += fontHeight * scale.y;
                    continue;
                }
                int byteLen = System.Text.Encoding.Default.GetByteCount(s);
                if (byteLen > 1)
                {
                    tw += fs;
                }
                else
                {
                    tw += fs2;
                }
            }
            if (tw > th)
            {
                th = tw;
            }
            if (thh == 0)
            {
                thh = fontHeight;
            }
            stringSize.x = th;
            stringSize.y = thh;
        }

        /// <summary>
        /// Uses the same per-character rule on the given string without touching stringSize; a
        /// newline here counts as a half-width character.
        /// </summary>
        public float StringWidth(string str)
        {
            float fs = fontWidth;
            float fs2 = fs / 2;

            float tw = 0;
            for (int i = 0; i < str.Length; i++)
            {
                string s = str.Substring(i, 1);
                int byteLen = System.Text.Encoding.Default.GetByteCount(s);

                if (byteLen > 1)
                {
                    tw += fs;
                }
                else
                {
                    tw += fs2;
                }
            }
            return tw;

        }

        /// <summary>
        /// Single-character form of the same rule, returning fontWidth or fontWidth / 2.
        /// </summary>
        public float charWidth(char str)
        {
            char[] ch = new char[] { str };
            int byteLen = System.Text.Encoding.Default.GetByteCount(ch, 0, 1);
            if (byteLen > 1)
            {
                return fontWidth;
            }

            return fontWidth / 2;
        }
    }
}
