/*
 * Base per-sprite data for a BrewGameSprite: generic slots for int, long and bool attributes,
 * pathfinding buffers and state, an attack target and hit count. The constructor marks every
 * numeric slot unset, and init resets the view and pathfinding state.
 */
using quavoza;
using UnityEngine;

public class YXSpriteOtherData
{
	public BrewGameSprite bs;
	
	public int[] attribute = new int[50];
	
	public long[] attribute64 = new long[50];

	public bool[] attributeBoolean = new bool[50];

	public int oldViewRow;
	public int oldViewLine;

	public short ccPathLen;
	/// <summary>
	/// Path buffer of up to 200 steps; ccPathLen holds how many are used.
	/// </summary>
	public short[] ccPath = new short[200];
	public sbyte cfindState;
	public short ery;
	public short elx;
	public sbyte findPathState;

	public BrewGameSprite attackSp;

	public sbyte movecisu;
	public int hitCount;

	public int[] spmask=new int[20];

	public YXSpriteOtherData(BrewGameSprite bs1)
	{
		this.bs = bs1;
		// -1 marks every int and long slot as unset, except the two long slots set to 0 below.
		for(int i = 0; i < 50; i++)
        {
		    attribute[i] = -1;
		}
        for (int i = 0; i < 50; i++)
        {
            attribute64[i] = -1;
        }
        for (int i = 0; i < 50; i++)
        {
            attributeBoolean[i] = false;
        }
        attribute64[8]=0;//显示了状态文本
        attribute64[7]=0;//当前动画时间
	}

    public void init()
    {
        oldViewRow = 0;
        oldViewLine = 0;
        ery = 0;
        elx = 0;
        // -99 is the starting pathfinding state that init sets.
        findPathState = (sbyte)(-99);
        attackSp = null;
        movecisu = (sbyte)(1);
        hitCount = 0;
    }

    public void dispose()
    {
    }
}
