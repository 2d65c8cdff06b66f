/*
 * Wraps the 3D GameObject of a BrewGameSprite: it loads or receives the model, adds a
 * YXBaseAnimatorControl bound back to the sprite, and applies per-sprite rotation, static flag and
 * animator speed from tables indexed by spIndex. Models are loaded synchronously from a prefab, or
 * asynchronously by a coroutine that leaves the instance in the static tempSprites for the next
 * sprite built with `asynchronous` set. Particle effects can be attached to named child points and
 * started when an animation reaches a given frame. Positions on the faces, edges and corners of
 * the model's skinned-mesh bounds are computed for placing other objects.
 */
using System;
using UnityEngine;
using System.Collections;
using quavoza;
using System.Collections.Generic;

public class YX3DSprite
{
    public BrewGameSprite bs;

    public GameObject sp;
    public YXBaseAnimatorControl ybc;
    public float firstRotion;
    public GameObject gspexfect;
    public ParticleSystem gspexfectpa;
    /// <summary>
    /// Handoff slot between the async loader coroutine and create3DSprite. It holds at most one
    /// loaded instance, and create3DSprite clears it after taking it.
    /// </summary>
    public static GameObject tempSprites;
    /// <summary>
    /// Set by init from the speed table; unfreeze restores it.
    /// </summary>
    public float animatorSpeed;

    /// <summary>
    /// Found lazily by getPosition and cached, together with the object it was found under.
    /// </summary>
    private SkinnedMeshRenderer smr;
    private GameObject smrObject;
    public YX3DSprite(BrewGameSprite bs1, bool asynchronous)
    {
        this.bs = bs1;
        // firstRotion is still 0 here, so the model starts unrotated around y, and init later
        // applies the table rotation.
        create3DSprite(this.bs.yxd.dataFileName, firstRotion, asynchronous);
    }

    public void init()
    {
        // Table 90 gives a y rotation per sprite index, table 91 a static flag, and table 148 a
        // speed in thousandths, so 1500 becomes 1.5.
        int[] rotions = (int[])mvs.loadObject(90);
        if (rotions != null && bs.spIndex < rotions.Length)
        {
            firstRotion = rotions[bs.spIndex];
            if (sp != null)
            {
                sp.transform.rotation = Quaternion.Euler(new Vector3(0, firstRotion, 0));
                bool[] staticFlags = (bool[])mvs.loadObject(91);
                if (staticFlags != null)
                {
                    sp.isStatic = staticFlags[bs.spIndex];
                }
            }
        }
        int[] speeds = (int[])mvs.loadObject(148);
        if (speeds != null && bs.spIndex < speeds.Length)
        {
            animatorSpeed = speeds[bs.spIndex] / 1000f;
        }
    }

    /// <summary>
    /// Coroutine that loads the bundle bytes, either raw or from a TextAsset, and builds an
    /// AssetBundle from memory. It instantiates the bundle's main asset and unloads the bundle with
    /// false, which keeps the instance alive. The result appears in tempSprites only after one more
    /// yielded frame, so the coroutine must finish before a YX3DSprite is built asynchronously.
    /// </summary>
    public static System.Collections.IEnumerator yb_asynchronousloadUnity3dSprite(string spritename)
    {
        string tempstr = yxpublic.getUnity3dPlatFormPath("unity3d/sprite/" + spritename + ".prefab");
        object o1 = yxpublic.Resources_Load(tempstr, yxpublic.hzbytes, typeof(TextAsset), false);
        byte[] buns = null;
        if (o1 is byte[])
        {
            buns = (byte[])o1;
        }
        else
        {
            TextAsset tt = (TextAsset)o1;
            buns = tt.bytes;
        }
        AssetBundleCreateRequest abc = AssetBundle.CreateFromMemory(buns);
        yield return abc;
        AssetBundle ab = abc.assetBundle;
        GameObject sp = GameObject.Instantiate(ab.mainAsset) as GameObject;
        ab.Unload(false);

        yield return 0;
        tempSprites = sp;
    }

