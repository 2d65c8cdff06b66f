/*
 * Plays a short opening rotation of a UI backdrop and passes its angles to the drawing code. A
 * hidden GameObject holds the rotation. On each runStartRot call, the rotation is rebuilt from the
 * static rotations pair, the current stage's partial turn is added, and the resulting Euler angles
 * are stored in startRot. The stages run tilt, spin and untilt, then count rs down to zero.
 * paintBackImage and paintStartRot read startRot and rs to decide whether and how to rotate what
 * they draw, so runStartRot must be called before painting for the animation to advance.
 */
using UnityEngine;
using quavoza;

public class RotateUI
{
    /// <summary>
    /// Progress of the current stage, from 0 to 1. It grows by deltaTime times 2, so each stage
    /// lasts about half a second.
    /// </summary>
    public float startZtime;
    /// <summary>
    /// Stage 0 tilts, 1 spins, 2 untilts and 3 counts rs down.
    /// </summary>
    public int stateRot;
    public GameObject stateRotGo;
    public Vector3 startRot = Vector3.zero;
    /// <summary>
    /// Number of calls left after the animation ends; painting branches on its value, and 0 means
    /// finished.
    /// </summary>
    public int rs = 3;
    /// <summary>
    /// Replaces the static pair shared by every instance, while null keeps the current pair. The
    /// array needs at least two entries because indexes 0 and 1 are read.
    /// </summary>
    public RotateUI(int[] rotations1)
    {
        if (rotations1 != null)
        {
            RotateUI.rotations = rotations1;
        }
    }
    /// <summary>
    /// Index 0 is the tilt about the world x axis and index 1 the spin about the helper's up axis,
    /// both in degrees.
    /// </summary>
    public static int[] rotations = new int[]
	{
		0,
		-180
	};
    public void dispose()
    {
        if (this.stateRotGo != null)
        {
            yxpublic.Destroy(this.stateRotGo, false, 0f);
        }
    }
    /// <summary>
    /// Creates the helper on first use and resets it to yaw rotations[1] on every call. Each stage
    /// therefore applies its turns to the same base instead of piling them up across frames.
    /// </summary>
    public void initGoo()
    {
        if (this.stateRotGo == null)
        {
            this.stateRotGo = new GameObject();
            this.stateRotGo.transform.name = "stateRotGo";
        }
        Quaternion quaternion = Quaternion.identity;
        quaternion.eulerAngles = new Vector3(0f, (float)RotateUI.rotations[1], 0f);
        this.stateRotGo.transform.rotation = quaternion;
    }
    public int runStartRot()
    {
        if (!YXCanvas.isRun(0))
        {
            return this.rs;
        }
        switch (this.stateRot)
        {
        case 0:
            // With no tilt, stage 0 is skipped and stage 1 runs within the same call.
            if (RotateUI.rotations[0] == 0)
            {
                this.stateRot = 1;
                this.startZtime = 0f;
                this.runStartRot();
            }
            else
            {
                this.initGoo();
                // Mathf.Lerp clamps t, so a startZtime just past 1 still gives the full angle.
                float angle = Mathf.Lerp(0f, (float)RotateUI.rotations[0], this.startZtime);
                this.stateRotGo.transform.Rotate(Vector3.left, angle, Space.World);
                if (this.startZtime < 1f)
                {
                    this.startZtime += Time.deltaTime * 2f;
                }
                else
                {
                    this.stateRot = 1;
                    this.startZtime = 0f;
                }
                this.startRot = this.stateRotGo.transform.rotation.eulerAngles;
                return this.rs;
            }
            break;
        case 1:
            this.initGoo();
            // Reapplies the finished tilt, because initGoo has just cleared it.
            if (RotateUI.rotations[0] != 0)
            {
                this.stateRotGo.transform.Rotate(Vector3.left, (float)RotateUI.rotations[0], Space.World);
            }
            // With the default {0, -180} at 60 fps, startZtime grows by about 0.033 per frame, so
            // the spin reaches -180 after roughly 30 frames.
            float angle2 = Mathf.Lerp(0f, (float)RotateUI.rotations[1], this.startZtime);
            this.stateRotGo.transform.Rotate(this.stateRotGo.transform.up, angle2, Space.World);
            if (this.startZtime < 1f)
            {
                this.startZtime += Time.deltaTime * 2f;
                this.startRot = this.stateRotGo.transform.rotation.eulerAngles;
                return this.rs;
            }
            if (RotateUI.rotations[0] != 0)
            {
                this.stateRot = 2;
                this.startZtime = 0f;
            }
            else
            {
                // With no tilt to undo, this jumps to the countdown and runs it at once, taking rs
                // from 3 to 2.
                this.stateRot = 3;
                this.startZtime = 0f;
                this.startRot = Vector3.zero;
                this.runStartRot();
                return this.rs;
            }
            this.startRot = this.stateRotGo.transform.rotation.eulerAngles;
            return this.rs;
        case 2:
            this.initGoo();
            // Rebuilds the full tilt and spin, then turns back by the tilt about the opposite
            // axis.
            this.stateRotGo.transform.Rotate(Vector3.left, (float)RotateUI.rotations[0], Space.World);
            this.stateRotGo.transform.Rotate(this.stateRotGo.transform.up, (float)RotateUI.rotations[1], Space.World);
            float angle3 = Mathf.Lerp(0f, (float)RotateUI.rotations[0], this.startZtime);
            this.stateRotGo.transform.Rotate(Vector3.right, angle3, Space.World);
            if (this.startZtime < 1f)
            {
                this.startZtime += Time.deltaTime * 2f;
                this.startRot = this.stateRotGo.transform.rotation.eulerAngles;
            }
            else
            {
                this.stateRot = 3;
                this.startZtime = 0f;
                this.startRot = Vector3.zero;
                yxpublic.Destroy(this.stateRotGo, false, 0f);
            }
            break;
        case 3:
            // The countdown gives painting one call with rs at 2 and one with rs at 1 before it
            // reaches 0.
            if (this.rs > 0)
            {
                this.rs--;
            }
            break;
        }
        return this.rs;
    }
    /// <summary>
    /// Draws caBackImage stretched to the pwidth by pheight area, rotated by startRot, but only
    /// while rs is above 0. The source region skips the image's first and last pixel columns.
    /// </summary>
    public void paintStartRot(YXGraphics g)
    {
        if (!YXCanvas.isRun(1))
        {
            return;
        }
        if (this.rs > 0)
        {
            if (YXbaseUIInterFace.caBackImage != null)
            {
                bool flag = YXbaseUIInterFace.caBackImage.setAnchor(new Vector2(-0.5f, 1f));
                float num = (float)yxpublic.pwidth2(false);
                float num2 = (float)yxpublic.pheight(false);
                g.drawRegion(YXbaseUIInterFace.caBackImage, 1f, 0f, (float)(YXbaseUIInterFace.caBackImage.getWidth(false) - 2), (float)YXbaseUIInterFace.caBackImage.getHeight(false), 8, num, num2, 20, this.startRot, (float)yxpublic.pwidth(false) / (float)YXbaseUIInterFace.caBackImage.getWidth(false), (float)yxpublic.pheight(false) / (float)YXbaseUIInterFace.caBackImage.getHeight(false), true, 0f, false, -9f, flag);
                YXbaseUIInterFace.caBackImage.restoreAnchor();
            }
        }
    }
    public void paintBackImage(YXGraphics g, quavoza.Image backImage, float[] uipos)
    {
        if (!YXCanvas.isRun(0))
        {
            return;
        }
        if (backImage != null)
        {
            bool flag = true;
            float num = uipos[0];
            float num2 = uipos[1];
            Vector3 rotation = Vector3.zero;
            if (this.rs > 0)
            {
                // When rs is 2 or 3 the image is drawn rotated around the new anchor; when rs is 1
                // it is drawn flat.
                if (this.rs >= 2)
                {
                    rotation = this.startRot;
                    flag = backImage.setAnchor(new Vector2(-0.5f, 1f));
                    // uipos holds x, y, width and height. The draw point moves to x plus half the
                    // width and y plus the height to match the anchor.
                    num = uipos[0] + uipos[2] / 2f;
                    num2 = uipos[1] + uipos[3];
                }
                else
                {
                    flag = false;
                }
            }
            // The scale factors stretch the whole image to the width and height in uipos.
            g.drawRegion(backImage, 0f, 0f, (float)backImage.getWidth(false), (float)backImage.getHeight(false), 0, num, num2, 20, rotation, uipos[2] / (float)backImage.getWidth(false), uipos[3] / (float)backImage.getHeight(false), true, 0f, false, 989f, flag);
            if (this.rs > 0)
            {
                backImage.restoreAnchor();
            }
        }
    }
}
