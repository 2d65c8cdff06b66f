/*
 * A screen-space UI sprite built on BrewGameSprite. It scales its mesh to the current screen,
 * using either a fixed 1136 by 640 reference size or a frame's own rectangle. It converts between
 * screen (world) and sprite-local coordinates through the mesh zoom rate, and copies rectangles
 * from a source sprite's frames into a target sprite's frame. drawRegion is the core: it resolves
 * and anchors the source and destination rectangles, then sends one or more tiles to the source
 * sprite's yxd.upDataFrame according to the fill type. drawNumberAll and drawImageIndex use it to
 * draw digits and single cells cut from an image strip.
 */
using System;
using UnityEngine;
using quavoza;

public class YXGameUISprite : BrewGameSprite
{
    public  YXGameUISprite(string dataFileName1, bool trans, string rootFolderName=null,int MaterialIndex=0,int cutTotal=1) :
            base(false, dataFileName1, null, false, false, -1f, -1f, -1f, -1f,0,false,false,rootFolderName,cutTotal)
	{
        setpos(new Vector2(yxpublic.pwidth2(false), yxpublic.pheight(false)), 0,0);
        if (trans)
        {
            // useConstPar is true, so frame 0 only matters for the collision option, which is off
            // here.
            transPos(this, 0, true);
        }
        yxd.yxmesharray.MaterialIndex = MaterialIndex;
	}
   
    //此时不能替换Frame位置。但是可以用于修改xml来修改图片的实际大小
    /**
     * 根据本次图片实际显示的frame数据，改变mesh的大小以确定图片大小
     * useFirstFreeRectToCollides 是否修改碰撞区域
     */
    public static void transPos(BrewGameSprite uisp, int frame, bool useConstPar,bool useFirstFreeRectToCollides=false)
    {
        // Does nothing when the sprite, its yxd or its mesh array is missing.
        if (uisp == null||uisp.yxd==null||uisp.yxd.yxmesharray==null)
        {
            return;
        }
        if (useConstPar)
        {
            // The zoom is screen size divided by 1136 by 640. A 2272 by 1280 screen gives (2, 2),
            // and a 568 by 320 screen gives (0.5, 0.5).
            uisp.yxd.yxmesharray.setZoomRate(new Vector2(1.0f * yxpublic.pwidth(true) / 1136f, yxpublic.pheight(true) * 1.0f / 640f));
        }
        else
        {
            if (uisp.yxd.frameFreeRects == null)
            {
                return;
            }
            // Scales so that the frame's first free rect fills the screen, using element 2 as
            // width and element 3 as height. For example, a 568-wide rect on a 1136-wide screen
            // gives an x zoom of 2.
            uisp.yxd.yxmesharray.setZoomRate(new Vector2(1.0f * yxpublic.pwidth(true) / uisp.yxd.frameFreeRects[frame][0][2], yxpublic.pheight(true) * 1.0f / uisp.yxd.frameFreeRects[frame][0][3]));
        }
        if (useFirstFreeRectToCollides)
        {
            // The frame's collision entry is replaced by the same first free rect that was used
            // for scaling.
            uisp.yxd.framsCollides[frame] = uisp.yxd.frameFreeRects[frame][0];
        }
    }

    public static void transPos(BrewGameSprite uisp, short[] size1)
    {
        if(uisp==null)
        {
            return;
        }
        // The same scaling as the free-rect branch, but from an explicit rectangle whose elements
        // 2 and 3 are width and height.
        uisp.yxd.yxmesharray.setZoomRate(new Vector2(1.0f * yxpublic.pwidth(true) / size1[2], yxpublic.pheight(true) * 1.0f / size1[3]));
    }


    //这里的世界值和当前图片大小有关
    public float localPosXToWorld( float px)
	{
        Vector2 scale = yxd.yxmesharray.getZoomRate();
		// World = local × zoom + sprite position. With zoom.x of 2 and getX() of 100, a local 10
		// maps to 120.
		return px * scale.x + getX();
	}
	
	public float localPosYToWorld( float py)
	{
        Vector2 scale = yxd.yxmesharray.getZoomRate();
		return py * scale.y + getY();
	}

	public float worldPosXToLocal( float px)
	{
        Vector2 scale = yxd.yxmesharray.getZoomRate();
		// The inverse of localPosXToWorld: (120 − 100) / 2 gives back 10.
		return (px - getX()) / scale.x;
	}
	
	public float worldWidthToLocal( float px)
	{
        Vector2 scale = yxd.yxmesharray.getZoomRate();
		// Sizes only scale; the sprite position does not apply to widths or heights.
		return px / scale.x;
	}
	
	public float worldPosYToLocal( float py)
	{
        Vector2 scale = yxd.yxmesharray.getZoomRate();
		return (py-getY()) / scale.y;
	}
	