    /// <summary>
    /// The synchronous path falls back to the default prefab when the named one is missing, but
    /// still names the instance after the requested model. The asynchronous path assumes
    /// tempSprites is filled; with it null, setting sp.name throws.
    /// </summary>
    public void create3DSprite(string gameobjNamestr, float rotion, bool asynchronous)
    {
        Vector3 v = new Vector3(0, 0, -2);
        Quaternion q = Quaternion.Euler(new Vector3(0, rotion, 0));
        if (asynchronous)
        {
            sp = tempSprites;
        }
        else
        {
            string path = "prefab/sprite/" + gameobjNamestr;
            UnityEngine.Object o1 = yxpublic.Resources_Load(path, yxpublic.hzprefab, false) as UnityEngine.Object;
            if (o1 == null)
            {
                o1 = yxpublic.Resources_Load("prefab/base/default", yxpublic.hzprefab, false) as UnityEngine.Object;
            }
            sp = GameObject.Instantiate(o1, v, q) as GameObject;
        }
        sp.name = gameobjNamestr;
        ybc = sp.AddComponent<YXBaseAnimatorControl>();
        ybc.bs = bs;
        // Clearing the slot makes each async-loaded instance belong to exactly one sprite.
        if (asynchronous)
        {
            tempSprites = null;
        }
    }

    public void dispose()
    {
        if (sp != null)
        {
            yxpublic.Destroy(sp);
            sp = null;
        }
        if (gspexfect != null)
        {
            yxpublic.Destroy(gspexfect);
            gspexfect = null;
            gspexfectpa = null;
        }
    }

    public void setActionToActionType(int actionType1, int type)
    {
        if (ybc != null)
        {
            ybc.setActionToActionType(actionType1, type);
        }
    }

    /// <summary>
    /// Returns 0 when no animator control exists.
    /// </summary>
    public int getActionType()
    {
        if (ybc == null)
        {
            return 0;
        }
        return ybc.getActionType();
    }

    /// <summary>
    /// Unlike setActionToActionType, this does not check ybc for null.
    /// </summary>
    public void setPlaySpeed(float speed)
    {
        ybc.setAnimatorSpeed(speed);
    }

    public void setVisible(bool show)
    {
        if (this.sp != null)
        {
            this.sp.SetActive(show);
        }
    }

    /// <summary>
    /// Returns null when the model has no child called rootName. Otherwise the effect is created at
    /// that child's world position. A particle effect is stored as this sprite's effect and stopped
    /// until playEffect starts it; sizeType -1 skips resizing. With setParent the effect follows
    /// the model.
    /// </summary>
    public GameObject add3dEffect(string rootName, string effectName, bool isParticle = false, bool setParent = false, bool useParticleScript = true, int sizeType = -1, float size = 1, bool setChild = false)
    {
        Transform tt = sp.transform.FindChild(rootName);
        GameObject go1 = null;
        if (tt != null)
        {
            go1 = tt.gameObject;
        }
        if (go1 != null)
        {
            Vector3 v = go1.transform.position;
            GameObject effect = GameObject.Instantiate((UnityEngine.Object)yxpublic.Resources_Load("prefab/Effect/" + effectName, yxpublic.hzprefab, false)) as GameObject;

            effect.transform.position = v;
            if (isParticle)
            {
                gspexfect = effect;
                gspexfectpa = gspexfect.GetComponent<ParticleSystem>();
                gspexfectpa.Stop();
                if (sizeType != -1)
                {
                    if (useParticleScript)
                    {
                        // Resizing goes through paintCanvas or MathS; in the MathS call, sizeType
                        // == 1 is passed as a flag.
                        paintCanvas.setParticleSystemSize(effect, size);
                    }
                    else
                    {
                        MathS.setParticleSystemSize(effect, size, setChild, sizeType == 1);
                    }
                }
            }
            if (setParent)
            {
                effect.transform.parent = sp.transform;
            }
            return effect;
        }
        return null;
    }

    public void setAnimatorSpeed(float speed)
    {
        ybc.setAnimatorSpeed(speed);
    }

    /// <summary>
    /// Plays the stored particle once, when the current action is actionType and clip 0 has reached
    /// frameIndex. With frameIndex 12, frames 10 and 11 do nothing and frame 12.3 plays it.
    /// canPlayFrame is then cleared, so it does not fire again until the animator control sets it
    /// back.
    /// </summary>
    public void playEffect(int actionType, float frameIndex)
    {
        if (ybc.isActionType(actionType))
        {
            float v7 = ybc.getPlayClipFrame(0);
            if (ybc.canPlayFrame && v7 >= frameIndex)
            {
                if (gspexfectpa != null)
                {
                    gspexfectpa.Play();
                }
                ybc.canPlayFrame = false;
            }
        }
    }

