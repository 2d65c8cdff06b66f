/*
 * Static helpers for a Unity game: random numbers, string and path slicing, text wrapping and
 * clipped drawing through YXGraphics, 2D collision and line geometry, parallel-array sorting,
 * frame and millisecond timers, interpolation, and layer-mask and camera lookups. The random
 * helpers pick UnityEngine.Random on the main thread and otherwise a single static System.Random
 * shared by every caller under a lock. Most line and intersection routines work in integer fixed
 * point, often scaling coordinates by 1000, and return extra results through one-element arrays
 * that act as out parameters. Timers and lerps keep their state in caller-owned arrays or ref
 * values, so the caller must hold that slot between frames and call once per frame.
 */
using UnityEngine;
using System;

using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace quavoza
{
	/// <summary>
	/// Every member here is static except getLayerMask(int[]), which needs an instance to be
	/// called.
	/// </summary>
	public class MathC : MonoBehaviour{
		
		
		/**产生userdefined以内的任意数，比如产生10内任意数
     * @param isMainThread
     */
	private static System.Random seed = new System.Random();
		
	public static StringBuilder Mathsb = new StringBuilder(0);
	/// <summary>
	/// Returns an int in [0, n) for positive n and in [n, 0) for negative n, so n = -5 yields
	/// -5..-1; n = 0 always yields 0. The main-thread path uses UnityEngine.Random, whose API must
	/// be called from the main thread; other threads draw from the shared static System.Random.
	/// </summary>
	public static int getrandom(int n, bool isMainThread = true) {
		if (isMainThread) {
			if (n > 0) {
				// The integer Range excludes its upper bound, so n = 3 gives 0, 1 or 2.
				return UnityEngine.Random.Range(0, n);
			} else if (n < 0) {
				return UnityEngine.Random.Range(n, 0);
			} else {
				return 0;
			}		
		} else {
			if (n > 0) {
				// The lock is needed because System.Random is not thread-safe and this one
				// instance is shared by every off-thread caller.
				lock (seed) { return seed.Next(0,n); }
			} else if (n < 0) {
				lock (seed) { return seed.Next(n, 0); }
			} else {
				return 0;
			}			
		}

	}
	/// <summary>
	/// Off the main thread, a value in [0, 1) is scaled by n, so it lies between 0 and n.
	/// </summary>
	public static float getrandom(float n, bool isMainThread) {
		// This overload has no default for isMainThread, so every caller must say which generator
		// to use.
		if (!isMainThread) {
			float r;
			// NextDouble is in [0, 1), so scaling by n = -3 gives a value in (-3, 0]; the sign
			// checks that follow force the result to carry n's sign.
			lock (seed) { r = (float)seed.NextDouble() * n; }
			if(n>0){
				if(r<0){
					r=-r;
				}
				return r;
			}else if(n<0){
				if(r>0){
					r=-r;
				}
				return r;
			}else{
				return 0;
			}

		} else {
			if (n > 0) {
				// The float Range of UnityEngine.Random includes both ends, so this path can
				// return n itself, while the off-thread path stays strictly below |n|.
				return UnityEngine.Random.Range(0f, n);
			} else if (n < 0) {
				return UnityEngine.Random.Range(n, 0);
			} else {
				return 0;
			}				
		}

    
	}
	/// <summary>
	/// Adds a uniform point from the unit disc scaled by radius to the centre; radius 2 at (10, 5)
	/// gives points within 2 units of (10, 5).
	/// </summary>
	public static Vector2 getrandomCircle(float x,float y,float radius){
		Vector2 r=UnityEngine.Random.insideUnitCircle*radius;
		r.x+=x;
		r.y+=y;
		return r;
	}
	/// <summary>
	/// type 0 samples anywhere inside the ball; any other value samples only its surface, so every
	/// result is exactly radius away from the centre.
	/// </summary>
	public static Vector3 getrandomSphere(float x,float y,float z,float radius,int type){
		Vector3 r=(type==0?UnityEngine.Random.insideUnitSphere:UnityEngine.Random.onUnitSphere)*radius;
		r.x+=x;
		r.y+=y;
		r.z+=z;
		return r;
	}
	public static Quaternion getrandomRotation(){
		return UnityEngine.Random.rotation;
	}
	/// <summary>
	/// The end bound is exclusive on both paths; off the main thread, System.Random.Next throws
	/// ArgumentOutOfRangeException when start is greater than end.
	/// </summary>
	public static int getrandomInt(int start, int end, bool isMainThread) {
		if (isMainThread) {
			return UnityEngine.Random.Range(start ,end);
		} else {
			lock (seed) { return seed.Next(start, end); }
		}

	}
	/// <summary>
	/// Fixed-point draw: both bounds are scaled by 10^len1, an integer is drawn and divided back.
	/// With len1 = 5, min 0.5 and max 1.2 this is Next(50000, 120000) / 100000, so results step by
	/// 0.00001 and never reach max. Bounds must stay within about ±21474 so the scaled values fit
	/// in an int.
	/// </summary>
	static float GetRandNum(float min, float max, int len1) {        
		       
        float fan = (float)Math.Pow(10d, len1);
         
        lock (seed) { return seed.Next((int)(min * fan), (int)(max * fan)) / fan; }
    }
	/// <summary>
	/// Off the main thread the result has five decimal places and excludes end, unlike the
	/// inclusive main-thread float Range.
	/// </summary>
	public static float getrandomFloat(float start, float end, bool isMainThread) {
		if (isMainThread) {
			return UnityEngine.Random.Range(start ,end) ;
		} else {
			return MathC.GetRandNum(start , end , 5);
		}

	}

    /**  * 产生+-1随机数  
   * @param n  
	   */

	public static  int getallrandom(int n, bool isMainThread =true) {
		
		// A coin flip chooses the sign, so n = 3 gives a value from [0, 3) or from [-3, 0); zero
		// can come only from the positive branch.
		if (getrandom(2, isMainThread) == 1) {
			return getrandom(n, isMainThread);
		} else {
			return getrandom(-n, isMainThread);
		}
	}


	/**关闭具体数据流*/
	public static void close(object obj) {
		// Only InputStream and OutputStream objects are closed; any other type, and null, falls
		// through both type tests and nothing happens. An IOException from Close is swallowed.
		if (obj is InputStream) {
			InputStream is1 = (InputStream) obj;
			if (is1 != null) {
				try {
					is1.Close();
				} catch (IOException) {
				}
				is1 = null;
			}
		} else if (obj is OutputStream) {
			OutputStream o = (OutputStream) obj;
			if (o != null) {
				try {
					o.Close();
				} catch (IOException) {
				}
				o = null;
			}
		}

	}

	/** 返回filePath的扩展名 */
	public static string getExtendName(string filePath) {
		// The result keeps the dot and uses the last one: "a/b.tar.gz" gives ".gz", a name with no
		// dot gives an empty string. A dot in a folder name counts too, so "d.v2/file" gives
		// ".v2/file".
		int index = filePath.LastIndexOf(".");
		if (index == -1)
			return string.Empty;
		else
			return filePath.Substring(index);
	}

	/** 获取古完整文件路径filePath的文件名部分 */
	public static string getFileName(string filePath) {
		// Null is passed straight back as null.
		if (filePath == null)
			return null;
		int lasIndexLin = filePath.LastIndexOf("/");
		int lasIndexXie = filePath.LastIndexOf("\\");
		// Takes whichever separator comes last, so mixed paths work: "a/b\\c.txt" cuts after the
		// backslash and gives "c.txt". With no separator las is -1 and the whole string is
		// returned.
		int las = Math.Max(lasIndexLin, lasIndexXie);
		string name = null;
		if (las ==-1) {
			name = filePath.Substring(las + 1, filePath.Length - (las + 1));
		} else {
			name = filePath.Substring(las + 1, filePath.Length - (las + 1));
		}
		return name;
	}

	/** 获取完整文件路径filePath的文件名部分 没拓展名哦 */
	public static string getFileNameNoExtend(string filePath) {
		// Cuts at the first dot of the file name, so "x.tar.gz" becomes "x", while a dot in the
		// folder part has no effect because getFileName already removed it.
		string name = getFileName(filePath);
		if (name != null && name.IndexOf(".") != -1) {
			name = name.Substring(0, name.IndexOf("."));
		}
		return name;
	}

	/** 获取完整文件路径filePath的路径部分 */
	public static string getFilePath(string fileName) {
		// Keeps everything before the file name, separator included: "a/b/c.txt" gives "a/b/".
		string name = getFileName(fileName);
		name = fileName.Substring(0, fileName.IndexOf(name));
		return name;
	}

	/**
     * 画文字，可以自己检测换行
     * 
     * @param g
     *            画笔
     * @param x
     *            要画到x
     * @param y
     *            要画到y
     * @param width
     *            范围宽度
     * @param height
     *            范围高度
     * @param s
     *            字符串
     * @param xiansi
     *            if xuansi
     * @return 画到的下Y
     */
	public static int drawText(YXGraphics g, int x, int y, int width, int height, string s, bool xiansi) {
		// Wraps s inside a box and returns the Y just below the last row; null returns -1 and an
		// empty string returns y unchanged. With xiansi false nothing is drawn, which lets a
		// caller measure the height of a text block before drawing it.
		if (s == null) {
			return -1;
		}
		int xx = x;
		int yy = y;

		// The usable area is 4 pixels narrower and 10 pixels shorter than the box. With font
		// height 20 and height 50, hh is 40, so rows at 0 and 20 are drawn and the third row (rowY
		// = 40) stops the loop.
		int ww = width - 4;
		int hh = height - 10;

		int cy = 0;
		int rowY = 0;
		int slen1 = s.Length;
		if (slen1 == 0)
			return y;
		int wordlen = (int)g.FontHeight();
		int rowlen = 0;
		int rowlen2 = 0;
		// rowY is the top of the current row and rowlen the pixels used in it; a newline only
		// moves to the next row and is never drawn.
		for (int i = 0; i < slen1; i++) {
			char c = s[i];
			if (c == '\n') {
				rowY += wordlen;
				rowlen = 0;
				if (rowY - cy >= hh)
					break;
			} else if ((rowlen + g.charWidth(c)) > ww) {
				rowY += wordlen;
				if (rowY - cy >= hh)
					break;
				if (rowY + wordlen > cy && xiansi) {
					g.drawChar(c, xx, yy + rowY - cy, 20, true);
				}
				rowlen = (int)g.charWidth(c);

			} else {
				if (rowY - cy >= hh)
					break;
				if (rowY + wordlen > cy && xiansi) {
					g.drawChar(c, xx + rowlen, yy + rowY - cy, 20, true);
				}
				rowlen += (int)g.charWidth(c);

			}
		}
		// The result is the top of the last row plus one line height, so the next block can start
		// there.
		rowlen2 = yy + rowY - cy;
		return rowlen2 + (int)g.FontHeight();
	}


	/**
     * 功能描述 :按自定字符分割字符串 StringTool.getspringtokenizer(b),"|||") ;
     *
     * @param String
     * @return
     */
	public static string[] clipString(string str, string fen) {
		// Splits on every occurrence of fen. A trailing empty piece is dropped but a leading one
		// is kept: "a||b||" on "||" gives {"a", "b"}, while "||a" gives {"", "a"}. When nothing is
		// collected the result is null, not an empty array.
		ArrayList vct = ArrayList.Synchronized(new ArrayList(0));
		int a = 0;
		while (a != -1) {
			a = str.IndexOf(fen);
			if (a != -1) {
				vct.Add(str.Substring(0, a));
				str = str.Substring(a + fen.Length, str.Length - (a + fen.Length));
			} else if (str.Length != 0) {
				vct.Add(str);
			}
		}
		if (vct.Count == 0)
			return null;
		string[] str1 = new string[vct.Count];
		for (int i = 0; i < vct.Count; i++) {
			str1[i] = (string) vct[i];
		}
		return str1;
	}

	/**
     * //按自定字符分割字符串 代码不重复
     *
     * @param String
     * @return
     */
	public static int clipString(string str, string start, string end, int jinzi) {
		// Takes the text between the first start and the next end, trims it and parses it in base
		// jinzi; "<id>ff</id>" with base 16 gives 255. A missing pair returns -1, which looks the
		// same as a parsed -1.
		string str1 = (string) clipString(str, start, end, false);
		if (str1 != null) {
			return System.Convert.ToInt32(str1.Trim(), jinzi);
		}
		return -1;
	}


	/**
     * 分割字符串
     *
     * @param str
     *            要分割的字符串
     * @param font
     *            是为了计算字符串宽度
     * @param rowMaxW
     *            每行最大宽度-字体宽度
     * @return new String[]行数  string数组装着每行的字符串
     */
	public static string[] clipString(string str, YXGraphics font, int rowMaxW) {
		// Breaks str into rows no wider than rowMaxW pixels, measured one character at a time with
		// font.charWidth.
		if (str == null)
			return null;
		// Raising the limit to the width of a wide CJK glyph lets every row hold at least one such
		// character, so the loop always moves forward.
		if (rowMaxW < font.charWidth('哈')) {
			rowMaxW = (int)font.charWidth('哈');
		}
		int i = 0, width = 0;
		ArrayList rows = ArrayList.Synchronized(new ArrayList(10));
		char c = ' ';
		while (str.Length > i) {
			c = str[i];
			// A newline closes the row before it and is dropped; scanning restarts at the
			// beginning of the shortened remainder.
			if (c == '\n') {
				rows.Add(str.Substring(0, i));
				str = str.Substring(i + 1);
				width = 0;
				i = 0;
			} else if (c == '\t') {
				// The tab at i is replaced with seven spaces and i is not advanced, so the first
				// of those spaces is measured on the next pass.
				StringBuffer sb = new StringBuffer(str);
				sb.deleteCharAt(i);
				sb.insert(i, "       ");
				str = sb.ToString();
			} else if (width + font.charWidth(c) > rowMaxW) {
				rows.Add(str.Substring(0, i));
				str = str.Substring(i);
				width = 0;
				i = 0;
			} else {
				width += (int) font.charWidth(c);
				i++;
			}
		}
		// The remainder is always added as the last row, so an empty string still returns one
		// empty row.
		rows.Add(str);
		string[] rowss = new string[rows.Count];
		rows.CopyTo(rowss);
		return rowss;
	}

	/**
     * 替换字符
     *
     * @param str
     * @param src
     *            要替换的
     * @param des
     *            替换后的
     * @param all
     *            是否全部替换
     * @return
     */
	public static string replace(string str, string src, string des, bool all = false) {
		// Any null argument returns str unchanged. Without all, only the first occurrence is
		// replaced: replace("a-b-c", "-", "+") gives "a+b-c".
		if (str == null || src == null || des == null) {
			return str;
		}
		if (all) {
			// Each pass rescans from the start, so text produced by a replacement can match again:
			// replace("aaa", "aa", "a", true) goes "aaa" to "aa" to "a".
			while (str.IndexOf(src) != -1) {
				str = replace(str, src, des, false);
			}
			return str;
		}
		int j = 0;
		if ((j = str.IndexOf(src)) == -1) {
			return str;
		}
		StringBuilder strb=new StringBuilder(str.Substring(0, j));
		strb.Append(des);
		strb.Append(str.Substring(j + src.Length, str.Length - (j + src.Length)));
		return strb.ToString();
	}

	/**
     * 设置画笔全部屏幕aa
     *
     * @param g
     */
	public static void setClipG(YXGraphics g) {
		// The clip starts at the origin and takes its size from yxpublic.pwidth(false) and
		// yxpublic.pheight(false).
		g.setClip(0f, 0f, yxpublic.pwidth(false), yxpublic.pheight(false), 0, 0, 0);
	}

	/**
     * 设置画笔范围
     *
     * @param g
     * @param rect
     */
	public static void setClipG(YXGraphics g, short[] rect){
		// rect is laid out as x, y, width, height; the three trailing zeros are passed through to
		// setClip unchanged.
		g.setClip(rect[0], rect[1], rect[2], rect[3], 0, 0, 0);
	}

	public static void setClipG(YXGraphics g, int[] rect){
		g.setClip(rect[0], rect[1], rect[2], rect[3], 0, 0, 0);
	}

	/**
     * 获取画笔迁居
     *
     * @param g
     * @return
     */
	public static int[] getClipG(YXGraphics g) {
		// Returns the clip in the same x, y, width, height order, so it can be saved before
		// drawImage changes the clip and restored later with setClipG(g, int[]).
		int[] rect = new int[] { g.ClipX, g.ClipY, g.ClipWidth, g.ClipHeight };
		return rect;
	}

	/**
     * 填充矩形
     *
     * @param g
     * @param rect
     */
	public static void fillRect(YXGraphics g, int[] rect) {
		// Fills rect (x, y, width, height); every other argument to YXGraphics.fillRect is passed
		// as a fixed value.
		g.fillRect(rect[0], rect[1], rect[2], rect[3], Vector3.zero, 0, false, true, 0f, true, false, (Image)null);
	}

	public static void fillRect(YXGraphics g, short[] rect){
		g.fillRect(rect[0], rect[1], rect[2], rect[3], Vector3.zero, 0, false, true, 0f, true, false, (Image)null);
	}

	/**
     * 矩形对象碰撞检测 10,20,30,40  15,15,5,5
     *
     * @param rect1
     * @param rect2
     * @return
     */
	public static bool rectisCollide(float ax, float ay, float aw, float ah,
		float bx, float by, float bw, float bh) {
		// Boxes overlap unless one lies wholly beyond an edge of the other. The comparisons are
		// strict, so touching edges count as a hit: a = (10,20,30,40) and b = (15,15,5,5) touch at
		// y = 20 and return true.
		if (by + bh < ay || by > ay + ah || bx + bw < ax
			|| bx > ax + aw) {
			return false;
		}
		return true;
	}

	public static bool rectisCollide(int ax, int ay, int aw, int ah,
		int bx, int by, int bw, int bh) {
		if (by + bh < ay || by > ay + ah || bx + bw < ax
			|| bx > ax + aw) {
			return false;
		}
		return true;
	}
	public static bool rectisCollideFloat(float ax, float ay, float aw, float ah,
		float bx, float by, float bw, float bh) {
		if (by + bh < ay || by > ay + ah || bx + bw < ax
			|| bx > ax + aw) {
			return false;
		}
		return true;
	}
	/// <summary>
	/// Arrays are x, y, width, height; unlike the float[] overload, this one does not check for
	/// null.
	/// </summary>
	public static bool rectisCollide(int[] rect1, int[] rect2) {
		return rectisCollide(rect1[0], rect1[1], rect1[2], rect1[3],
			rect2[0], rect2[1], rect2[2], rect2[3]);
	}
	/// <summary>
	/// A null array on either side returns false instead of throwing.
	/// </summary>
	public static bool rectisCollide(float[] rect1, float[] rect2) {
		if(rect1==null||rect2==null){
			return false;
		}
		return rectisCollideFloat(rect1[0], rect1[1], rect1[2], rect1[3],
			rect2[0], rect2[1], rect2[2], rect2[3]);
	}
	public static bool rectisCollide(short[] rect1, short[] rect2) {
		return rectisCollide((int)rect1[0], (int)rect1[1], (int)rect1[2], (int)rect1[3],
			(int)rect2[0], (int)rect2[1], (int)rect2[2], (int)rect2[3]);
	}
	/**
     * 点矩形碰撞检测
     * @param jianX
     * @param jianY
     * @param x
     * @param y
     * @param width
     * @param height
     * @return
     */
	public static bool pointAndRectisCollide(int jianX, int jianY, int x,
		int y, int width, int height) {
		// All four comparisons are strict, so a point on the border is outside: (10, 5) against a
		// rect starting at x = 10 returns false.
		if (jianX > x && jianX < x + width && jianY > y
			&& jianY < y + height) {
			return true;
		}
		return false;
	}
	public static bool pointAndRectisCollide(float jianX, float jianY, int x,
		int y, int width, int height) {
		if (jianX > x && jianX < x + width && jianY > y
			&& jianY < y + height) {
			return true;
		}
		return false;
	}

	public static bool pointAndRectisCollide(float jianX, float jianY, float[] rect) {
		if (jianX > rect[0] && jianX < rect[0] + rect[2] && jianY > rect[1]
			&& jianY <rect[1]+ rect[3]) {
			return true;
		}
		return false;
	}

	/**
     * 绘制数字
     *
     * @param suzi
     *            要绘制的数字
     * @param suziwidth，suziheight
     *            图片中的数字宽度，高度
     * @param x
     * @param y
     * @param px
     *            间隔像素
     * @param total
     *            显示几位数 高位用0显示
     */
	public static void drawsuzi(YXGraphics g, Image img, int suzi,
		int suziwidth, int suziheight, int x, int y, int px, int total) {
		// Draws suzi with digit glyphs from a vertical strip where digit d sits at source y = d *
		// suziheight. The first loop counts digits: 305 gives ts = 3 and mi = 100.
		int suzi1 = suzi;
		int mi = 1;
		int ts = 1;
		while ((suzi = suzi / 10) > 0) {
			mi *= 10;
			ts++;
		}

		// Pads with (total - ts) zero glyphs on the left; when total is smaller than the digit
		// count, no padding is drawn and nothing is cut off.
		if (total != 0) {
			int addx = 0;
			for (int i = 0; i < (total - ts); i++) {
				addx += suziwidth + px;
				drawImage(g, img, 0, 0, suziwidth, suziheight, x + (suziwidth + px) * i, y, 20);
			}
			x += addx;
		}

		// Peels off the leading digit each pass: 305 gives 3, then 0 from 05, then 5, and each
		// picks its glyph row in the strip.
		for (int i = 0; i < ts; i++) {
			int qita = suzi1 % mi;
			int shang = (suzi1 - qita) / mi;
			drawImage(g, img, 0, shang * suziheight, suziwidth, suziheight,
				x + (suziwidth + px) * i, y, 20);

			suzi1 = qita;
			mi = mi / 10;
		}
	}

	/**绘制图片--类似于Graphics中的原始下列方法
     * <pre> 原始方是： public void drawRegion(Image image,int src_x, int src_y, int width, int height, int transform, int x_desy, int y_desy, int anchor){}
     * 说明：该方法和系统的略有不同
     * 1、可以在该方法中设置图像的剪切区域，不用调用setRenderClip(x_dest, y_dest, width, height);
     * 2、在调用该方法后请注意保存一下当前的剪切区域，以便在调用完本方法后恢复剪切区域或设置新的剪切区域。
     * 3、该方法将原始方法中的src_x，src_y,进行了重构；该方法与Graphics中的原始下列方法等价
     * public void drawRegion(Image image, int src_x, int src_y, int width, int height, int transform, int x_desy, int y_desy, int anchor)
     * 其中：new_src_x = src_x - x_dest; new_src_y = src_y - y_dest;
     * </pre>*/
	public static void drawImage(YXGraphics g, Image image,
		int x_src, int y_src, int width, int height, int x_dest,
		int y_dest, int anchor) {
		// Draws the region of the image that starts at (x_src, y_src) by clipping to the
		// destination box and drawing the whole image offset by (-x_src, -y_src); with source (16,
		// 32) and destination (100, 50), the image is drawn at (84, 18). The clip is left set to
		// the destination box.
		if (g == null || image == null)
			return;

		g.setClip(x_dest, y_dest, width, height, 0, 0, 0);
		g.drawImage(image, x_dest-x_src,y_dest-y_src,anchor, true, true, 0f, false);
	}

	/// <summary>
	/// Shell sort of data in place: the gap halves from n/2 while it is above 2, then a gap-1
	/// insertion pass finishes the sort. tes, which may be null, gets the same swaps and is what is
	/// returned, so it works as a companion index array: data {30,10,20} with tes {0,1,2} ascending
	/// leaves data {10,20,30} and returns {1,2,0}.
	/// </summary>
	public static int[] sort(int[] tes, int[] data, int dataLength, bool inturn) {

		// Only the first dataLength entries of data take part.
		for (int inc = dataLength / 2; inc > 2; inc /= 2) {
			for (int start = 0; start < inc; start++) {

				insertsort(tes, data, dataLength, start, inc, inturn);
			}
		}
		insertsort(tes, data, dataLength, 0, 1, inturn);
		return tes;
	}

	/// <summary>
	/// Gapped insertion sort over start, start + inc, and so on; inturn true sorts ascending, false
	/// descending. Comparisons are strict, so equal keys are never swapped with each other.
	/// </summary>
	public static void insertsort(int[] turns, int[] data, int dataLength, int start, int inc, bool inturn) {
		for (int j = start + inc; j < dataLength; j += inc) {
			for (int i = j; (i >= inc) &&
			(inturn ? data[i] < data[i - inc] : data[i] > data[i - inc]); i -= inc) {

				int temp = data[i];
				data[i] = data[i - inc];
				data[i - inc] = temp;
				if (turns != null) {
					int temp2 = turns[i];
					turns[i] = turns[i - inc];
					turns[i - inc] = temp2;
				}
			}
		}
	}

	/// <summary>
	/// List form of the same Shell sort; data is reordered in place and tes, when not null, follows
	/// it and is returned.
	/// </summary>
	public static List<int> sort(List<int> tes, List<int> data, bool inturn) {

		for (int inc = data.Count / 2; inc > 2; inc /= 2) {
			for (int start = 0; start < inc; start++) {

				insertsort(tes, data, start, inc, inturn);
			}
		}
		insertsort(tes, data, 0, 1, inturn);
		return tes;
	}

	private static void insertsort(List<int> turns, List<int> data, int start, int inc, bool inturn) {
		for (int j = start + inc; j < data.Count; j += inc) {
			for (int i = j; (i >= inc) &&
			(inturn ? data[i] < data[i - inc] : data[i] > data[i - inc]); i -= inc) {

				int temp = data[i];
				data[i] = data[i - inc];
				data[i - inc] = temp;
				if (turns != null) {
					int temp2 = turns[i];
					turns[i] = turns[i - inc];
					turns[i - inc] = temp2;
				}
			}
		}
	}

	/// <summary>
	/// Reorders a list of any element type by the int keys in data, which are sorted in place
	/// alongside it.
	/// </summary>
	public static List<T> sort<T>(List<T> tes, List<int> data, bool inturn) {

		for (int inc = data.Count / 2; inc > 2; inc /= 2) {
			for (int start = 0; start < inc; start++) {

				insertsort<T>(tes, data, start, inc, inturn);
			}
		}
		insertsort<T>(tes, data, 0, 1, inturn);
		return tes;
	}

	private static void insertsort<T>(List<T> turns, List<int> data, int start, int inc, bool inturn) {
		for (int j = start + inc; j < data.Count; j += inc) {
			for (int i = j; (i >= inc) &&
			(inturn ? data[i] < data[i - inc] : data[i] > data[i - inc]); i -= inc) {

				int temp = data[i];
				data[i] = data[i - inc];
				data[i - inc] = temp;
				if (turns != null) {
					T temp2 = turns[i];
					turns[i] = turns[i - inc];
					turns[i - inc] = temp2;
				}
			}
		}
	}

	/// <summary>
	/// A null data array returns null before any sorting.
	/// </summary>
	public static int[] sort(int[] tes, int[] data, bool inturn) {
		if (data == null) {
			return null;
		}

		for (int inc = data.Length / 2; inc > 2; inc /= 2) {
			for (int start = 0; start < inc; start++) {

				insertsort(tes, data, start, inc, inturn);
			}
		}
		insertsort(tes, data, 0, 1, inturn);
		return tes;
	}

	private static void insertsort(int[] turns, int[] data, int start, int inc, bool inturn) {
		for (int j = start + inc; j < data.Length; j += inc) {
			for (int i = j; (i >= inc)
				&& (inturn ? data[i] < data[i - inc] : data[i] > data[i - inc]); i -= inc) {

				int temp = data[i];
				data[i] = data[i - inc];
				data[i - inc] = temp;
				if (turns != null) {
					int temp2 = turns[i];
					turns[i] = turns[i - inc];
					turns[i - inc] = temp2;
				}
			}
		}
	}

	/// <summary>
	/// Sorts the rows of data by column index; type, setindex and zi choose which rows may move
	/// (see pxisok). Rows are swapped whole and the same array is returned.
	/// </summary>
	public static int[][] sort(int[][] data, int index, int setindex, int type, int zi, bool inturn) {
		for (int inc = data.Length / 2; inc > 2; inc /= 2) {
			for (int start = 0; start < inc; start++) {

				insertsort(data, index, setindex, type, zi, start, inc, inturn);
			}
		}
		insertsort(data, index, setindex, type, zi, 0, 1, inturn);
		return data;
	}

	private static void insertsort(int[][] data, int index, int setindex, int type, int zi, int start, int inc, bool inturn) {
		for (int j = start + inc; j < data.Length; j += inc) {
			// A row moves back only while pxisok allows it; once it fails, that row stays where it
			// is in this gap chain.
			for (int i = j; (i >= inc) && pxisok(type, data, setindex, zi, i, i - inc)
				&& (inturn ? data[i][index] < data[i - inc][index] : data[i][index] > data[i - inc][index]); i -= inc) {

				int[] temp = data[i];
				data[i] = data[i - inc];
				data[i - inc] = temp;
			}
		}
	}

	/// <summary>
	/// Tests row j's setindex column: type 0 requires it to differ from zi, 1 to equal zi, 2 to be
	/// below zi, 3 to be above zi, and 4 to equal the same column of the row it would pass; any
	/// other type lets every row move. With type 4, a row moves only past rows in its own group.
	/// </summary>
	private static bool pxisok(int type, int[][] data, int setindex, int zi, int j, int inc) {
		switch (type) {
			case 0:
				return !(data[j][setindex] == zi);

			case 1:
				return data[j][setindex] == zi;

			case 2:
				return data[j][setindex] < zi;

			case 3:
				return data[j][setindex] > zi;

			case 4:
				return data[j][setindex] == data[inc][setindex];
		}
		return true;
	}

	/// <summary>
	/// long keys sorted in place, with tes reordered alongside and returned.
	/// </summary>
	public static long[] sort(long[] tes, long[] data, bool inturn) {
		for (int inc = data.Length / 2; inc > 2; inc /= 2) {
			for (int start = 0; start < inc; start++) {

				insertsort(tes, data, start, inc, inturn);
			}
		}
		insertsort(tes, data, 0, 1, inturn);
		return tes;
	}

	private static void insertsort(long[] turns, long[] data, int start, int inc, bool inturn) {
		for (int j = start + inc; j < data.Length; j += inc) {
			for (int i = j; (i >= inc) && (inturn ? data[i] < data[i - inc] : data[i] > data[i - inc]); i -= inc) {

				long temp = data[i];
				data[i] = data[i - inc];
				data[i - inc] = temp;
				if (turns != null) {
					long temp2 = turns[i];
					turns[i] = turns[i - inc];
					turns[i - inc] = temp2;
				}
			}
		}
	}

	/// <summary>
	/// Same row sort and pxisok filtering as the int[][] form, with zi compared against long
	/// values.
	/// </summary>
	public static long[][] sort(long[][] data, int index, int setindex, int type, int zi, bool inturn) {
		for (int inc = data.Length / 2; inc > 2; inc /= 2) {
			for (int start = 0; start < inc; start++) {

				insertsort(data, index, setindex, type, zi, start, inc, inturn);
			}
		}
		insertsort(data, index, setindex, type, zi, 0, 1, inturn);
		return data;
	}

	private static void insertsort(long[][] data, int index, int setindex, int type, int zi, int start, int inc, bool inturn) {
		for (int j = start + inc; j < data.Length; j += inc) {
			for (int i = j; (i >= inc) && pxisok(type, data, setindex, zi, i, i - inc)
				&& (inturn ? data[i][index] < data[i - inc][index] : data[i][index] > data[i - inc][index]); i -= inc) {

				long[] temp = data[i];
				data[i] = data[i - inc];
				data[i - inc] = temp;
			}
		}
	}

	private static bool pxisok(int type, long[][] data, int setindex, int zi, int j, int inc) {
		switch (type) {
			case 0:
				return !(data[j][setindex] == zi);

			case 1:
				return data[j][setindex] == zi;

			case 2:
				return data[j][setindex] < zi;

			case 3:
				return data[j][setindex] > zi;

			case 4:
				return data[j][setindex] == data[inc][setindex];
		}
		return true;
	}

	/// <summary>
	/// Any exception from Image.createImage is swallowed and shows up only as a null result.
	/// </summary>
	public static Image createImage(string imageName) {
		Image image = null;
		try {
			image = Image.createImage(imageName,false,false, false, null, 0, true);
		} catch (Exception) {
		}
		return image;
	}

	/// <summary>
	/// Bit 8 moves x left by the full width, so x names the right edge; bit 1 moves it by half.
	/// With x = 100 and width 40, bit 8 gives 60 and bit 1 gives 80. Bit 8 wins when both bits are
	/// set.
	/// </summary>
	public static int getAnchorX(int x, int clipWidth, int anchor) {
		if ((anchor & 8) == 8)
			x -= clipWidth;
		else if ((anchor & 1) == 1)
			x -= clipWidth / 2;
		return x;
	}

	/// <summary>
	/// Same rule on the vertical axis: bit 32 moves y up by the full height, bit 2 by half.
	/// </summary>
	public static int getAnchorY(int y, int clipHeight, int anchor) {
		if ((anchor & 32) == 32)
			y -= clipHeight;
		else if ((anchor & 2) == 2)
			y -= clipHeight / 2;
		return y;
	}

	/// <summary>
	/// Places rect0 inside rect1 and overwrites rect0's x and y. With rect1 (0,0,100,50), a 20-wide
	/// rect0 and bit 1, x becomes 40. When no horizontal or vertical bit is set, that coordinate of
	/// rect0 is left as it was.
	/// </summary>
	public static int[] align(int[] rect0, int[] rect1, int anchor) {
		if ((anchor & 8) == 8)
			rect0[0] = rect1[0] + rect1[2] - rect0[2];
		else if ((anchor & 1) == 1)
			rect0[0] = rect1[0] + (rect1[2] - rect0[2]) / 2;

		if ((anchor & 32) == 32)
			rect0[1] = rect1[1] + rect1[3] - rect0[3];
		else if ((anchor & 2) == 2)
			rect0[1] = rect1[1] + (rect1[3] - rect0[3]) / 2;
		return rect0;
	}

	/// <summary>
	/// Unlike the int[] form, a missing bit snaps that coordinate to rect1's left or top edge.
	/// </summary>
	public static float[] align(float[] rect0, float[] rect1, int anchor) {
		if ((anchor & 8) == 8)
			rect0[0] = rect1[0] + rect1[2] - rect0[2];
		else if ((anchor & 1) == 1)
			rect0[0] = rect1[0] + (rect1[2] - rect0[2]) / 2;
		else
			rect0[0] = rect1[0];

		if ((anchor & 32) == 32)
			rect0[1] = rect1[1] + rect1[3] - rect0[3];
		else if ((anchor & 2) == 2)
			rect0[1] = rect1[1] + (rect1[3] - rect0[3]) / 2;
		else
			rect0[1] = rect1[1];
		return rect0;
	}

	/// <summary>
	/// Rect is a struct, so only the returned copy is moved; the caller must use the return value.
	/// </summary>
	public static Rect align(Rect rect0, float[] rect1, int anchor) {
		if ((anchor & 8) == 8)
			rect0.x = rect1[0] + rect1[2] - rect0.width;
		else if ((anchor & 1) == 1)
			rect0.x = rect1[0] + (rect1[2] - rect0.width) / 2;
		else
			rect0.x = rect1[0];

		if ((anchor & 32) == 32)
			rect0.y = rect1[1] + rect1[3] - rect0.height;
		else if ((anchor & 2) == 2)
			rect0.y = rect1[1] + (rect1[3] - rect0.height) / 2;
		else
			rect0.y = rect1[1];
		return rect0;
	}

	public static object clipString(string src, string start, string end, bool all = false) {
		if (all) {
			// Collects each piece in turn and cuts src just past start + piece, so "[a][b]" with
			// "[" and "]" gives {"a", "b"}. The return type is object: string[] here, or null when
			// nothing matched.
			ArrayList regionalStr = ArrayList.Synchronized(new ArrayList(10)); // 存放所有包含在start和end内部的字符串

			string msg = null;
			while ((msg = (string) clipString(src, start, end, false)) != null) {
				regionalStr.Add(msg);
				src = src.Substring(src.IndexOf(start + msg) + start.Length
					+ msg.Length);
			}
			if (regionalStr.Count == 0)
				return null;
			string[] string1 = new string[regionalStr.Count];
			for (int i = 0; i < string1.Length; i++) {
				string1[i] = (string) regionalStr[i];
			}
			return string1;
		}
		try {
			if (src == null || start == null || end == null)
				return null;
			// Finds the first start, then the first end after it: "a[x]b" gives "x". A missing end
			// makes IndexOf return -1, so start2 falls one below startIndex and the result is
			// null.
			int start1 = src.IndexOf(start);
			int start2 = start1 + start.Length
				+ src.Substring(start1 + start.Length).IndexOf(end);
			if (start1 != -1 && start2 != -1) {
				int startIndex = start1 + start.Length;
				// An empty piece such as "[]" also returns null, and any exception from Substring
				// is swallowed with null as the result.
				if (startIndex < start2) {
					return src.Substring(startIndex, start2 - startIndex);
				}
			}
		} catch (Exception) {
		}
		return null;
	}

	/**
     * 替换字符
     *
     * @param str
     * @param start
     *            要替换的开始
     * @param end
     *            要替换的结束
     * @param des
     *            替换后的
     * @param includese
     *            是否包含start、end
     * @return
     */
	public static string replace(string str, string start,
		string end, string des, bool includese, bool all) {
		int j = 0;
		int k = 0;
		if (str == null || start == null || end == null || des == null) {
			return str;
		}
		// Finds the first start, then the first end searching from where start begins; if either
		// is missing, str is returned unchanged.
		if ((j = str.IndexOf(start)) == -1
			|| (k = str.Substring(j).IndexOf(end)) == -1) {
			return str;
		}
		StringBuilder sb = new StringBuilder(0);

		// With includese the markers are replaced too: "x<a>y</a>z" with des "D" gives "xDz";
		// without it the markers stay and only the inner text changes, giving "x<a>D</a>z".
		if (includese) {
			sb.Append(str.Substring(0, j));
		} else {
			sb.Append(str.Substring(0, j + start.Length));
		}
		sb.Append(des);
		if (includese) {
			sb.Append(str.Substring(j + k + end.Length));
		} else {
			sb.Append(str.Substring(j + k));
		}
		// Repeats only when the markers are removed; with the markers kept, the same pair would be
		// found again on every pass.
		if (all && includese){
			return replace(sb.ToString(), start,
				end, des, includese, all);
		}
		return sb.ToString();
	}

	/** 求平方根 */
	public static ulong sqrt(ulong x) {
		// Bit-by-bit integer square root that returns floor(sqrt(x)). a starts at 2^62 and drops
		// two bits in each of 32 rounds; for example sqrt(10) returns 3.
		ulong root = 0;

		ulong a = 0x4000000000000000L;

		int i;
		for (i = 0; i < 32; i++) {
			if (x >= root + a) {
				x -= root + a;
				root >>= 1;
				root += a;
			} else {
				root >>= 1;
			}
			a >>= 2;
		}

		return root;
	}

	/// <summary>
	/// shakeMap is a step from 0 to 5, or -1 when idle. With first true the step's offset is
	/// applied without advancing; with first false the opposite offset is applied and the step
	/// moves on, so two calls translate the graphics out and back. Steps 0 to 2 move vertically by
	/// 2 pixels, steps 3 to 5 horizontally.
	/// </summary>
	public static int mapShake(YXGraphics g, bool first, ref int shakeMap) {
		int x = 0, y = 0;
		if (first) {
			if (shakeMap == 0) {
				x = 0;
				y = 2;
			} else if (shakeMap == 1) {
				x = 0;
				y = -2;
			} else if (shakeMap == 2) {
				x = 0;
				y = 2;
			} else if (shakeMap == 3) {
				x = 2;
				y = 0;
			} else if (shakeMap == 4) {
				x = -2;
				y = 0;
			} else if (shakeMap == 5) {
				x = 2;
				y = 0;
			}
		} else {
			if (shakeMap == 0) {
				x = 0;
				y = -2;
				shakeMap = shakeMap + 1;
			} else if (shakeMap == 1) {
				x = 0;
				y = 2;
				shakeMap = shakeMap + 1;
			} else if (shakeMap == 2) {
				x = 0;
				y = -2;
				shakeMap = shakeMap + 1;
			} else if (shakeMap == 3) {
				x = -2;
				y = 0;
				shakeMap = shakeMap + 1;
			} else if (shakeMap == 4) {
				x = 2;
				y = 0;
				shakeMap = shakeMap + 1;
			} else if (shakeMap == 5) {
				x = -2;
				y = 0;
				// After the last horizontal step the shake becomes idle (-1) and any later call
				// translates nothing.
				shakeMap = -1;
			}

		}
		if (x != 0 || y != 0) {
			g.translate(x, y);
		}
		// Packs x into the high 16 bits and y into the low bits.
		return (x << 16 | y);
	}

	/// <summary>
	/// qiangzi restarts the shake at once; otherwise it restarts only when idle. Starting at 0 runs
	/// the vertical and then the horizontal steps, starting at 3 only the horizontal ones, chosen
	/// with the main-thread random.
	/// </summary>
	public static void doumap(bool qiangzi, ref int shakeMap) {
		if (qiangzi) {
			if (getrandom(2, true) == 0) {
				shakeMap = 0;
			} else {
				shakeMap = 3;
			}
		} else if (shakeMap == -1) {
			if (getrandom(2, true) == 0) {
				shakeMap = 0;
			} else {
				shakeMap = 3;
			}
		}
	}

    //圆的碰撞检测
	public static bool ballCollide(int x1,int y1, int r1, int x2, int y2, int r2){
		// Compares squared distance with the squared sum of radii, so no square root is needed;
		// circles that only touch do not collide: (0,0,r 3) and (5,0,r 2) give 25 < 25, false.
		if ((x1 - x2) * (x1 - x2) + (y1 - y2) * (y1 - y2) < (r1+r2) * (r1+r2)) {
			//已经相撞
			return true;
		}
		return false;
	}

    //已知x求直线上y
	public static int getLineY(int[] line, int x) {//线段和 线段位置
		// line is x1, y1, x2, y2; the result truncates toward zero. For line (0,0,10,5) and x = 4
		// it gives 4*5/10 = 2. A vertical line divides by zero and throws DivideByZeroException.
		int newline_y = (x - line[0]) * (line[3] - line[1]) / (line[2] - line[0]) + line[1];
		return newline_y;
	}

    //已知y求直线上x
	public static int getLineX(int[] line, int y) {//线段和 线段位置
		// Inverse of getLineY: a horizontal line (y1 == y2) divides by zero and throws.
		int newline_x = (y - line[1]) * (line[2] - line[0])
			/ (line[3] - line[1]) + line[0];

		return newline_x;
	}
    //已知x求直线上的y
	public static int getLineY(int a, int b, int c, long x, bool expandY) {//直线上y
		int YYY = 0;
		int ax = (int) (a * x);
		if (b == 0 && ax != 0) {
			if (expandY) {
				YYY = -c * 1000 / (ax);
			} else {
				YYY = -c / (ax);
			}
		} else if (ax == 0 && b != 0) {
			if (expandY) {
				YYY = -c * 1000 / (b);
			} else {
				YYY = -c / (b);
			}
		} else if (ax == 0 && b == 0) {
			YYY = 0;
		} else if (expandY) {
			// General case of a*x + b*y + c = 0 solved for y: a = 1, b = 2, c = -10, x = 4 gives
			// (10 - 4)/2 = 3, or 3000 with expandY. When both a*x and b are zero the result is 0.
			YYY = (int) ((-c - (a * x)) * 1000 / b);
		} else {
			YYY = (int) ((-c - (a * x)) / b);
		}
		return YYY;
	}

    //已知定点求对称点
	public static void getSymmetryPoint(int a, int b, int c, int x0, int y0, int[] x1, int[] y1) {
		// Reflects (x0, y0) across the line a*x + b*y + c = 0 and writes the image into x1[0] and
		// y1[0]. Mirroring (3, 4) across x = 0 (a = 1, b = 0, c = 0) gives (-3, 4).
		x1[0] = (int) ((b * b - a * a) * x0 - 2 * a * b * y0 - 2 * a * c) / (a * a + b * b);
		y1[0] = (int) ((a * a - b * b) * y0 - 2 * a * b * x0 - 2 * b * c) / (a * a + b * b);
	}
    //已知x求垂直点
    public static void getverticalPoint(int a, int b, int c, int x0, int[] y1) {
			y1[0] = (b * x0 + c) / a;
   }

    public static void getverticalLine(int a, int b, int c, long m, long n, int[] a1, int[] b1, int[] c1) {
        // Line through (m, n) perpendicular to a*x + b*y + c = 0: its normal (b, -a) is at right
        // angles to (a, b), and c1 makes (m, n) satisfy it.
        a1[0] = b;
        b1[0] = -a;
        c1[0] = (int)(a * n - b * m);
      }

    //反射线
	public static int getReflexLine(int a, int b, int c, int a1, int b1, int c1, int[] a3, int[] b3, int[] c3) {

		long[] x = new long[1];
		long[] y = new long[1];
       
		// Hit point of the incident ray on the mirror; parallel lines clear the outputs to zero
		// and return -1.
		long ddff = TowLineIntersect(a, b, c, a1, b1, c1, x, y);


		if (ddff == -1) {
			//无交点
			a3[0] = b3[0] = c3[0] = 0;
			return -1;
		}

		int[] ver_a = new int[1];
		int[] ver_b = new int[1];
		int[] ver_c = new int[1];
		// The perpendicular to the mirror at the hit point is the axis of reflection.
		getverticalLine(a, b, c, x[0], y[0], ver_a, ver_b, ver_c);

		int[] x2 = new int[1];
		int[] y2 = new int[1];
		getSymmetryPoint(ver_a[0], ver_b[0], ver_c[0], (int) (x[0] + 1000),
			getLineY(a1, b1, c1, x[0] + 1000, false), x2, y2);
        
		getLine((int) x[0], (int) y[0], x2[0], y2[0], a3, b3, c3, false);
		return 1;
	}

    ////mirror镜面 mirror = new int[4]{x1,y1,x2,y2};
    //incidentRay = new int[4]{x1,y1,x2,y2} 分别为镜面和入射光线的座标
    //返回a,b,c;反射直线式a*x+b*y+c=0.
	public static int getReflexLine(int mirror_x1, int mirror_y1, int mirror_x2, int mirror_y2, int incidentRay_x1,
		int incidentRay_y1, int incidentRay_x2, int incidentRay_y2, int[] a3, int[] b3, int[] c3) {

		// Turns both segments into line coefficients with getLine and hands them to the
		// coefficient overload.
		int[] a = new int[1];
		int[] b = new int[1];
		int[] c = new int[1];
		int[] a1 = new int[1];
		int[] b1 = new int[1];
		int[] c1 = new int[1];
		getLine(mirror_x1, mirror_y1, mirror_x2, mirror_y2, a, b, c, false);
		getLine(incidentRay_x1, incidentRay_y1, incidentRay_x2, incidentRay_y2, a1, b1, c1, false);

		return getReflexLine(a[0], b[0], c[0], a1[0], b1[0], c1[0], a3, b3, c3);
	}

    //求出过点(x1,y1),(x2,y2)的直线
	public static void getLine(int x1, int y1, int x2, int y2, int[] a, int[] b, int[] c, bool expandY) {
		// a = y1 - y2, b = x2 - x1 and c = x1*y2 - x2*y1 make both points satisfy a*x + b*y + c =
		// 0; (0,0) and (2,2) give -2x + 2y = 0. expandY scales only b by 1000.
		a[0] = y1 - y2;
		b[0] = x2 - x1;
		if (expandY) {
			b[0] *= 1000;
		}
		c[0] = x1 * y2 - x2 * y1;
	}

	public static bool lineAndBallIsCollide(long x1, long y1, long x2, long y2, long cx, long cy, long r ) {

		long a = y1 - y2;
		long b = x2 - x1;
		long c = x1 * y2 - x2 * y1;
		long tempx = a * cx + b * cy + c;
		long rr = r * r;
		tempx = tempx * tempx;
		// First rejects circles farther than r from the infinite line, using (a*cx + b*cy + c)^2 >
		// r^2*(a^2 + b^2) so no square root is needed.
		if (tempx > rr * (a * a + b * b)) {
			return false;
		}

		tempx = x1 - cx;
		long tempy = y1 - cy;
		// An endpoint inside the circle is a hit on its own.
		if (tempx * tempx + tempy * tempy < rr) {
			return true;
		}
		tempx = x2 - cx;
		tempy = y2 - cy;
		if (tempx * tempx + tempy * tempy < rr) {
			return true;
		}

		// Otherwise the foot of the perpendicular from the centre is found by Cramer's rule, and a
		// hit needs it to fall in the segment's bounding box. Segment (0,0)-(10,0) with circle
		// (5,3,r 4) has its foot at (5,0), so it returns true.
		long x0 = b;
		long y0 = -a;
		long x3 = a * cy - b * cx;
		long d = a * y0 - x0 * b;

		if (d != 0) {
			long ggx = (x3 * b - c * y0) / d;
			long ggy = (c * x0 - x3 * a) / d;

			long minx = x1 < x2 ? x1 : x2;
			long miny = y1 < y2 ? y1 : y2;
			long maxx = x1 > x2 ? x1 : x2;
			long maxy = y1 > y2 ? y1 : y2;
			if (ggx >= minx && ggx <= maxx && ggy >= miny && ggy <= maxy) {
				return true;
			}
		}
		return false;
	}

    //求点到直线最近的点，返回点到直线的距离
	public static long getDistancePointerToLine(long x1, long y1, long x2, long y2, long x0, long y0, long[] jx, long[] jy) {
		// Coefficients are scaled by 1000; the factor cancels in the squared distance (a*x0 + b*y0
		// + c)^2 / (a^2 + b^2), which is then passed through the integer sqrt. Point (4,3) against
		// (0,0)-(10,0) gives 9, so 3.
		long a = (y1 - y2) * 1000;
		long b = (x2 - x1) * 1000;
		long c = (x1 * y2 - x2 * y1) * 1000;
        
		long tempx = System.Math.Abs(a * x0 + b * y0 + c);
		long a1 = a * a + b * b;//L*L
		long distance = (tempx * tempx) / (a1);

		long x__ = b;
		long y__ = -a;
		tempx = a * y0 - b * x0;
		long d = a * y__ - x__ * b;
		// jx and jy get the foot of the perpendicular, (4, 0) in that example, and are left
		// untouched when the segment has zero length.
		if (d != 0) {
			
			jx[0] = (tempx * b - c * y__) / d;
			jy[0] = (c * x__ - tempx * a) / d;
		}
		return (long)sqrt((ulong)distance);//则点到(x1,y1)-(x2,y2)的距离

	}

	public static bool getDrawPos(int[] viewPos, int[] srcPos, int[] desPos ){
		// Places a box of size desPos[2] x desPos[3] beside srcPos inside viewPos: to the right if
		// it fits, else to the left; below if it fits, else above.
		bool isdesleftkuang = srcPos[0] - desPos[2] >= viewPos[0];
		bool isdesrightkuang = srcPos[0] + srcPos[2] + desPos[2] <= viewPos[0] + viewPos[2];
		bool isdesupkuang = srcPos[1] - desPos[3] >= viewPos[1];
		bool isdesdownkuang = srcPos[1] + srcPos[3] + desPos[3] <= viewPos[1] + viewPos[3];

		int isdesleftkuang2 = -9999;
		int isdesupkuang2 = -9999;

		if (isdesrightkuang) {
			isdesleftkuang2 = srcPos[0] + srcPos[2];
		} else if (isdesleftkuang) {
			isdesleftkuang2 = srcPos[0] - desPos[2];
		}
		if (isdesdownkuang) {
			isdesupkuang2 = srcPos[1] + srcPos[3];
		} else if (isdesupkuang) {
			isdesupkuang2 = srcPos[1] - desPos[3];
		}

		// If only one axis found a place, the box is centred on the other axis of the view. If
		// neither did, desPos is untouched and the result is false. View (0,0,800,600), source
		// (700,100,50,50) and a 200x100 box give (500, 150).
		if (isdesleftkuang2 == -9999 && isdesupkuang2 != -9999) {
			isdesleftkuang2 = viewPos[0] + viewPos[2] / 2 - desPos[2] / 2;
		} else if (isdesleftkuang2 != -9999 && isdesupkuang2 == -9999) {
			isdesupkuang2 = viewPos[1] + viewPos[3] / 2 - desPos[3] / 2;
		}
		if (isdesleftkuang2 != -9999 && isdesupkuang2 != -9999) {
			desPos[0]=isdesleftkuang2;
			desPos[1]=isdesupkuang2;
			return true;
		} 
		return false;
	}


	/// <summary>
	/// xy starts at the rect's top-left; codes 1, 5 and 8 centre x, codes 2 to 4 use the right
	/// edge, codes 3, 7 and 8 centre y, and codes 4 to 6 use the bottom. Rect (10,20,100,40) with
	/// code 4 gives (110, 60). A null xy returns at once.
	/// </summary>
	public static void getAlignPos(int dqpoint, int[] xy, int[]rect){
		if(xy==null){
			return;
		}
		xy[0] = rect[0];
		xy[1] = rect[1];
		switch (dqpoint) {
		case 1:
		case 5:
		case 8:
			xy[0] = rect[0] + rect[2] / 2;
			break;
		case 2:
		case 3:
		case 4:
			xy[0] = rect[0] + rect[2]; 
			break;
		}
		switch (dqpoint) {
		case 3:
		case 7:
		case 8:
			xy[1] = rect[1] + rect[3] / 2;
			break;
		case 4:
		case 5:
		case 6:
			xy[1] = rect[1] + rect[3];
			break;
		}
	}

    //返回align int值
	public static int getAlign(int spdqType, int czdqType) {
		// Each index 0 to 2 picks one horizontal and one vertical flag, and the two are ORed;
		// getAlign(2, 2) = 1 | 2 = 3, which getAnchorX and getAnchorY treat as centred. Any index
		// outside 0 to 2 throws IndexOutOfRangeException.
		int[] param1 = new int[] { 4, 8, 1 };
		int[] param2 = new int[] { 16, 32, 2 };
		return param1[spdqType] | param2[czdqType];
	}


	/**
     * 
     * @param P1_X构成一条直线的两个座标点线段1 
     * @param P1_Y 
     * @param P2_X 
     * @param P2_Y
     * @param Q1_X构成一条直线的另两个座标点线段2
     * @param Q1_Y
     * @param Q2_X
     * @param Q2_Y
     * @return 2条线段是否相交
     */
	public static bool TwoLineIsIntersect(long P1_X, long P1_Y, long P2_X,
		long P2_Y, long Q1_X, long Q1_Y, long Q2_X, long Q2_Y) {
       
		// a is positive only when P1 and P2 lie strictly on opposite sides of line Q, and b
		// likewise for Q1 and Q2 against line P. Both must be positive, so (0,0)-(2,2) crossing
		// (0,2)-(2,0) is true, while a touching endpoint or collinear segments make a product zero
		// and return false.
		long a = ((P1_X - Q1_X) * (Q2_Y - Q1_Y) - (Q2_X - Q1_X) * (P1_Y - Q1_Y))
			* ((Q2_X - Q1_X) * (P2_Y - Q1_Y) - (P2_X - Q1_X) * (Q2_Y - Q1_Y));
		long b = ((Q1_X - P1_X) * (P2_Y - P1_Y) - (P2_X - P1_X) * (Q1_Y - P1_Y))
			* ((P2_X - P1_X) * (Q2_Y - P1_Y) - (Q2_X - P1_X) * (P2_Y - P1_Y));

		if (a > 0 && b > 0) {
			return true;
		}
		return false;
	}
	//已知两条直线求两条直线的角度
    public static int TwoLineDeg(int cx1, int cy1, int cx2, int cy2, int cx3, int cy3, int cx4, int cy4) {
        int deg2 = 0;
		int deg = 0;
		
		// Each line's direction becomes an angle in [0, 180): vertical is 90, horizontal 0,
		// otherwise YXMath.atan of the slope times 1000, with negative results shifted up by 180.
		// A zero-length line is treated as 0.
		long ff1x = (cx2-cx1) * 1000;
		long ff1y = (cy2-cy1) * 1000;
		if (ff1x == 0 && ff1y == 0) {
		}
		else if (ff1x == 0) {
			deg = 90;
		} else if (ff1y == 0) {
			deg = 0;
		} else {
			long bb;

			bb = ff1y * 1000 / ff1x;
			deg = YXMath.atan(bb);
			if (deg < 0) {
				deg = 180 + deg;
			}
		}
		long ff2x = (cx4-cx3) * 1000;
		long ff2y = (cy4-cy3) * 1000;
		if (ff2x == 0 && ff2y == 0) {
		}
		else if (ff2x == 0) {
			deg2 = 90;
		} else if (ff2y == 0) {
			deg2 = 0;
		} else {
			long bb;

			bb = ff2y * 1000 / ff2x;
			deg2 = YXMath.atan(bb);
			if (deg2 < 0) {
				deg2 = 180 + deg2;
			}
		}
		//2条线段相交角度
		int angle = YXMath.abs(deg2 - deg);
		// Folds the difference into the acute angle between the lines, 0 to 90: directions of 45
		// and 135 give 90.
		if (angle > 90) {
			angle = 180 - angle;
		}
		return angle;
    }


	/**
     * 交点 
     * @param cx1 直线1第一个端点
     * @param cy1
     * @param cx2 直线1第二个端点
     * @param cy2
     * @param cx3 直线2第一个端点
     * @param cy3
     * @param cx4 直线2第二个端点
     * @param cy4
     * @param rx 求得的直线1、2的交点的横座标
     * @param ry 求得的直线1、2的交点的纵座标
     */
	public static void TwoLineIntersect(int cx1, int cy1, int cx2, int cy2, int cx3, int cy3, int cx4, int cy4,
		long[] rx, long[] ry) {
		// Coordinates are scaled by 1000 and rx, ry receive the crossing point in thousandths:
		// (0,0)-(2,2) and (0,2)-(2,0) give rx = ry = 1000, the point (1, 1).
		long x1 = cx1 * 1000;
		long x2 = cx2 * 1000;
		long y1 = cy1 * 1000;
		long y2 = cy2 * 1000;
		long x3 = cx3 * 1000;
		long y3 = cy3 * 1000;
		long x4 = cx4 * 1000;
		long y4 = cy4 * 1000;
        
              
        long k1 = (x1 - x2) == 0 ? 1 : (y1 - y2) * 1000 / (x1 - x2);     
        long b1 = (x1 - x2) == 0 ? 1 : (x1 * y2 / 1000 - x2 * y1 / 1000) * 1000 / (x1 - x2);              
        long k2 = (x3 - x4) == 0 ? 1 : (y3 - y4) * 1000 / (x3 - x4);       
        long b2 = (x3 - x4) == 0 ? 1 : (x3 * y4 / 1000 - x4 * y3 / 1000) * 1000 / (x3 - x4);
        
        
		long cx = (x3 - x4) * (y1 - y2) / 1000 - (x1 - x2) * (y3 - y4) / 1000;
		// Parallel lines give a zero denominator and both outputs are set to -999999.
		if (0 == cx) {
			rx[0] = -999999;
			ry[0] = -999999;
			return;
		}
		long cy = (y1 - y2) * (x3 - x4) / 1000 - (x1 - x2) * (y3 - y4) / 1000;
		if (0 == cy) {
			rx[0] = -999999;
			ry[0] = -999999;
			return;
		}
		long a = ((x1 - x2) * (x3 * y4 / 1000 - x4 * y3 / 1000) / 1000 - (x3 - x4)
			* (x1 * y2 / 1000 - x2 * y1 / 1000) / 1000) * 1000 / cx;
		long b = ((y1 - y2) * (x3 * y4 / 1000 - x4 * y3 / 1000) / 1000 - (x1 * y2
			/ 1000 - x2 * y1 / 1000)
			* (y3 - y4) / 1000) * 1000 / cy;
		rx[0] = a;
		ry[0] = b;
	}
	/**
     * 交点
     * @param X1 直线1第一个端点
     * @param Y1
     * @param X2 直线1第二个端点
     * @param Y2
     * @param X3 直线2第一个端点
     * @param Y3
     * @param X4 直线2第二个端点
     * @param Y4
     * @return 横座标和纵座标 的数组。
     */
	public static int TwoLineIntersect(int cx1, int cy1, int cx2, int cy2, int cx3, int cy3, int cx4, int cy4) {
		// Same computation as the array overload, but it returns whole units with x in the high 16
		// bits and y in the low bits, so (1, 1) comes back as 65537; parallel lines return -1.
		long x1 = cx1 * 1000;
		long x2 = cx2 * 1000;
		long y1 = cy1 * 1000;
		long y2 = cy2 * 1000;
		long x3 = cx3 * 1000;
		long y3 = cy3 * 1000;
		long x4 = cx4 * 1000;
		long y4 = cy4 * 1000;


        long k1 = (x1 - x2) == 0 ? 1 : (y1 - y2) * 1000 / (x1 - x2);   
			long b1 = x1 - x2 == 0 ? 1 : (x1 * y2 / 1000 - x2 * y1 / 1000) * 1000 / (x1 - x2);
        long k2 = (x3 - x4) == 0 ? 1 : (y3 - y4) * 1000 / (x3 - x4);                
			long b2 = x3 - x4 == 0 ? 1 : (x3 * y4 / 1000 - x4 * y3 / 1000) * 1000
			/ (x3 - x4);
		long cx = (x3 - x4) * (y1 - y2) / 1000 - (x1 - x2) * (y3 - y4) / 1000;
		if (0 == cx) {
			return -1;
		}
		long ry = (y1 - y2) * (x3 - x4) / 1000 - (x1 - x2) * (y3 - y4) / 1000;
		if (0 == ry) {
			return -1;

		}
		long a = ((x1 - x2) * (x3 * y4 / 1000 - x4 * y3 / 1000) / 1000 - (x3 - x4)
			* (x1 * y2 / 1000 - x2 * y1 / 1000) / 1000) * 1000 / cx;
		long b = ((y1 - y2) * (x3 * y4 / 1000 - x4 * y3 / 1000) / 1000 - (x1 * y2
			/ 1000 - x2 * y1 / 1000)
			* (y3 - y4) / 1000) * 1000 / ry;
		int x5 = (int) (a / 1000);
		int y5 = (int) (b / 1000);
		return (x5 << 16) | y5;
	}

	public static long TowLineIntersect(long a1, long b1, long c1, long a2,
		long b2, long c2, long[] x, long[] y) {

		// Solves a1*x + b1*y + c1 = 0 and a2*x + b2*y + c2 = 0 by Cramer's rule with truncating
		// division: x + y - 4 = 0 and x - y = 0 give (2, 2). A zero determinant (parallel or
		// identical lines) writes -99999 to both outputs and returns -1.
		long bb = (a1 * b2 - a2 * b1);
		if (bb == 0) {
			//无交点
			x[0] = -99999;
			y[0] = -99999;
			return -1;
		}
		x[0] = (c2 * b1 - c1 * b2) / bb;
		y[0] = (c1 * a2 - c2 * a1) / bb;
		return 1;

	}

	/// <summary>
	/// Solves a row x (row+1) augmented system by Gaussian elimination without row swaps; a zero on
	/// the diagonal makes the result null. With copyarr1 false the caller's matrix is overwritten.
	/// </summary>
	public static float[] GaoShiXiaoYuan(bool copyarr1, float[][]arr1) {
		int row = arr1.Length;
		int column = arr1[0].Length;

		float[][] arr = null;
		if (copyarr1) {
			// 复制数组
			arr = new float[row][];
			for(int i=0;i<row;i++){
				arr[i]=new float[column];
			}
			for(int f=0;f<row; f++){
				Array.Copy(arr1[f],0,arr[f],0,column);
			}
		} else {
			arr = arr1;
		}
		bool yuan=true;
		for (int i = 0; i < row; i++) {

			if ( arr[i][i] == 0) {// 判断对角线上的元素是否为0   
				yuan=false;
			} else {
				// The pivot row is scaled so its diagonal is 1, then each lower row becomes pivot
				// * factor minus itself, which zeroes column i below the diagonal.
				float bindex = 1 / arr[i][i];// 对角线上的元素   
				for (int j1 = 0; j1 < row + 1; j1++) {// 变化第i行上的所有元素(1~row)   
					arr[i][j1] = bindex * arr[i][j1];
				}
				for (int j1 = i + 1; j1 < row; j1++) {
					bindex = arr[j1][i];
					for (int j2 = 0; j2 < row + 1; j2++) {
						arr[j1][j2] = bindex * arr[i][j2] - arr[j1][j2];
					}
				}
			}
		}
		if (yuan) {
			int r = row;


			// Back substitution from the last row up. For 2x + y = 5 and x - y = 1 the reduced
			// rows are [1, 0.5, 2.5] and [0, 1, 1], giving {2, 1}.
			float[] x1 = new float[row];
			x1[row - 1] = arr[r - 1][r] / arr[row - 1][row - 1];
			for (int h = row - 2; h >= 0; h--) {
				for (int a = row - 1; a > h; a--) {
					arr[h][row] = arr[h][row] - arr[h][a] * x1[a];
					x1[h] = arr[h][row] / arr[h][h];
				}
			}
			return x1;
		}
		return null;
	}

	public static void setFps(int fps) {
		Application.targetFrameRate = fps;
	}
	/**设置物体图层*/
	public static void setLayer(GameObject go, int layerIndex, bool setChild = true) {
		go.layer = layerIndex;
		// Recurses into every child, so the whole hierarchy below go takes the layer.
		for (int i = 0; i < go.transform.childCount; i++) {
			Transform trans = go.transform.GetChild (i);
			setLayer (trans.gameObject, layerIndex, setChild);
		}
	}
	/**获取限制层相机*/
	public static Camera getCamera(string layerName) {
		// Only the names "YX2DGUI" and "SceneCamera2D" are recognised, each mapped to a fixed
		// object under /initGame; any other name, a missing object or a missing Camera gives null.
		if (layerName == null)
			return null;
		Camera camera = null;
		if (layerName.Equals ("YX2DGUI")) {
			GameObject go = GameObject.Find ("/initGame/YX2DCamera");
			if (go != null) {
				camera = go.GetComponent<Camera> ();
			}
		}
		if (layerName.Equals ("SceneCamera2D")) {
			GameObject go = GameObject.Find ("/initGame/SceneCamera2D");
			if (go != null) {
				camera = go.GetComponent<Camera> ();
			}
		}
		return camera;
	}
	public static int getNameToLayer(string layerName){
		return LayerMask.NameToLayer(layerName);
	}
	/**获取只限制某层物体的camera2d限制层*/
	public static LayerMask getLayerMask(string layerName) {
		LayerMask layer = 1 << LayerMask.NameToLayer (layerName);
		return layer;
	}

	public static LayerMask getLayerMask(int layerIndex) {
		// Single-bit mask for one layer index, as used for culling and raycast masks.
		LayerMask layer =  1 << layerIndex;
		return layer;
	}
	/**获取某层以外的物体的camera2d限制层*/
	public static LayerMask getLayerMaskOther(LayerMask layerMasks) {
		// Inverts every bit, so the mask selects all layers except the given ones.
		LayerMask layer = ~layerMasks.value; 
		return layer;
	}

	/// <summary>
	/// ORs in a bit for every name Unity knows and skips unknown ones. A null array, or one with no
	/// known names, gives -1, which has every bit set and so selects all layers.
	/// </summary>
	public static LayerMask getLayerMask(string[] layer) {
		if(layer==null){
			return -1;
		}
		LayerMask lay;
		lay=new LayerMask();
		int lngLayers = 0;
		bool nau = false;
		for (int i = 0; i < layer.Length; i++) {
			lngLayers = LayerMask.NameToLayer (layer [i]);
			if (lngLayers == -1) {
				lngLayers = 0;
			} else {
				lngLayers = 1 << lngLayers;
				nau = true;
			}
			if (i == 0) {
				lay.value=lngLayers;
			} else {
				lay.value |= lngLayers ;
			}
		}
		if (!nau) {
			lay.value = -1;
		}
		return lay;
	}
	/// <summary>
	/// Same as the string[] form, with raw indices; entries of -1 are skipped.
	/// </summary>
	public LayerMask getLayerMask(int[] layer) {
		if (layer == null) {
			return -1;
		}
		LayerMask lay;
		lay = new LayerMask();
		int lngLayers = 0;
		bool nau = false;
		for (int i = 0; i < layer.Length; i++) {
			lngLayers = layer[i];
			if (lngLayers == -1) {
				lngLayers = 0;
			} else {
				lngLayers = 1 << lngLayers;
				nau = true;
			}
			if (i == 0) {
				lay.value = lngLayers;
			} else {
				lay.value |= lngLayers;
			}
		}
		if (!nau) {
			lay.value = -1;
		}
		return lay;
	}


	public static void TranslateAllChild(Transform gobj1,float x1,float y1,float z1){
		// Enumerating a Transform visits only its direct children; each one is moved in its own
		// local space, which is Translate's default.
		foreach (Transform ss in gobj1) {
			ss.Translate(x1, y1, z1);    
		}
	}

	/// <summary>
	/// Float form of getAnchorX; the half-width shift is not truncated.
	/// </summary>
	public static float getAnchorX(float x, float clipWidth, int anchor) {
		if ((anchor & 8) == 8)
			x -= clipWidth;
		else if ((anchor & 1) == 1)
			x -= clipWidth / 2;
		return x;
	}
	/**最基本的用于计算锚点，向左侧移动，一会还要向左侧进行偏移*/
	public static float getAnchorX2(float x, float clipWidth, int anchor) {
		// Moves the other way from getAnchorX, so it undoes that shift: x = 60, width 40 and bit 8
		// give 100.
		if ((anchor & 8) == 8)
			x += clipWidth;
		else if ((anchor & 1) == 1)
			x += clipWidth / 2;
		return x;
	}
	/**最基本的用于计算锚点，从y-(总高度/2)开始算，向上移动，一会还要向上侧进行偏移*/
	public static float getAnchorY(float y, float clipHeight, int anchor) {
		// Bit 32 moves y up by the full height, bit 2 by half.
		if ((anchor & 32) == 32)
			y -= clipHeight;
		else if ((anchor & 2) == 2)
			y -= clipHeight / 2;
		return y;
	}
	/**最基本的用于计算锚点，从y+(总高度/2)开始算，向下移动，一会还要向下侧进行偏移*/
	public static float getAnchorY2(float y, float clipHeight, int anchor) {
		// Undoes getAnchorY in the same way getAnchorX2 undoes getAnchorX.
		if ((anchor & 32) == 32)
			y += clipHeight;
		else if ((anchor & 2) == 2)
			y += clipHeight / 2;
		return y;
	}

	public static bool isNumber(string str) {
		float res = 0;
		// Any text float.TryParse accepts counts, which depends on the current culture; null
		// returns false.
		if (float.TryParse(str, out res)) {
			return true;
		} else {
			return false;
		}
	}

	/**以左下角点为中心进行转换
	 * transform表示范围
	 * imgw、imgh表示图素的长宽
	 * pos表示要转换的坐标值
	 */
	public static void getTransPosition(int transform,int imgw,int imgh,int[] pos){
		// Moves a sub-rectangle x, y, w, h of an imgw x imgh image to where it lands after a
		// transform code. Code 2 mirrors x, 1 mirrors y, and 3 mirrors both; 4 swaps the axes, and
		// 5, 6 and 7 swap them with mirroring. Codes 4 to 7 also swap width and height, and any
		// other code leaves pos unchanged. With imgw = 100, rect (10, 0, 20, 30) under code 2 gets
		// x = 100 - 10 - 20 = 70.
		int st_x = pos[0];
		int st_y = pos[1];
		int width = pos[2];
		int height = pos[3];

		int in_x = st_x;
		int in_y = st_y;
		int in_width = width;
		int in_height = height;
		switch (transform) {
		case 5:

			st_x = imgh - in_y - height;
			st_y = in_x;
			width = in_height;
			height = in_width;
			break;
		case 6:	
			st_x = in_y;
			st_y = imgw - in_x - width;
			width = in_height;
			height = in_width;
			break;
		case 3:
			st_x = imgw - in_x - width;
			st_y = imgh - in_y - height;
			break;
		case 2:
			st_x = imgw - in_x - width;
			break;
		case 7:
			st_x = imgh - in_y - height;
			st_y = imgw - in_x - width;
			width = in_height;
			height = in_width;
			break;
		case 1:
			st_y = imgh - in_y - height;
			break;
		case 4:
			st_x = in_y;
			st_y = in_x;
			width = in_height;
			height = in_width;
			break;
		}
		pos[0]=st_x;
		pos[1]=st_y;
		pos[2]=width;
		pos[3]=height;
	}

	public static bool updataTime2(float[] oldTime, float maxTime, bool resetTime = true) {
		// Frame-time accumulator: -99999999 in the slot always gives true. Otherwise deltaTime is
		// added until it reaches maxTime; with maxTime 0.5 and 0.2-second frames the results are
		// false, false, then true at 0.6, which resets the slot to 0.
		if (oldTime [0] == -99999999) {
			return true;
		} else if (oldTime [0] < maxTime) {
			oldTime[0] += Time.deltaTime;
			if (oldTime[0] >= maxTime) {
				if (resetTime) {
					oldTime [0] = 0;
				}
				return true;
			} else {
				return false;
			}
		} else {
			// Without resetTime the slot stays at or above maxTime, so every later call returns
			// true.
			return true;
		}
	}


	/**
	 * 判断是否到达规定时间oldTime时间轴 目前总长
	 * maxTime最大间隔
	 * 是否要重置时间轴
	 */
	public static bool updataTime(long[] oldTime, float maxTime, bool resetTime) {
		// Millisecond timer with maxTime in seconds. A slot of 0 means not started: the call
		// stamps the current time and returns false. Later calls return true once maxTime * 1000
		// ms have passed and restamp the slot. With resetTime false a 0 slot is never stamped, so
		// it never fires.
		if (oldTime [0] == -99999999) {
			return true;
		} else if (oldTime [0] == 0) {
			if (resetTime) {
				oldTime[0] = YXSystem.currentTimeMillis();
			}
		} else if (YXSystem.currentTimeMillis() - oldTime [0] >= maxTime * 1000) {
			if (resetTime) {
				oldTime[0] = YXSystem.currentTimeMillis();
			}
			return true;
		}
		return false;
	}
	/**
	 * 判断是否到达规定时间oldTime时间轴 目前总长
	 * maxTime最大间隔
	 * 是否要重置时间轴
	 */
	public static bool updataTime(long[] oldTime, int maxTime, bool resetTime = true) {
		// Same timer with maxTime already in milliseconds.
		if (oldTime [0] == -99999999) {
			return true;
		} else if (oldTime [0] == 0) {
			if (resetTime) {
				oldTime[0] = YXSystem.currentTimeMillis();
			}
		} else if (YXSystem.currentTimeMillis() - oldTime [0] >= maxTime) {
			if (resetTime) {
				oldTime[0] = YXSystem.currentTimeMillis();
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Same millisecond timer, holding the timestamp in a ref long instead of an array slot.
	/// </summary>
	public static bool updataTime(ref long oldTime, int maxTime, bool resetTime = true){
		if (oldTime == -99999999) {
			return true;
		} else if (oldTime == 0) {
			if (resetTime) {
				oldTime = YXSystem.currentTimeMillis();
			}
		} else if (YXSystem.currentTimeMillis() - oldTime >= maxTime) {
			if (resetTime) {
				oldTime = YXSystem.currentTimeMillis();
			}
			return true;
		}
		return false;
	}
	/**
	 * 判断是否到达规定时间oldTime时间轴 目前总长
	 * maxTime 最大间隔
	 * 是否要重置时间轴
	 * 	delay返回真实执行时间
	 */
	public static bool updataTime(long[] oldTime, int maxTime, bool resetTime, long[] delay) {
		if (oldTime [0] == -99999999) {
			return true;
		} else if (oldTime [0] == 0) {
			if (resetTime) {
				oldTime[0] = YXSystem.currentTimeMillis();
				delay[0] = 0;
			}
		} else if ((delay[0] = YXSystem.currentTimeMillis() - oldTime [0]) >= maxTime) {
			if (resetTime) {
				oldTime[0] = YXSystem.currentTimeMillis();
			}
			return true;
		}
		return false;
	}

	/**
	 * 计算插值
	 * startIndex，endIndex从那个点开始结束
	 * allTime插值间隔时间单位：秒
	 * thisTime插值起始时间单位：毫秒1000等于1秒
	 * return 返回插值后数字
	 */
	public static float Lerp(float startIndex, float endIndex, float allTime, ref float thisTime ) {
		// thisTime moves toward 1 by deltaTime / allTime per call, so it reaches 1 after allTime
		// seconds; Mathf.Lerp clamps t to [0, 1]. With allTime 2, start 0 and end 10, one second
		// in gives 5.
		thisTime = thisTime + Time.deltaTime / allTime;
		return Mathf.Lerp (startIndex, endIndex, thisTime);
	}

	public static float Lerp(float startIndex, float endIndex, float allTime, float[] thisTime, bool canAdd = true) {
		if (canAdd) {
			// The extra factor of 1000 makes allTime a count of milliseconds: with allTime 500, a
			// quarter second moves t by 0.5. canAdd false reads the current value without
			// advancing it.
			thisTime[0] = thisTime[0] + Time.deltaTime / allTime * 1000;
		}
		return Mathf.Lerp (startIndex, endIndex, thisTime[0]);
	}

	/**
	 * 计算插值
	 * startIndex，endIndex从那个点开始结束
	 * allTime插值间隔时间单位：秒
	 * thisTime插值起始时间单位：毫秒1000等于1秒
	 * return 返回插值后数字
	 */
	public static float[] Lerp(float[] startIndex, float[] endIndex, float allTime, float[] thisTime, bool canAdd = true ) {
		if (canAdd) {
			thisTime[0] = thisTime[0] + Time.deltaTime / allTime;
		}
		// floats is first filled from endIndex through YXSystem.arraycopy, and interpolation
		// overwrites it only while t < 1.
		float[] floats = new float[startIndex.Length];
		YXSystem.arraycopy (endIndex, 0, floats, 0, floats.Length);
		if (thisTime[0] < 1) {
			for (int i = 0; i < floats.Length; i++) {
				floats [i] = Mathf.Lerp (startIndex [i], endIndex [i], thisTime [0]);
			}
		}
		return floats;
	}
	/**
	 * 计算插值
	 * startIndex，endIndex从那个点开始结束
	 * allTime插值间隔时间单位：秒
	 * thisTime插值起始时间单位：毫秒1000等于1秒
	 * return 返回插值后数字
	 */
	public static float[] Lerp(float[] startIndex, float[] endIndex, float allTime, ref float thisTime, bool canAdd = true ) {
		if (canAdd) {
			thisTime = thisTime + Time.deltaTime / allTime;
		}
		// Same as the array-slot form, with the progress held in a ref float.
		float[] floats = new float[startIndex.Length];
		YXSystem.arraycopy (endIndex, 0, floats, 0, floats.Length);
		if (thisTime < 1) {
			for (int i = 0; i < floats.Length; i++) {
				floats [i] = Mathf.Lerp (startIndex [i], endIndex [i], thisTime);
			}
		}
		return floats;
	}
	/**
	 * 计算插值
	 * startIndex，endIndex从那个点开始结束
	 * allTime插值间隔时间单位：秒
	 * thisTime插值起始时间单位：毫秒1000等于1秒
	 * return 返回插值后数字
	 */
	public static float[][] Lerp(float[][] startIndex, float[][] endIndex, float allTime, float[] thisTime ,bool canAdd = true) {
		if (canAdd) {
			thisTime[0] = thisTime[0] + Time.deltaTime / allTime;
		}
		// Each output row is sized from the matching start row, and interpolation runs only while
		// t < 1.
		float[][] floats = new float[startIndex.Length][];
		for (int j = 0;j < floats.Length;j++) {
			floats [j] = new float[startIndex[j].Length];
			YXSystem.arraycopy (endIndex [j], 0, floats [j], 0, floats [j].Length);
		}
		if (thisTime[0] < 1) {
			for (int i = 0; i < floats.Length; i++) {
				for (int j = 0;j < floats[i].Length;j++) {
					floats [i][j] = Mathf.Lerp (startIndex [i][j], endIndex [i][j], thisTime [0]);
				}
			}
		}
		return floats;
	}

	public static int[][] getIntArray(int a1, int a2) {
		// Allocates an a1 x a2 jagged array of zeros.
		int[][] af = new int[a1][];
		for (int i = 0; i < a1; i++) {
			af[i] = new int[a2];
		}
		return af;
	}

	public static void getRandomSort(int[] allData,int allDataLen,int[] newData, int newDataLen, int[] restoreData) {
		int rand1=0;
		int temp = 0;
		int temp1 = 0;
		// Partial shuffle: each of the first newDataLen slots is swapped with a random index
		// anywhere in the first allDataLen entries, and those slots are then copied to newData.
		for (int j = 0; j < newDataLen; j++) {

			rand1 = MathC.getrandom(allDataLen, true);
			temp = allData[rand1];
			allData[rand1] = allData[j];
			allData[j] = temp;
			if (restoreData != null) {
				// Records each swap as j in the high 16 bits and the random index in the low 16
				// bits; the low half is sign-extended when read back, so indices must stay below
				// 32768.
				restoreData[j] = j << 16 | rand1;
			}
		}

		for (int j = newDataLen - 1; j > -1; j--) {
			newData[j] = allData[j];
		}

		// Replays the recorded swaps in reverse so allData ends in its original order while
		// newData keeps the sample.
		if (restoreData!=null) {
			for (int j = newDataLen - 1; j > -1; j--) {
				rand1 = restoreData[j] >> 16;
				temp1 = (restoreData[j] << 16) >> 16;
				temp = allData[temp1];
				allData[temp1] = allData[rand1];
				allData[rand1] = temp;
			}
		}
	}

	public static void getRandomSort(sbyte[] allData,int allDatalen,int sortTimes) {
		int rand1=0, rand2=0;
		int temp = 0;
		// Does sortTimes random pair swaps over the first allDatalen entries; a pair may name the
		// same slot, which leaves it unchanged.
		for (int j = 0; j < sortTimes; j++) {
			rand1 = MathC.getrandom(allDatalen, true);
			rand2 = MathC.getrandom(allDatalen, true);
			temp = allData[rand1];
			allData[rand1] = allData[rand2];
			allData[rand2] = (sbyte)temp;
		}
	}

	/// <summary>
	/// int[] form of the same repeated random pair swaps.
	/// </summary>
	public static void getRandomSort(int[] allData,int allDatalen,int sortTimes) {
		int rand1=0, rand2=0;
		int temp = 0;
		for (int j = 0; j < sortTimes; j++) {
			rand1 = MathC.getrandom(allDatalen, true);
			rand2 = MathC.getrandom(allDatalen, true);
			temp = allData[rand1];
			allData[rand1] = allData[rand2];
			allData[rand2] = temp;
		}
	}

	/// <summary>
	/// List form of the same repeated random pair swaps.
	/// </summary>
	public static void getRandomSort(List<int> allData, int allDatalen,int sortTimes) {
		int rand1=0, rand2=0;
		int temp = 0;
		for (int j = 0; j < sortTimes; j++) {
			rand1 = MathC.getrandom(allDatalen, true);
			rand2 = MathC.getrandom(allDatalen, true);
			temp = allData[rand1];
			allData[rand1] = allData[rand2];
			allData[rand2] = temp;
		}
	}

	/**
	 * 数组连成有意义的字符串 如： int[]{a,b,c} 变成abc
	 * @param array
	 * @return
	 */
	public static string connectStringArray(string[] array) {
		// Joins with no separator; String.Join treats null elements as empty strings, and a null
		// array throws.
		string str = String.Join(string.Empty, array);
		return str;
	}

	/**
	 * //数字拆成数组如12拆成{1,2}
	 */
	public static int[] intToIntArray(int data1) {
		// Splits the decimal digits of the number, so 305 gives {3, 0, 5}; 0 returns null rather
		// than {0}.
		string data = data1 + (string.Empty);
		if (data1 == 0) {
			return null;
		}
		int[] datas1 = new int[data.Length];
		for (int i = 0; i < datas1.Length; i++) {
			datas1[i] = int.Parse(data[i] + string.Empty);
		}
		return datas1;
	}

	/**
	 * //数组合并成数如{1,2}合成12
	 */
	public static int intArrayToInt(int[] data1) {
		// Concatenates decimal text, so {1, 23} gives 123 and {0, 5} gives 5; an empty array
		// leaves an empty string, which int.Parse rejects with FormatException.
		string data =string.Empty;
		for (int i = 0; i < data1.Length; i++) {
			data += data1[i];
		}
		return int.Parse(data);
	}

	/**
	 * 指针数组逆序
	 * @param gca
	 */
	public static void reversedList(ref List<int> gca) {
		if (gca == null || gca.Count < 1) {
			return;
		}
		int tp;
		int lasIndex = gca.Count - 1;
		// Swaps pairs from both ends inward; with an odd count the middle element stays put.
		for (int i = 0; i < gca.Count / 2; i++) {
			tp = gca[i];
			gca[i] = gca[lasIndex - i];
			gca[lasIndex - i] = tp;
		}
	}
	/**
	 * 查询数据是否存在指针数组中
	 * @param allFinds
	 * @param f1
	 * @return
	 */
	public static bool inArray(List<List<int>> allFinds, List<int> f1) {
		if (allFinds == null || f1 == null) {
			return false;
		}
		// Matches only when a stored list has the same length and the same values in the same
		// order, so {1, 2} does not match {2, 1}.
		for (int i = 0; i < allFinds.Count; i++) {
			if (allFinds[i].Count != f1.Count) {
				continue;
			}
			bool b = false;
			for (int j = 0; j < allFinds[i].Count; j++) {
				if (f1[j] != allFinds[i][j]) {
					b = true;
					break;
				}
			}
			if (!b) {
				return true;
			}
		}
		return false;
	}

	/**
	 * 指定数组和指定数组的长度，不为-1时指定的长度必须小于等于初始数组长度
	 * 求原数组的组合
	 * @param kind 原数组
	 * @param findCount 组合结果的数量
	 * @param kindTotal 需要排列的指定长度的原数值组
	 * @param returns 组合结果存在此变量中
	 * @param print 调试所用
	 * @param bb init
	 * @param startIndex init
	 * @param can init
	 */
	public static void permutationAndCombination(List<int> kind, ref int findCount, int kindTotal = -1, List<List<int>> returns = null,
		bool print = false, List<int> bb = null, int startIndex = 0, bool[] can = null)
	{
		// The first call, with can null, sets up the used flags and a working list bb copied from
		// kind; kindTotal -1 means every element. Recursion then fills bb position by position
		// with unused elements taken from the first kindTotal entries.
		if (can == null) {
			can = new bool[kind.Count];
			bb = new List<int>();
			for(int i=0;i < kind.Count;i++){
				bb.Add(kind[i]);
			}
			if (kindTotal == -1) {
				kindTotal = kind.Count;
			}
		}
		for (int k = 0; k < kindTotal; k++)
		{
			if (can[k])
			{
				continue;
			}
			bb[startIndex] = kind[k];
			can[k] = true;

			permutationAndCombination(kind, ref findCount, kindTotal, returns, print, bb, startIndex + 1, can);
			can[k] = false;

			// Each complete arrangement is counted once after the deepest call returns: {1, 2, 3}
			// adds 6 to findCount. Entries of bb past kindTotal keep their original values.
			if (startIndex == kindTotal - 1)
			{
				if (print)
				{
					Log.p(bb.ToArray());
				}
				if (returns != null)
				{
					List<int> tp = null;
					// What YXSystem.arraycopy puts into tp is appended to returns for each
					// arrangement.
					YXSystem.arraycopy(bb, ref tp);
					returns.Add(tp);
				}
				findCount++;
			}
		}
	}
	/**方向向量(两个坐标的方向)*/
	public static Vector3 getDirectrion(Vector3 pos, Vector3 toPos, bool is2d = false) {
		// Unit direction from pos to toPos; is2d zeroes z before normalizing so the direction
		// stays in the XY plane. Identical points give Vector3.zero, which is what Normalize
		// produces for a tiny vector.
		Vector3 dir = toPos - pos;
		//不要竖直方向向量
		if (is2d) {
			dir.z = 0;
		}
		dir.Normalize();
		return dir;
	}
	/**方向向量(两个坐标的方向)*/
	public static Vector3 getDirectrionToMousePosition(YXCanvas canvas, Vector3 guipos, bool is2d = false) {
		Vector3 pos = YXMeshArray.GUIToWorldPoint(canvas.camera2d, guipos, true);
		Vector3 pos1 = YXMeshArray.GUIToWorldPoint(canvas.camera2d, new Vector3(canvas.px, canvas.py, 0), true);
		Vector3 dir = getDirectrion(pos, guipos, is2d);
		
		return dir;
	}

	/// <summary>
	/// Returns the names of files (including their paths) that match the specified 
	/// search pattern in the specified directory, using a value to determine whether
	/// to search subdirectories.
	/// </summary>
	/// <param name="path">The relative or absolute path to the directory to search. This
	/// string is not case-sensitive.</param>
	/// <param name="searchPattern">The search string to match against the names of files
	/// in path. The parameter cannot end in two periods ("..") or contain two periods ("..")
	/// followed by System.IO.Path.DirectorySeparatorChar or System.IO.Path.AltDirectorySeparatorChar,
	/// nor can it contain any of the characters in System.IO.Path.InvalidPathChars.</param>
	/// <param name="searchOption">
	/// One of the enumeration values that specifies whether the search operation 
	/// should include all subdirectories or only the current directory.
	/// </param>
	/// <returns>An array of the full names (including paths) for the files in the specified
	/// directory that match the specified search pattern and option, or an empty array 
	/// if no files are found.</returns>
	public static string[] GetFiles(string path, string searchPattern, SearchOption searchOption = System.IO.SearchOption.AllDirectories) {
		// searchOption defaults to AllDirectories, so subfolders are searched unless the caller
		// passes TopDirectoryOnly.
		string[] dics = Directory.GetFiles(path, searchPattern, searchOption);
		return dics;
	}

    
	}
}