	public float worldHeightToLocal( float py)
	{
        Vector2 scale = yxd.yxmesharray.getZoomRate();
		return py / scale.y ;
	}
    public float[] drawRegion(int showFrameIndex 
        , int resSpFrameIndex , String resSpCutName, float[] srcOff
        , YXGameUISprite uiSp, int uiSpFrameIndex, string uiSpCutName, float[] desOff
        , int anchor, int fillType, int cutIndex = -1, int type = 0, bool repeat = true
        ,bool resetMesh=false,bool  useOff=true,int extraParameter = 0)
    {
        // Uses this sprite as the source whose frame data receives the copied region.
        return drawRegion(showFrameIndex,this, resSpFrameIndex, resSpCutName, srcOff
        , uiSp, uiSpFrameIndex, uiSpCutName, desOff
        , anchor, fillType, cutIndex, type, repeat, resetMesh, useOff,extraParameter);
    }
    public static float[] drawRegion(int showFrameIndex 
        ,YXGameUISprite resSp, int resSpFrameIndex , String resSpCutName, float[] srcOff
        ,YXGameUISprite uiSp, int uiSpFrameIndex ,string uiSpCutName, float[] desOff 
        ,int anchor , int fillType,int cutIndex = -1, int type = 0, bool repeat = true
        ,bool resetMesh=false,bool  useOff=true,int extraParameter = 0) {
        // Returns null and draws nothing while the canvas is not running.
        if (!YXCanvas.isRun())
        {
            return null;
        }
        float[] r = null;
        if (srcOff!=null)
        {
            r = srcOff;
        }
        else
        {
            // Without an explicit source rectangle, the named cut of the given frame on the source
            // sprite is read. A null or zero-sized result stops the method with null.
            r = resSp.getFrameRect(resSpCutName, resSpFrameIndex, true);
        }
        
        if(r==null)
            return null;
        if(r[2]==0||r[3]==0)
            return null;

        float[] dr=null;
        if(desOff!=null)
        {
            dr = desOff;
        }
        else
        {
            // The destination defaults to the target sprite's free rect for the given cut and
            // frame. A zero width or height again returns null.
            dr = uiSp.getFrameFreeRectCopy(uiSpCutName, uiSpFrameIndex, false, true);
        }
        if(dr==null)
            return null;
        if(dr[2]==0||dr[3]==0)
            return null;

        // Alignment works on the copy rs, so r stays the source rectangle that every tile copies
        // from.
        float[] rs=new float[r.Length];
        YXSystem.arraycopy(r, 0, rs, 0, rs.Length);

        //填充是按照和目标图片大小填充规则，而不是和当前的zoomRate规则
		switch ( fillType) {

            // For every fill type except 1, the aligned box takes the destination size, so the
            // anchor positions a full-size box. With type 1 the source size decides where the
            // anchor places it, and the size is then still forced to the destination's.
            case 0:
            case 2:
            case 3:
            case 4:
            case 5:
                //--------计算锚点
                rs[2] = dr[2];
                rs[3] = dr[3];
                break;
        }
        rs = MathC.align(rs, dr, anchor);
		rs[2] = dr[2];
		rs[3] = dr[3];
		dr= rs;

        //----------------
		float[] rgn = null;
		// ww and hh are loop limits. Single-tile cases set them to zero, and tiling cases advance
		// xx or yy until they reach them.
		float xx = 0f, yy = 0f, ww = dr[2], hh =dr[3];
		
		do {
			
            float[] t = null;
            if (extraParameter != 0)
            {
                // When extraParameter is set, the tile array grows to 11 slots and carries the
                // value in slot 10, while slot 9 stays 0.
                t = new float[11];
                t[10] = extraParameter;
            }
            else
            {
                t = new float[9];
            }
            t[0] = r[0];
            t[1] = r[1];
            t[2] = r[2];
            t[3] = r[3];
            if(useOff)
            {
                // Insets the source by half a pixel at the start and shrinks it by one, so (0, 0,
                // 32, 32) becomes (0.5, 0.5, 31, 31).
                t[0] += 0.5f;
                t[1] += 0.5f;
                t[2] -= 1;
                t[3] -= 1;
            }
			// Tile layout: slots 0–3 hold the source rect, 4–5 the destination position plus the
			// running offset, 6 the destination's seventh value or 0, and 7–8 the destination
			// size.
			t[4] = dr[0] + xx;
			t[5] = dr[1] + yy;
            t[6] = 0;
            if (dr.Length > 6)
            {
                t[6] = dr[6];
            }
			switch (fillType) {
			case 0:
				//- 全变
				t[7] = dr[2];
				t[8] = dr[3];
				xx= ww= yy= hh=0;
				break;
			case 1:
				//- 不变
				t[7] = r[2];
				t[8] = r[3];
				xx= ww= yy= hh=0;
				break;
			case 2://- 水平平铺
			case 3://- 水平平铺不裁减
				// Horizontal tiling example: with a destination width of 100 and a source width of
				// 40, tiles start at 0, 40 and 80. The last tile would overflow and is cut to 20,
				// then xx reaches 100 and the loop stops.
				t[7]=r[2];t[8] = dr[3];// 高度全变
				//超出判定
				if (xx+t[7] > dr[2]){// 超边界
					// Type 3 keeps the full source width in the last tile and squeezes it into the
					// remaining space. Type 2 crops the source to that width instead.
					if (fillType==3) {
						t[7] = dr[2] - xx;
					}else{
						t[2]= t[7] = dr[2] - xx;
					}
				}
				xx += t[7];
				yy=hh=0;
				break;
			case 4://- 垂直平铺
			case 5://- 垂直平铺不裁减
				// The vertical counterpart of types 2 and 3: the width stretches to the
				// destination and tiles stack down the height.
				t[7]= dr[2];// 长度全变
				t[8]=r[3];
				//超出判定
				if (yy+t[8] > dr[3]) {// 超边界
					if (fillType==5) {
						t[8] = dr[3] - yy;
					}else{
						t[3]= t[8]= dr[3] - yy;
					}
				}
				xx=ww=0;
				yy += t[8];
				break;
			}
			// rgn gathers the bounding box of all tiles from each tile's destination position and
			// its source width and height t[2], t[3]. That box is the return value.
			if (rgn == null) {
				rgn = new float[]{t[4], t[5], t[2], t[3]};
            }
            else
            {
                if (t[4] + t[2] > rgn[0] + rgn[2])
                {
                    rgn[2] = t[4] + t[2] - rgn[0];
                }
                if(t[5] + t[3] > rgn[1] + rgn[3])
                {
                    rgn[3] = t[5] + t[3] - rgn[1];
                }
            }

            // A tile reaches the source sprite's frame data through upDataFrame only when
            // clipFrames returns true for it.
            if (clipFrames(t, resSp))
                resSp.yxd.upDataFrame(t, showFrameIndex,cutIndex,type,repeat,resetMesh);
            
            
        } while(xx < ww || yy < hh);
        
        return rgn;
	}
    public float drawNumberAll(YXGameUISprite uisp, int uispFrame, int showLayer,int resLayer, int imgType, int imgCutTotal, string imgCutName
        , int number, float x, float y, int anchor, int px = 0, int total = 0
        , float[] posrect = null, float zoomWidth = 1, float zoomHeight = 1)
    {
        // The digit strip is read from this sprite's frame resLayer, while glyphs are placed
        // inside uisp's frame uispFrame.
        float[] ImgRect = getFrameRect(imgCutName, resLayer, true);
        bool hor = true;
        bool isFu = number < 0;
        if (isFu) 
            number = -number;
        int imgItemW = (int)ImgRect[2];
        int imgItemH = (int)ImgRect[3];
        // A strip taller than it is wide is split into imgCutTotal rows, and cells are stepped
        // along Y. Otherwise it is split into columns and stepped along X, with hor set to false.
        if (imgItemH > imgItemW)
        {
            imgItemH /= imgCutTotal;
        }
        else
        {
            imgItemW /= imgCutTotal;
            hor = false;
        }
        int constNumber = number;
        int constVal = 1;
        int constLen = 1;
        // Counts digits. For 305 this leaves constLen at 3 and constVal at 100, the place value of
        // the leading digit. Zero still counts as one digit.
        while (((number = number / 10) > 0))
        {
            constVal *= 10;
            ++constLen;
        }
        float show_count = constLen;
        if (total > constLen)
        {
            // total acts as a minimum glyph count and drives zero padding.
            show_count = total;
        }
        // fu is 1 when a sign cell is drawn: for nonzero numbers that are negative, or whenever
        // imgType is above 1. Zero and imgType 0 never get one, so a negative value with imgType 0
        // is drawn without a sign.
        int fu = 0;
        //0数不用负号素材
        //非0正  1为0 2为负
        if (constNumber == 0 || imgType == 0)
        {
            fu = 0;
        }
        else
        {
            //有负号素材 负数或类型大于1
            fu = (isFu || imgType > 1) ? 1 : 0;
        }
        // A sign takes one extra glyph slot.
        show_count = (imgItemW + px) * (show_count + fu);
        // With a nonzero anchor, x and y are shifted by the full width (sign included) and by one
        // cell's height, both zoomed.
        if (anchor != 0)
        {
            x = MathC.getAnchorX(x, show_count * zoomWidth, anchor);
            y = MathC.getAnchorY(y, (imgItemH) * zoomHeight, anchor);
        }
        // posrect receives the final drawn box in world coordinates.
        if (posrect != null)
        {
            posrect[0] = x;
            posrect[1] = y;
            posrect[2] = show_count * zoomWidth;
            posrect[3] = imgItemH * zoomHeight;
        }

        // The sign then occupies slot 0, and the digits move one slot to the right.
        if (fu == 1)
            ++constLen;
        float w = (imgItemW) * zoomWidth;
        float h = imgItemH * zoomHeight;
        //如果不是0 处理0位补0的情况
        if (total != 0 && fu == 0)
        {
            // Pads on the left with the strip's first cell. For example, 7 with total 3 draws two
            // padding cells before the digit. Signed numbers are never padded.
            float distance_0 = 0f;
            for (int j = 0; j < total - constLen; ++j)
            {
                distance_0 += w + px;
                float[] img_frame = new float[] { ImgRect[0], ImgRect[1], imgItemW, imgItemH };
                float[] show_frame = new float[] { x + (w + px) * j, y,imgItemW * zoomWidth, imgItemH * zoomHeight };
                uisp.WorldPosToLocal(show_frame, false);
                // Each glyph box is converted from world to uisp-local space and drawn with
                // fillType 0 and no inset, so the whole cell stretches over its box.
                drawRegion(showLayer, resLayer, null, img_frame, uisp, uispFrame, null, show_frame, 4| 16, 0, -1, 0, false, false, false, 0);
            }
            x += distance_0;
        }
        float fx = 0f;
        for (int i = 0; i < constLen; ++i)
        {
            fx = ((x + (w + px) * i));
            //补0画
            if (i == 0 && fu == 1)
            {
                // Cells 10 and 11 follow the ten digit cells: 10 is used for a minus, and 11 for
                // the sign shown on positive values when imgType is above 1.
                int index = (isFu == true ? 10 : 11);
                float[] img_frame = new float[] {
                    ImgRect[0] + (hor ? 0 : (index * imgItemW)),
                    ImgRect[1] + (hor ? (index * imgItemH) : 0),
                    imgItemW, imgItemH };
                float[] show_frame = new float[] { fx, y,
                    imgItemW * zoomWidth, imgItemH * zoomHeight };
                uisp.WorldPosToLocal(show_frame, false);
                drawRegion(showLayer, resLayer, null, img_frame, uisp, uispFrame, null, show_frame, 4 | 16, 0, -1, 0, false, false, false, 0);
            }
            else
            {
                // Peels off the leading digit. For 305 the steps yield 3, 0 and 5 while constVal
                // falls from 100 to 10 to 1.
                int num_at = constNumber % constVal;
                int index = (constNumber - num_at) / constVal;
                float[] img_frame = new float[] {
                    ImgRect[0] + (hor ? 0 : (index * imgItemW)),
                    ImgRect[1] + (hor ? (index * imgItemH) : 0),
                    imgItemW, imgItemH };
                float[] show_frame = new float[] {
                    x + (w + px) * i, y,
                    imgItemW * zoomWidth, imgItemH * zoomHeight };
                uisp.WorldPosToLocal(show_frame, false);
                drawRegion(showLayer, resLayer, null, img_frame, uisp, uispFrame, null, show_frame, 4 | 16, 0, -1, 0, false, false, false, 0);
                constNumber = num_at;
                constVal /= 10;
            }
        }
        // Returns the x just past the last glyph plus one gap, which can serve as the start of any
        // following content.
        return fx + w + px;
    }

    public void drawImageIndex(YXGameUISprite uisp, int uispFrame, int showLayer, int resLayer, string imgCutName
        , int cutTotal, int index, float[] desPos, int anchor, float zoomWidth = 1, float zoomHeight = 1)
    {
        // Splits the named cut into cutTotal equal rows and picks the row given by index. For
        // example, a height of 120 with cutTotal 4 and index 2 gives a 30-high cell starting 60
        // down.
        float[] ImgRect = getFrameRect(imgCutName, resLayer, true);
        float itemH = ImgRect[3] / cutTotal;
        float[] frameRect = new float[] { ImgRect[0], ImgRect[1] + itemH * index, ImgRect[2], itemH };
        uisp.WorldPosToLocal(desPos, false);
        // Because frameRect is passed as the source offset, drawRegion does not look up frame 4 or
        // imgCutName for the source rectangle. The cell is stretched (fillType 0) with the
        // half-pixel inset.
        drawRegion(showLayer, 4, imgCutName, frameRect, uisp, uispFrame, null, desPos, anchor, 0, -1, 0, false, false, true, 0);
    }
}