    /// <summary>
    /// Depth-first search through the children in order. obj ends up as the direct child of spobj
    /// under which the renderer was found, not always the renderer's own object. It stays null when
    /// spobj itself has the renderer or none is found.
    /// </summary>
    public static SkinnedMeshRenderer getSkinnedMesh(GameObject spobj, out GameObject obj)
    {
        obj = null;
        if (spobj == null)
        {
            return null;
        }
        SkinnedMeshRenderer sme = spobj.GetComponent<SkinnedMeshRenderer>();
        if (sme == null)
        {
            for (int i = 0; i < spobj.transform.childCount; i++)
            {
                Transform t1 = spobj.transform.GetChild(i);
                sme = getSkinnedMesh(t1.gameObject, out obj);
                if (sme != null)
                {
                    obj = t1.gameObject;
                    return sme;
                }
            }
        }
        return sme;
    }

    /// <summary>
    /// Same search as getSkinnedMesh but without the out object; spobj must not be null.
    /// </summary>
    public static MeshFilter getMeshFilter(GameObject spobj)
    {
        MeshFilter mf = spobj.GetComponent<MeshFilter>();
        if (mf == null)
        {
            for (int i = 0; i < spobj.transform.childCount; i++)
            {
                Transform t1 = spobj.transform.GetChild(i);
                mf = getMeshFilter(t1.gameObject);
                if (mf != null)
                {
                    return mf;
                }
            }
        }
        return mf;
    }

    public static Vector3 getBoundsSize(GameObject sp)
    {
        GameObject o1;
        SkinnedMeshRenderer sme;
        sme = getSkinnedMesh(sp, out o1);
        if (sme != null)
        {
            return sme.bounds.size;
        }
        // Models without a skinned mesh report a unit size.
        return Vector3.one;
    }

