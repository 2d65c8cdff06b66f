/*
 * Holds effect ids and offers a virtual setItemData for an item GameObject at an index; the base
 * version does nothing.
 */
using UnityEngine;
using quavoza;

public class YXNewUIItemData
{

    public long[] effectId;


    public YXNewUIItemData()
    {
    }

    public virtual void setItemData(GameObject item, int index)
    {
    }
}
