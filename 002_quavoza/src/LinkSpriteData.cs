/*
 * Loads, advances and draws extra sprites attached to a host BrewGameSprite, selected by the
 * host's current action and frame. The static setLinkSprite reads a .dat file through BrewGameGzip
 * into three things: rows of 25 shorts (linkData), a per-action, per-frame list of row indices
 * (linkSpriteToAction), and the sprites those rows draw. Before that, it releases cached sprites
 * the previous file linked that nothing else still uses. runLinkSp updates the state, frame and
 * captured position stored inside each row. paintLinkSp draws rows either statically for the
 * current host frame or from that stored state, filtering them by its isafter flag. Playback state
 * lives in linkData itself, so cleanLinkSp or a reload discards it.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using quavoza;

/// <summary>
/// One instance is held in a host sprite's lsd field and reads that host's action, frame and
/// position on every run and paint call.
/// </summary>
public class LinkSpriteData
{
    /// <summary>
    /// Name of the loaded .dat file, without folder or extension; setLinkSprite compares it to skip
    /// reloading the same file.
    /// </summary>
    private string linkDataFileName;
    /// <summary>
    /// Sprites referenced by column 0 of each linkData row; while it is null, runLinkSp and
    /// paintLinkSp do nothing.
    /// </summary>
    public BrewGameSprite[] linkSprite;
    public int linkSpriteTotal;

    /// <summary>
    /// Indexed [action][frame]; element 0 of each innermost array is a count n, and elements 1 to n
    /// are row indices into linkData that apply on that host frame.
    /// </summary>
    private short[][][] linkSpriteToAction;
    /// <summary>
    /// Frame count per host action as read from the file; left null when the file's first name
    /// matches the host's own data file, and then only the inner array length bounds the frame
    /// lookup.
    /// </summary>
    private short[] linkSpriteToActionActionFrameTotal;
    /// <summary>
    /// Each row holds 25 shorts. Columns read here: 0 sprite index, 1 action of that sprite, 2
    /// start frame, 3 and 4 offsets from the host, 5 matched against isafter, 6 zero for static
    /// drawing or nonzero for triggered playback, 7 and 8 playback and positioning flags, 20 state
    /// (0 idle, 1 playing, 2 finished), 21 and 22 captured position, 23 current frame.
    /// </summary>
    private short[][] linkData;
    private int linkDataTotal;

    BrewGameSprite bgs;


    /// <summary>
    /// Stores the host that drives every lookup, then clears all tables.
    /// </summary>
    public LinkSpriteData(BrewGameSprite bs1)
    {
        this.bgs = bs1;
        init();
    }

    public void dispose()
    {
        // Drops references only; the linked sprites themselves are disposed by setLinkSprite when
        // no other sprite uses them.
        cleanLinkSp();
    }

    public void init()
    {
        linkSprite = null;
        linkSpriteTotal = 0;
        linkData = null;
        linkDataTotal = 0;
        linkSpriteToAction = null;
        linkDataFileName = null;
        linkSpriteToActionActionFrameTotal = null;
    }

    public void paintLinkSp(YXGraphics g, bool isafter, float z = 0f, bool drawNow = false, bool onlyChange = false)
    {
        if (linkSprite != null)
        {
            int num = 0;
            // Frame index of the host's current action; the checks below keep it inside both the
            // recorded frame total and the table row, otherwise no static rows are drawn.
            int num2 = (int)this.bgs.getActionFrameIndex(0);
            if (this.linkSpriteToActionActionFrameTotal == null || (int)num2 < (int)this.linkSpriteToActionActionFrameTotal[(int)this.bgs.actionIndex])
            {
                if ((int)num2 < this.linkSpriteToAction[(int)this.bgs.actionIndex].Length)
                {
                    num = (int)this.linkSpriteToAction[(int)this.bgs.actionIndex][(int)num2][0];
                }
            }
            if (num != 0)
            {
                // Static pass: rows whose column 6 is 0 are drawn at their fixed frame (column 2)
                // at the host position plus offsets, only while the host is on this frame.
                for (int i = 0; i < num; i++)
                {
                    short[] array = this.linkData[(int)this.linkSpriteToAction[(int)this.bgs.actionIndex][(int)num2][i + 1]];
                    if (array != null)
                    {
                        if ((isafter ? (array[5] == 1) : (array[5] == 0)) && array[6] == 0)
                        {
                            this.linkSprite[(int)array[0]].drawActionFrame(g, (int)array[1], (int)array[2], (int)this.bgs.getX() + (int)array[3], (int)this.bgs.getY() + (int)array[4], false, Vector3.zero, z, drawNow, onlyChange, false, false, false, null, 0f);
                        }
                    }
                }
            }
            // Playback pass: scans every row, not just the current frame's, so a triggered
            // animation keeps drawing after the host moves on. Rows in state 1 draw, and rows
            // whose column 7 is 0 also draw in state 2.
            if (this.linkData != null)
            {
                for (int j = 0; j < this.linkDataTotal; j++)
                {
                    short[] array2 = this.linkData[j];
                    if (array2[20] != 0)
                    {
                        if (array2[20] == 1 || (int)array2[7] == 0)
                        {
                            if (isafter == (array2[5] == 1))
                            {
                                // Column 8 of 1 or 2 draws at the position captured by runLinkSp
                                // at trigger time, with z and the draw flags left at defaults; any
                                // other value follows the host every frame.
                                if ((int)array2[8] == 1 || (int)array2[8] == 2)
                                {
                                    this.linkSprite[(int)array2[0]].drawActionFrame(g, (int)array2[1], (int)array2[23], (int)array2[21], (int)array2[22], false, Vector3.zero, 0f, false, false, false, false, false, null, 0f);
                                }
                                else
                                {
                                    this.linkSprite[(int)array2[0]].drawActionFrame(g, (int)array2[1], (int)array2[23], (int)this.bgs.getX() + (int)array2[3], (int)this.bgs.getY() + (int)array2[4], false, Vector3.zero, z, drawNow, onlyChange, false, false, false, null, 0f);
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Advances triggered rows by one frame per call; paintLinkSp reads columns 20, 21, 22 and 23,
    /// which this method writes.
    /// </summary>
    public void runLinkSp()
    {
        if (linkSprite != null)
        {
            int num = 0;
            int num2 = (int)this.bgs.getActionFrameIndex(0);
            if (this.linkSpriteToActionActionFrameTotal == null || num2 < (int)this.linkSpriteToActionActionFrameTotal[(int)this.bgs.actionIndex])
            {
                if (num2 < this.linkSpriteToAction[(int)this.bgs.actionIndex].Length)
                {
                    num = (int)this.linkSpriteToAction[(int)this.bgs.actionIndex][(int)num2][0];
                }
            }
            if (num != 0)
            {
                for (int i = 0; i < num; i++)
                {
                    short[] array = this.linkData[(int)this.linkSpriteToAction[(int)this.bgs.actionIndex][(int)num2][i + 1]];
                    if (array != null)
                    {
                        // Only rows with nonzero column 6 are triggered, and a row already in
                        // state 1 is left running, so revisiting the frame does not restart it.
                        if (array[6] != 0)
                        {
                            if (array[20] == 0 || array[20] == 2)
                            {
                                // From idle, the frame is set one before the start so the advance
                                // loop in this same call lands on column 2. With column 8 of 1 or
                                // 2, the current host position plus offsets is frozen into columns
                                // 21 and 22.
                                if (array[20] == 0)
                                {
                                    if ((int)array[8] == 1 || (int)array[8] == 2)
                                    {
                                        array[21] = (short)((int)this.bgs.getX() + (int)array[3]);
                                        array[22] = (short)((int)this.bgs.getY() + (int)array[4]);
                                    }
                                    array[23] = (short)((int)array[2] - 1);
                                }
                                else if ((int)array[8] == 1)
                                {
                                    // Re-triggering a finished row recaptures the position only
                                    // when column 8 is 1, so mode 2 keeps the spot from the first
                                    // trigger.
                                    array[21] = (short)((int)this.bgs.getX() + (int)array[3]);
                                    array[22] = (short)((int)this.bgs.getY() + (int)array[4]);
                                }
                                array[20] = 1;
                                // Column 7 of 1 restarts a re-triggered row from column 2; with 0
                                // the frame is not reset here.
                                if ((int)array[7] == 1)
                                {
                                    array[23] = (short)((int)array[2] - 1);
                                }
                            }
                        }
                    }
                }
            }
            if (this.linkData != null)
            {
                // Example: start frame 3 and 6 frames in the linked action. The trigger sets 2,
                // this loop makes it 3, later calls give 4 and 5, and reaching 6 sets state 2.
                // With column 7 of 1 the row then stops and is no longer drawn. With 0 it is set
                // back to 3, and since state-2 rows with column 7 of 0 keep advancing and drawing,
                // it cycles 3, 4, 5 indefinitely.
                for (int j = 0; j < this.linkDataTotal; j++)
                {
                    short[] array2 = this.linkData[j];
                    if (array2[20] != 0)
                    {
                        if (array2[20] == 1 || array2[7] == 0)
                        {
                            if ((int)array2[23] < this.linkSprite[(int)array2[0]].yxd.actionFrameTotals[(int)array2[1]])
                            {
                                array2[23] += 1;
                                if ((int)array2[23] >= this.linkSprite[(int)array2[0]].yxd.actionFrameTotals[(int)array2[1]])
                                {
                                    if ((int)array2[7] == 0)
                                    {
                                        array2[23] = array2[2];
                                    }
                                    array2[20] = 2;
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Resets every table and count to empty, which also discards per-row playback state; the
    /// sprites are not disposed here.
    /// </summary>
    public void cleanLinkSp()
    {
        this.linkSprite = null;
        this.linkData = null;
        this.linkSpriteToAction = null;
        this.linkData = null;
        this.linkSpriteToAction = null;
        this.linkDataFileName = null;
        this.linkSpriteToActionActionFrameTotal = null;
        this.linkSpriteTotal = 0;
        this.linkDataTotal = 0;
    }

    /// <summary>
    /// Attaches link file dataFileName1 to bs, creating its LinkSpriteData on first use. Passing
    /// the name already loaded returns at once with state untouched. Passing null unloads the
    /// current links and leaves bs with none. useScale rescales each row's offsets from the host's
    /// source size to its destination size.
    /// </summary>
    public static void setLinkSprite(BrewGameSprite bs, string dataFileName1, bool useScale)
    {
        if (bs == null)
        {
            return;
        }
        if (bs.lsd == null)
        {
            bs.lsd = new LinkSpriteData(bs);
        }
        if (dataFileName1 != null && bs.lsd.linkDataFileName != null && dataFileName1.Equals(bs.lsd.linkDataFileName))
        {
            return;
        }
        // Each previously linked sprite found in maxSpriteType is disposed and removed. It is kept
        // if some sprite in allSprites or otherSprites shares its data file and image name, or
        // still lists it among its own linked sprites.
        if (bs.lsd.linkSprite != null)
        {
            for (int i = 0; i < bs.lsd.linkSpriteTotal; i++)
            {
                if (bs.lsd.linkSprite[i] != null)
                {
                    for (int j = 0; j < BrewGameSprite.maxSpriteType.size(); j++)
                    {
                        BrewGameSprite brewGameSprite = (BrewGameSprite)BrewGameSprite.maxSpriteType.elementAt(j);
                        if (brewGameSprite != null)
                        {
                            if (bs.lsd.linkSprite[i] == brewGameSprite)
                            {
                                bool flag = true;
                                Vector[] array = new Vector[]
                                {
                                    BrewGameSprite.allSprites,
                                    BrewGameSprite.otherSprites
                                };
                                for (int k = 0; k < array.Length; k++)
                                {
                                    for (int l = 0; l < array[k].size(); l++)
                                    {
                                        BrewGameSprite brewGameSprite2 = (BrewGameSprite)array[k].elementAt(l);
                                        if (brewGameSprite2 != null)
                                        {
                                            if (brewGameSprite.yxd.dataFileName.Equals(brewGameSprite2.yxd.dataFileName) && brewGameSprite.yxd.imageName.Equals(brewGameSprite2.yxd.imageName))
                                            {
                                                flag = false;
                                                break;
                                            }
                                            else if (brewGameSprite2.lsd != null && brewGameSprite2.lsd.linkSprite != null)
                                            {
                                                for (int m = 0; m < brewGameSprite2.lsd.linkSpriteTotal; m++)
                                                {
                                                    if (brewGameSprite2.lsd.linkSprite[m] != null)
                                                    {
                                                        if (brewGameSprite2.lsd.linkSprite[m] == brewGameSprite)
                                                        {
                                                            flag = false;
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                            if (!flag)
                                            {
                                                break;
                                            }
                                        }
                                    }
                                    if (!flag)
                                    {
                                        break;
                                    }
                                }
                                if (flag)
                                {
                                    brewGameSprite.dispose();
                                    BrewGameSprite.maxSpriteType.removeElementAt(j);
                                    // Steps back so the element shifted into slot j by the removal
                                    // is still checked.
                                    j--;
                                }
                            }
                        }
                    }
                }
            }
        }
        // Cleared only after the release scan, because that scan reads the old linkSprite array.
        bs.lsd.cleanLinkSp();
        if (dataFileName1 == null)
        {
            return;
        }
        // The name is recorded before reading, so a file whose first short is not -100 still
        // counts as loaded while its tables stay empty and nothing is drawn.
        bs.lsd.linkDataFileName = dataFileName1;
        string file = yxpublic.resImages(false) + dataFileName1 + ".dat";
        BrewGameGzip brewGameGzip = new BrewGameGzip();
        brewGameGzip.start(file, null);
        int num = brewGameGzip.readShort();
        string[] array2 = null;
        string[] array3 = null;
        // -100 marks the expected layout; any other leading value skips the whole body.
        if (num == -100)
        {
            bool flag2 = true;
            int num2 = 0;
            int num3 = 0;
            // First name list: data file names, indexed by the high part of each packed sprite
            // entry below.
            num = brewGameGzip.readShort();
            if (num != 0)
            {
                array2 = new string[num];
                num2 = num;
                for (int n = 0; n < num; n++)
                {
                    array2[n] = brewGameGzip.readUTF();
                }
                string fileName = MathC.getFileName(bs.yxd.dataFileName);
                // When the first name equals the host's own data file name, per-action frame
                // totals are not kept and linkSpriteToActionActionFrameTotal stays null.
                if (array2[0].Equals(fileName))
                {
                    flag2 = false;
                }
            }
            // Second name list: image names, indexed by the low byte of each packed entry.
            num = brewGameGzip.readShort();
            if (num != 0)
            {
                array3 = new string[num];
                num3 = num;
                for (int num4 = 0; num4 < num; num4++)
                {
                    array3[num4] = brewGameGzip.readUTF();
                }
            }
            int[] array5 = new int[3];
            for (int num5 = 0; num5 < 3; num5++)
            {
                array5[num5] = brewGameGzip.readShort();
            }
            bs.lsd.linkSpriteTotal = brewGameGzip.readShort();
            bs.lsd.linkDataTotal = brewGameGzip.readShort();
            bs.lsd.linkData = new short[bs.lsd.linkDataTotal][];
            for (int num6 = 0; num6 < bs.lsd.linkDataTotal; num6++)
            {
                bs.lsd.linkData[num6] = new short[25];
                for (int num7 = 0; num7 < 25; num7++)
                {
                    bs.lsd.linkData[num6][num7] = brewGameGzip.readShort();
                    if (useScale)
                    {
                        // Example: an x offset of 40 with desWidth 320 and srcWidth 480 becomes 40
                        // * 320 / 480, truncated to 26.
                        if (num7 == 3)
                        {
                            bs.lsd.linkData[num6][3] = (short)(bs.lsd.linkData[num6][3] * bs.yxd.desWidth / bs.yxd.srcWidth);
                        }
                        else if (num7 == 4)
                        {
                            bs.lsd.linkData[num6][4] = (short)(bs.lsd.linkData[num6][4] * bs.yxd.desHeight / bs.yxd.srcHeight);
                        }
                    }
                }
            }
            // One entry per host action; the stream is read in this fixed order, so the file must
            // hold exactly bs.yxd.actionTotal action blocks or everything after is misread.
            bs.lsd.linkSpriteToAction = new short[(int)bs.yxd.actionTotal][][];
            if (flag2 && bs.lsd.linkSpriteToActionActionFrameTotal == null)
            {
                bs.lsd.linkSpriteToActionActionFrameTotal = new short[(int)bs.yxd.actionTotal];
            }
            for (int num8 = 0; num8 < (int)bs.yxd.actionTotal; num8++)
            {
                short num9 = brewGameGzip.readShort();
                bs.lsd.linkSpriteToAction[num8] = new short[(int)num9][];
                if (flag2)
                {
                    bs.lsd.linkSpriteToActionActionFrameTotal[num8] = num9;
                }
                for (int num10 = 0; num10 < (int)num9; num10++)
                {
                    // Length of this frame's list, including its leading count element.
                    short num11 = brewGameGzip.readShort();
                    bs.lsd.linkSpriteToAction[num8][num10] = new short[(int)num11];
                    for (int num12 = 0; num12 < (int)num11; num12++)
                    {
                        bs.lsd.linkSpriteToAction[num8][num10][num12] = brewGameGzip.readShort();
                    }
                }
            }
            if (bs.lsd.linkSpriteTotal != 0)
            {
                // All packed entries are read, but only the first linkSpriteTotal are used, so the
                // file needs at least that many.
                int num13 = brewGameGzip.readShort();
                int[] array4 = new int[num13];
                for (int num14 = 0; num14 < num13; num14++)
                {
                    array4[num14] = brewGameGzip.readInt();
                }
                bs.lsd.linkSprite = new BrewGameSprite[bs.lsd.linkSpriteTotal];
                for (int num15 = 0; num15 < bs.lsd.linkSpriteTotal; num15++)
                {
                    // Each int packs a first-list index above bit 8 and a second-list index in the
                    // low byte, read as signed. Example: 0x0203 selects array2[2] and array3[3].
                    int num16 = array4[num15] >> 8;
                    int num17 = (int)((short)((sbyte)(array4[num15] & 255)));
                    // When the host is zoomed, its source and destination sizes are passed along
                    // so linked sprites get the same scaling; otherwise -1 is passed for each.
                    bool zommImg = bs.yxd.zommImg;
                    float src_Width = -1f;
                    float src_Height = -1f;
                    float des_Width = -1f;
                    float des_Height = -1f;
                    if (zommImg)
                    {
                        src_Width = bs.yxd.srcWidth;
                        src_Height = bs.yxd.srcHeight;
                        des_Width = bs.yxd.desWidth;
                        des_Height = bs.yxd.desHeight;
                    }
                    bs.lsd.linkSprite[num15] = BrewGameSprite.getTypeSprite(array2[num16], array3[num17], true, zommImg, src_Width, src_Height, des_Width, des_Height, false);
                }
                array4 = null;
            }
            array2 = null;
            array3 = null;
            brewGameGzip.end();
        }
    }
}