    /// <summary>
    /// Returns a world point on the model's skinned-mesh bounds, or Vector3.zero if it has none.
    /// direction picks a face, edge or corner family and type picks the variant. Each offset is a
    /// bounds extent measured along one of the model's local axes turned into world space.
    /// </summary>
    public Vector3 getPosition(int direction, int type = 0, Camera camera = null, bool screenPos = false)
    {
        if (smr == null)
        {
            smr = getSkinnedMesh(this.sp, out smrObject);
        }
        if (smr == null)
        {
            return Vector3.zero;
        }
        // This local bs is the Bounds and hides the sprite field of the same name within this
        // method.
        Bounds bs = smr.bounds;
        Vector3 v = sp.transform.position;
        // Combinations not listed, such as direction 6 with type 1, leave v at the model's pivot
        // position. Example: with centre (0,1,0), extents (0.5,1,0.3) and no rotation, direction 1
        // type 1 gives (0.5,1,0) and direction 0 type 2 gives (-0.5,2,0.3).
        switch (direction)
        {
            // Only direction 0 has a type 0, which returns the bounds centre.
            case 0:
                switch (type)
                {
                    case 0:
                        v = bs.center;
                        break;
                    case 1:
                        v = bs.center + bs.extents.x * sp.transform.TransformDirection(Vector3.left);
                        break;
                    case 2:
                        v = bs.center + bs.extents.x * sp.transform.TransformDirection(Vector3.left);
                        v += bs.extents.z * sp.transform.TransformDirection(Vector3.forward);
                        v += bs.extents.y * sp.transform.TransformDirection(Vector3.up);
                        break;
                    case 3:
                        v = bs.center + bs.extents.x * sp.transform.TransformDirection(Vector3.left);
                        v += bs.extents.z * sp.transform.TransformDirection(Vector3.forward);
                        break;
                }
                break;
            case 1:
                switch (type)
                {
                    case 1:
                        v = bs.center + bs.extents.x * sp.transform.TransformDirection(Vector3.right);
                        break;
                    case 2:
                        v = bs.center + bs.extents.x * sp.transform.TransformDirection(Vector3.right);
                        v += bs.extents.z * sp.transform.TransformDirection(Vector3.forward);
                        v += bs.extents.y * sp.transform.TransformDirection(Vector3.up);
                        break;
                    case 3:
                        v = bs.center + bs.extents.x * sp.transform.TransformDirection(Vector3.right);
                        v += bs.extents.z * sp.transform.TransformDirection(Vector3.forward);
                        break;
                }
                break;
            case 2:
                switch (type)
                {
                    case 1:
                        v = bs.center + bs.extents.y * sp.transform.TransformDirection(Vector3.up);
                        break;
                    case 2:
                        v = bs.center + bs.extents.x * sp.transform.TransformDirection(Vector3.left);
                        v += bs.extents.z * sp.transform.TransformDirection(Vector3.forward);
                        v += bs.extents.y * sp.transform.TransformDirection(Vector3.down);
                        break;
                    case 3:
                        v = bs.center + bs.extents.y * sp.transform.TransformDirection(Vector3.up);
                        v += bs.extents.z * sp.transform.TransformDirection(Vector3.forward);
                        break;
                }
                break;
            case 3:
                switch (type)
                {
                    case 1:
                        v = bs.center + bs.extents.y * sp.transform.TransformDirection(Vector3.down);
                        break;
                    case 2:
                        v = bs.center + bs.extents.x * sp.transform.TransformDirection(Vector3.right);
                        v += bs.extents.z * sp.transform.TransformDirection(Vector3.forward);
                        v += bs.extents.y * sp.transform.TransformDirection(Vector3.down);
                        break;
                    case 3:
                        v = bs.center + bs.extents.y * sp.transform.TransformDirection(Vector3.down);
                        v += bs.extents.z * sp.transform.TransformDirection(Vector3.forward);
                        break;
                }
                break;
            case 4:
                switch (type)
                {
                    case 1:
                        v = bs.center + bs.extents.z * sp.transform.TransformDirection(Vector3.forward);
                        break;
                    case 2:
                        v = bs.center + bs.extents.x * sp.transform.TransformDirection(Vector3.left);
                        v += bs.extents.z * sp.transform.TransformDirection(Vector3.back);
                        v += bs.extents.y * sp.transform.TransformDirection(Vector3.up);
                        break;
                    case 3:
                        v = bs.center + bs.extents.x * sp.transform.TransformDirection(Vector3.left);
                        v += bs.extents.z * sp.transform.TransformDirection(Vector3.back);
                        break;
                }
                break;
            case 5:
                switch (type)
                {
                    case 1:
                        v = bs.center + bs.extents.z * sp.transform.TransformDirection(Vector3.back);
                        break;
                    case 2:
                        v = bs.center + bs.extents.x * sp.transform.TransformDirection(Vector3.right);
                        v += bs.extents.z * sp.transform.TransformDirection(Vector3.back);
                        v += bs.extents.y * sp.transform.TransformDirection(Vector3.up);
                        break;
                    case 3:
                        v = bs.center + bs.extents.x * sp.transform.TransformDirection(Vector3.right);
                        v += bs.extents.z * sp.transform.TransformDirection(Vector3.back);
                        break;
                }
                break;
            case 6:
                switch (type)
                {
                    case 2:
                        v = bs.center + bs.extents.x * sp.transform.TransformDirection(Vector3.left);
                        v += bs.extents.z * sp.transform.TransformDirection(Vector3.back);
                        v += bs.extents.y * sp.transform.TransformDirection(Vector3.down);
                        break;
                    case 3:
                        v = bs.center + bs.extents.y * sp.transform.TransformDirection(Vector3.up);
                        v += bs.extents.z * sp.transform.TransformDirection(Vector3.back);
                        break;
                }
                break;
            case 7:
                switch (type)
                {
                    case 2:
                        v = bs.center + bs.extents.x * sp.transform.TransformDirection(Vector3.right);
                        v += bs.extents.z * sp.transform.TransformDirection(Vector3.back);
                        v += bs.extents.y * sp.transform.TransformDirection(Vector3.down);
                        break;
                    case 3:
                        v = bs.center + bs.extents.y * sp.transform.TransformDirection(Vector3.down);
                        v += bs.extents.z * sp.transform.TransformDirection(Vector3.back);
                        break;
                }
                break;
            // Directions 8 to 11 only have type 3, which gives the four left/right and up/down
            // edge midpoints on the centre plane along z.
            case 8:
                switch (type)
                {
                    case 3:
                        v = bs.center + bs.extents.x * sp.transform.TransformDirection(Vector3.left);
                        v += bs.extents.y * sp.transform.TransformDirection(Vector3.up);
                        break;
                }
                break;
            case 9:
                switch (type)
                {
                    case 3:
                        v = bs.center + bs.extents.x * sp.transform.TransformDirection(Vector3.right);
                        v += bs.extents.y * sp.transform.TransformDirection(Vector3.up);
                        break;
                }
                break;
            case 10:
                switch (type)
                {
                    case 3:
                        v = bs.center + bs.extents.x * sp.transform.TransformDirection(Vector3.left);
                        v += bs.extents.y * sp.transform.TransformDirection(Vector3.down);
                        break;
                }
                break;
            case 11:
                switch (type)
                {
                    case 3:
                        v = bs.center + bs.extents.x * sp.transform.TransformDirection(Vector3.right);
                        v += bs.extents.y * sp.transform.TransformDirection(Vector3.down);
                        break;
                }
                break;
        }
        // Converts to GUI coordinates with the given camera; camera must be supplied when
        // screenPos is true.
        if (screenPos)
        {
            v = YXMeshArray.WorldToGUIPoint(camera,v,true);
        }
        return v;
    }
}
