/*
 * Packs Unity vectors, bounds and Color32 values into fixed-size byte arrays and reads them back
 * from a buffer at a given offset. Each getBytes overload writes components as consecutive 4-byte
 * floats in BitConverter's native byte order, and the matching To* reader expects exactly that
 * layout, so writer and reader must change together. Bounds reuse the Vector3 layout twice, and
 * Color32 uses one byte per channel.
 */
using System;
using UnityEngine;

class BitHelper
{

    public static byte[] getBytes(Vector2 pos)      //这个地方不要用 Buffer.BlockCopy方式编码，否则在读的时候会报错，事实证明还是老方式更安全一点
    {
        
        var buf = new byte[8];
        // x fills bytes 0-3 and y fills bytes 4-7, so a Vector2 always takes 8 bytes.
        BitConverter.GetBytes(pos.x).CopyTo(buf, 0);
        BitConverter.GetBytes(pos.y).CopyTo(buf, 4);
        return buf;
    }

    /// <summary>
    /// Reads 8 bytes from pos; buf must hold at least pos+8 bytes or BitConverter throws.
    /// </summary>
    public static Vector2 ToVector2(byte[] buf, int pos)
    {
        Vector2 v;
        v.x = BitConverter.ToSingle(buf, pos + 0);
        v.y = BitConverter.ToSingle(buf, pos + 4);
        return v;
    }

    public static byte[] getBytes(Vector3 pos)
    {
        var buf = new byte[12];
        BitConverter.GetBytes(pos.x).CopyTo(buf, 0);
        BitConverter.GetBytes(pos.y).CopyTo(buf, 4);
        BitConverter.GetBytes(pos.z).CopyTo(buf, 8);
        return buf;
    }

    public static Vector3 ToVector3(byte[] buf, int pos)
    {
        Vector3 v;
        v.x = BitConverter.ToSingle(buf, pos + 0);
        v.y = BitConverter.ToSingle(buf, pos + 4);
        v.z = BitConverter.ToSingle(buf, pos + 8);

        return v;
    }

    public static byte[] getBytes(Vector4 pos)
    {
        var buf = new byte[16];
        BitConverter.GetBytes(pos.x).CopyTo(buf, 0);
        BitConverter.GetBytes(pos.y).CopyTo(buf, 4);
        BitConverter.GetBytes(pos.z).CopyTo(buf, 8);
        BitConverter.GetBytes(pos.w).CopyTo(buf, 12);
        return buf;
    }

    public static Vector4 ToVector4(byte[] buf, int pos)
    {
        Vector4 v;
        v.x = BitConverter.ToSingle(buf, pos + 0);
        v.y = BitConverter.ToSingle(buf, pos + 4);
        v.z = BitConverter.ToSingle(buf, pos + 8);
        v.w = BitConverter.ToSingle(buf, pos + 12);
        return v;
    }

    public static byte[] getBytes(Bounds bound)
    {
        // Layout is center at bytes 0-11 and size at 12-23; a unit box at the origin stores
        // (0,0,0) then (1,1,1).
        var buf = new byte[24];
        getBytes(bound.center).CopyTo(buf, 0);
        getBytes(bound.size).CopyTo(buf, 12);
        return buf;
    }

    public static Bounds ToBounds(byte[] bytes, int pos)
    {
        // Bounds takes center then size, the same order getBytes(Bounds) writes them.
        Bounds bound = new Bounds(ToVector3(bytes, pos), ToVector3(bytes, pos + 12));
        return bound;
    }

    // MapTile
    public static byte[] getBytes(Color32 color)
    {
        // Alpha is stored first, so ToColor32 must read a, r, g, b in this order.
        var buf = new byte[4] 
		{ 
			color.a, 
			color.r, 
			color.g, 
			color.b
		};
        return buf;
    }

    public static Color32 ToColor32(byte[] buf, int pos)
    {
        Color32 color;
        color.a = buf[pos + 0];
        color.r = buf[pos + 1];
        color.g = buf[pos + 2];
        color.b = buf[pos + 3];
        return color;
    }

}
