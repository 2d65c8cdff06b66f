/*
 * Extends the base sprite data with a SpriteAttribute and sends paint, run and dispose calls on to
 * it. Its dispose and init use `new`, so they only run when called through a SpriteOtherData
 * reference; a call through a YXSpriteOtherData reference reaches only the base versions.
 */
using UnityEngine;
using quavoza;

public class SpriteOtherData : YXSpriteOtherData
{
    public SpriteAttribute spriteattribute;
    public SpriteOtherData(BrewGameSprite bs1)
        : base(bs1)
    {
        // The base constructor has already set bs, so the attribute gets the same owner.
        spriteattribute = new SpriteAttribute(bs);
    }

    public new void dispose()
    {
        base.dispose();
        if (spriteattribute != null)
        {
            spriteattribute.dispose();
            spriteattribute = null;
        }
    }

    public new void init()
    {
        base.init();
    }

    /// <summary>
    /// Kept apart from init so the skill table is loaded only when the caller asks for it.
    /// </summary>
    public void initWidthScript()
    {
        if (spriteattribute != null)
        {
            spriteattribute.init();
        }
    }

    public void paint(YXGraphics g, Vector3 addAngles, bool showFreeRect = false, float z = 0, bool drawNow = false, bool onlyChange = true, bool clearMesh = false, bool updataLast = false, bool createObject = false, string objectsName = null, bool objectDraw = false, float addAngle = 0)
    {
        if (spriteattribute != null)
        {
            spriteattribute.paintOtherSprite(g, addAngles, showFreeRect, z, drawNow, onlyChange, clearMesh, updataLast, createObject, objectsName, objectDraw, addAngle);
        }
    }

    public void run()
    {
        if (spriteattribute != null)
        {
            spriteattribute.runOtherSprite();
        }
    }
}
