/*
 * Provides a 2D drawing layer over Unity that draws whole images, image regions, solid rectangles,
 * lines, text and sprite-sheet digits. Each draw goes one of two ways: mesh-backed images go to
 * YXMeshArrayImage.drawFrame, and plain images go through immediate-mode GUI calls, which draw
 * only during the Repaint event. The static instance g holds the scroll offset and the software
 * clip rectangle, and the mesh drawRegion path reads these from g rather than from the instance it
 * is called on. setClip or clipRect sets the clip, drawRegion and getClipEffectRect trim source
 * and destination rectangles to it, and endClip restores a full-screen clip. setColor also tints a
 * 1x1 image that fillRect and drawLine stretch into shapes, and static helpers keep one camera per
 * clip id whose viewport follows a screen rectangle.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
namespace quavoza
{
    /// <summary>
    /// Instances share static state (g, clipCameras, moveCamera), so a second instance still uses
    /// g's scroll and clip wherever the code names g explicitly.
    /// </summary>
    public class YXGraphics
    {
		//clip
		public static bool moveCamera = false;
		/// <summary>
		/// Maps a clip id to its camera; an entry can hold a camera whose GameObject was destroyed,
		/// which compares equal to null in Unity and is replaced by setClipCamera.
		/// </summary>
		private static Dictionary<int,Camera> clipCameras = new Dictionary<int,Camera>();
		/// <summary>
		/// Leaves no clip active, with the clip fields spanning the screen size reported by
		/// yxpublic.pwidth(false) and pheight(false).
		/// </summary>
		public YXGraphics()
		{
            scrollPos = Vector2.zero;
			tempchar = new char[1];
            guistyle = new GUIStyle();
            // Must follow the GUIStyle creation above, because setFontSize writes into guistyle.
            setFontSize(20);
			fontColor = new Color (0, 0, 0);
			publicColor = new Color (0, 0, 0);
            guistyle.normal.background = null;
            ClipX = 0;
            ClipY = 0;
            ClipWidth = yxpublic.pwidth(false);
            ClipHeight = yxpublic.pheight(false);
		    isGuiClipIng = false;

			colorImagecolor = new Color();
			// This single pixel is the colour source for solid shapes: setColor writes into it,
			// the GUI path scales it directly, and meshColorImage wraps it for the mesh path.
			colorImage = Image.createImage ((int)1, (int)1,false,0,false, null);
			meshColorImage = new YXMeshArrayImage(colorImage, 0, 0, 0, 0, 0, false,null,true);
        }
        //---------------------------------------------------------------------
        public enum Anchor_L
        {
            LEFT = 4,
            RIGHT = 8,
            HCENTER = 1
        }
        public enum Anchor_R
        {
            TOP = 16,
            BOTTOM = 32,
            VCENTER = 2
        }
        /// <summary>
        /// These getters return the stored clip fields whether or not a clip is active; outside a
        /// clip they normally span the full screen.
        /// </summary>
        public int getClipHeight()
        {
            return ClipHeight;
        }

        public int getClipWidth()
        {
            return ClipWidth;
        }

        public int getClipX()
        {
            return ClipX;
        }

        public int getClipY()
        {
            return ClipY;
        }
        //新的显示参数
        public const int HCENTER = 1;
        public const int VCENTER = 2;
        public const int LEFT = 4;
        public const int RIGHT = 8;
        public const int TOP = 16;
        public const int BOTTOM = 32;
        public const int BASELINE = 64;
        public const int LEFT_VCENTER = LEFT | VCENTER, HCENTER_VCENTER = HCENTER | VCENTER;

        public const int SOLID = 0;
        public const int DOTTED = 1;
		
		/// <summary>
		/// Transform codes for drawRegion; the GUI path turns the rotation part into an angle (180,
		/// 270 or 90 degrees), and TRANS_NONE means no rotation.
		/// </summary>
		public const int TRANS_MIRROR=2;
		public const int TRANS_MIRROR_ROT180=1;
		public const int TRANS_MIRROR_ROT270=4;
		public const int TRANS_MIRROR_ROT90=7;
		public const int TRANS_NONE=0;
		public const int TRANS_ROT180=3;
		public const int TRANS_ROT270=6;
		public const int TRANS_ROT90=5;
		public const int TRANS_MIRROR_NEW=8;

        /// <summary>
        /// When set, the GUI drawRegion path redirects Graphics output to this image's render
        /// texture for the duration of each draw.
        /// </summary>
        public Image rendimg;
		public Camera camera2d;
		public Camera camera3d;
		public Camera camera2dBuffer;
        public GUIStyle guistyle;
		private Color fontColor;
		public Color publicColor;
		private char[] tempchar;
        /// <summary>
        /// Subtracted from destination coordinates when a draw is called with trans true, and from
        /// the clip origin in setClip.
        /// </summary>
        public Vector2 scrollPos;
        private Vector2 tempVector2;
        /// <summary>
        /// The shared instance used by static methods and by most drawing paths; it is built during
        /// type initialization, so the constructor's calls into yxpublic run the first time this
        /// class is touched.
        /// </summary>
        public static YXGraphics g = new YXGraphics();

		/// <summary>
		/// Reusable scratch rectangles so each draw does not allocate; setClip, fillRect, drawRect
		/// and drawRectBox overwrite tempRect, so its contents are only meaningful right after it
		/// is filled.
		/// </summary>
		private Rect tempRect = new Rect();
		private Rect tempRect2 = new Rect();
		/// <summary>
		/// True between setClip and endClip; while true, draws are rejected or trimmed against
		/// ClipX, ClipY, ClipWidth and ClipHeight.
		/// </summary>
		public bool isGuiClipIng;
		public int ClipX;
		public int ClipY;
		public int ClipWidth;
		public int ClipHeight;
		private YXMeshArrayImage meshColorImage;
		private Image colorImage;
		private Color colorImagecolor;
        //------------------------------------------------------------------
        public void setImgToRendTexture(bool isrendimg)
        {
            // Falls back to the default target when rendimg is null even if a render target was
            // requested, so callers can always pass true.
            if (isrendimg && rendimg != null)
            {
                Graphics.SetRenderTarget(rendimg.getRenderImg());
            }
            else
            {
                Graphics.SetRenderTarget(null);
            }
        }
		/// <summary>
		/// Sets one shader clip window per entry of clips and then draws the image stretched to
		/// cover the whole screen. Each entry is {x, y, width, height} in image pixels, or in
		/// screen pixels when isScreenRate is true. Nothing happens for a null clips array or an
		/// image without a mesh, and shader values are only set when the first material exists.
		/// </summary>
		public void drawClipImage(Image img, float[][] clips, bool isScreenRate, float[] clipAlpha = null, float otherAlpha = 0.5f,float testAlpha = 0.1f,float z = -9, bool drawNow = false)
		{
			if (clips == null) {
				return;
			}
			// Without explicit alphas, each clip window gets alpha 0.
			if(clipAlpha == null){
				clipAlpha = new float[clips.Length];
			}
			if (img != null && img.meshImg != null) {
				// Scale from image size to screen size; for example, a 640 px wide image on a 1280
				// px screen gives widthRate 2, which drawRegion uses as the horizontal zoom.
				float widthRate = (float)yxpublic.pwidth (false) / img.getWidth (false);
				float heightRate = (float)yxpublic.pheight (false) / img.getHeight (false);

				if(img.meshImg.material [0] != null){

					// Converts screen-space clips into image pixels; the division is written back
					// into the caller's arrays.
					if(isScreenRate){
						for (int i = 0; i < clips.Length; i++) {
							clips [i] [0] /= widthRate;
							clips [i] [1] /= heightRate;
							clips [i] [2] /= widthRate;
							clips [i] [3] /= heightRate;		
						}

					}

					for (int i = 0; i < clips.Length; i++) {
						// Normalizes to 0..1 and flips y, because the shader property takes the
						// lower-left and upper-right corners in texture space: for a 200x100 image
						// and clip {50, 20, 100, 40}, x = 0.25, y = 0.2, w = 0.5, h = 0.4, which
						// gives (0.25, 0.4, 0.75, 0.8). Entry i goes to _Clip0, _Clip1 and so on.
						float screenClipWidth = clips [i] [2] / img.getWidth (false);
						float screenClipHeight = clips [i] [3] / img.getHeight (false);
						float screenClipX = clips [i] [0] / img.getWidth (false);
						float screenClipY = clips [i] [1] / img.getHeight (false);

						//topleft-(x,1 - height - y), bottomright-(width + x,1-y);
						img.meshImg.material [0].SetVector ("_Clip" + i, new Vector4 (screenClipX, 1 - (screenClipY + screenClipHeight), screenClipX + screenClipWidth, 1 - screenClipY));
						img.meshImg.material [0].SetFloat ("_ClipAlpha" + i, clipAlpha [i]);
					}

					// _Progress receives otherAlpha and _testAlpha receives testAlpha; both are
					// shared by all clip windows.
					img.meshImg.material [0].SetFloat ("_Progress", otherAlpha);
					img.meshImg.material [0].SetFloat ("_testAlpha", testAlpha);
				}
				drawRegion (img, 0, 0, img.getWidth (false), img.getHeight (false), TRANS_NONE, 0, 0, 0, Vector3.zero, widthRate, heightRate, true, 0, drawNow, z, true);
			}

		}
		/// <summary>
		/// Single-window form of drawClipImage that writes unindexed _Clip and _ClipAlpha
		/// properties. clips must hold four values and is divided in place when isScreenRate is
		/// true; the normalization matches the multi-window overload.
		/// </summary>
		public void drawClipImage(Image img, float[] clips, bool isScreenRate,float clipAlpha = 0, float otherAlpha = 0.5f,float testAlpha = 0.1f, float z = -9, bool drawNow = false)
		{
			if (img != null && img.meshImg != null) {
				float widthRate = (float)yxpublic.pwidth (false) / img.getWidth (false);
				float heightRate = (float)yxpublic.pheight (false) / img.getHeight (false);

				if(img.meshImg.material [0] != null){
					if(isScreenRate){
						clips [0] /= widthRate;
						clips [1] /= heightRate;
						clips [2] /= widthRate;
						clips [3] /= heightRate;		
					}
					float screenClipWidth = clips [2] / img.getWidth (false);
					float screenClipHeight = clips [3] / img.getHeight (false);
					float screenClipX = clips [0] / img.getWidth (false);
					float screenClipY = clips [1] / img.getHeight (false);
					
					//topleft-(x,1 - height - y), bottomright-(width + x,1-y);
					img.meshImg.material [0].SetVector ("_Clip", new Vector4 (screenClipX, 1 - (screenClipY + screenClipHeight), screenClipX + screenClipWidth, 1 - screenClipY));
					img.meshImg.material [0].SetFloat ("_ClipAlpha", clipAlpha);
					img.meshImg.material [0].SetFloat ("_Progress", otherAlpha);
					img.meshImg.material [0].SetFloat ("_testAlpha", testAlpha);
				}
				drawRegion (img, 0, 0, img.getWidth (false), img.getHeight (false), TRANS_NONE, 0, 0, 0, Vector3.zero, widthRate, heightRate, true, 0, drawNow, z, true);
			}
		}

	    /// <summary>
	    /// Draws the full image at (x, y); passing -1 for the size arguments lets drawRegion pick
	    /// zoom 1 for mesh images or the texture size for GUI images.
	    /// </summary>
	    public void drawImage(Image img, float x, float y, int anchor, bool trans = true, bool drawNow = true,float z = 0, bool onlyChange = false)
		{
			drawRegion(img, 0, 0, img.getWidth(false), img.getHeight(false), TRANS_NONE, x, y, anchor, Vector3.zero, -1, -1, trans, 0, drawNow,z,onlyChange);
		}
        /// <summary>
        /// Intersects the rectangle with the active clip via getClipEffectRect and stores the
        /// result in the clip fields, truncated to int, or an empty clip if they do not overlap.
        /// isGuiClipIng is left as it is, so without a prior setClip the values are stored but
        /// drawRegion does not trim against them. Callers undo it with endClip or by writing the
        /// saved fields back.
        /// </summary>
        public void clipRect(float x, float y, float width, float height, int clipType = 0, int anchor = 0)
        {
            float[] items = {x,y,width,height}; 
			if (getClipEffectRect(items))
            {
                ClipX = (int)items[0];
                ClipY = (int)items[1];
                ClipWidth = (int)items[2];
                ClipHeight = (int)items[3];
            }
            else
            {
                ClipX = 0;
                ClipY = 0;
                ClipWidth = 0;
                ClipHeight = 0;
            }
        }
		/// <summary>
		/// Draws the whole mesh image, using getWidth(true) and getHeight(true) as the source size,
		/// with zoom 1.
		/// </summary>
		public virtual void drawImage(YXMeshArrayImage img, float x, float y, int anchor,Vector3 addAngles, bool addZ = true, bool drawNow = true, float z = 0, float addAngle = 0, bool onlyChange = false)
        {
			drawRegion(img, 0, 0, img.getWidth(true), img.getHeight(true), TRANS_NONE, x, y, anchor, addAngles,true,1f,1f,addZ, drawNow,z,addAngle,onlyChange);
        }

		/// <summary>
		/// Draws the region.从图形资源的指定位置开始绘制指定矩形区域的内容，并进行必要的变换，绘制到目标的指定位置。
		/// 该方法能根据参数将图像指定区域的内容经过镜像或旋转等变
		/// 换之后绘制到画布的指定位置，但不能缩放图像
		/// </summary>
		/// <param name="img">Img.</param>
		/// <param name="x_src">Source坐标X.</param>
		/// <param name="y_src">Source坐标Y - x_src</param>
		/// <param name="width">Width.宽度 - y_src</param>
		/// <param name="height">Height.高度- width</param>
		/// <param name="transform">Transform.TRANS_NONE - height</param>
		/// <param name="x_dest">dest坐标 -x_dest</param>
		/// <param name="y_dest">Y_dest坐标 -y_dest</param>
		/// <param name="anchor">输出对齐方式 anchor</param>
		public virtual void drawRegion(YXMeshArrayImage img,float x_src, float y_src, float width,float height, int transform,float x_dest, float y_dest, int anchor,Vector3 addAngles, bool trans = true,float zoomwidth1 = 1,float zoomheight1 = 1, bool addZ = true, bool drawNow = true, float z = 0,float addAngle = 0, bool onlyChange = false)
        {
			// Drawing proceeds only when YXCanvas.isRun accepts 1 for immediate draws or 0
			// otherwise; when it does not, the call returns without drawing.
			if(!YXCanvas.isRun(drawNow ? 1 : 0))
				return;
			float scrollPosX;
			float scrollPosY;
			// Scroll is read from the shared g, not from this instance.
			scrollPosX = g.scrollPos.x;
			scrollPosY = g.scrollPos.y;
			// The two fit modes are exclusive, with autoGUIfitScreen checked first; zoom,
			// destination and scroll are scaled by the same factors so the scroll stays in
			// destination units. For example, with ScreenScale.x 1.5, x_dest 100 and scroll 20,
			// the sprite lands at 150 - 30 = 120.
			if(yxpublic.autoGUIfitScreen){
				zoomwidth1 *= YXCanvas.ScreenScale.x;
				zoomheight1 *= YXCanvas.ScreenScale.y;

				x_dest *= YXCanvas.ScreenScale.x;
				y_dest *= YXCanvas.ScreenScale.y;
				scrollPosX *= YXCanvas.ScreenScale.x;
				scrollPosY *= YXCanvas.ScreenScale.y;
			}
			else if(YXCanvas.autoFitGUI){
				zoomwidth1 *= YXCanvas.autoFitGUIVector.x;
				zoomheight1 *= YXCanvas.autoFitGUIVector.y;
				
				x_dest *= YXCanvas.autoFitGUIVector.x;
				y_dest *= YXCanvas.autoFitGUIVector.y;
			  scrollPosX *= YXCanvas.autoFitGUIVector.x;
			  scrollPosY *= YXCanvas.autoFitGUIVector.y;
			}

            if (trans)
            {
				x_dest -= scrollPosX;
				y_dest -= scrollPosY;
            }
			// Both arrays copy g's clip, so trimming below is against the shared clip even when
			// called on another instance.
			float[] realClip = new float[]{g.ClipX,g.ClipY,g.ClipWidth,g.ClipHeight};
			float[] destRect = new float[]{g.ClipX,g.ClipY,g.ClipWidth,g.ClipHeight};
			
			// The anchor is resolved against the zoomed size, so a centered 50 px sprite at zoom 2
			// shifts by 50, not 25.
			float x_dest1 = MathC.getAnchorX (x_dest, width * zoomwidth1, anchor);
			float y_dest1 = MathC.getAnchorY(y_dest, height * zoomheight1, anchor);
			// Trimming happens in screen space and is converted back to source pixels by dividing
			// by zoom. For example, with zoom 2, clip x 100 and sprite x 60, xoff = 20 source
			// pixels are skipped and the sprite is drawn from x 100. If the sprite starts inside
			// the clip, the gap shrinks the visible width instead: clip 100..300, zoom 1, sprite
			// at 150 gives a 150 px limit.
			if(g.isGuiClipIng){
				if(!MathC.rectisCollide (x_dest1, y_dest1, width*zoomwidth1, height*zoomheight1, realClip[0], realClip[1], realClip[2], realClip[3])){
					return;
				}
				float endWidth = destRect [2] / zoomwidth1;
				float endHeight = destRect [3] / zoomheight1;
					
				float xoff = (destRect [0] - x_dest1) / zoomwidth1;
				if(xoff > 0){
					x_src += xoff;
				}
				else{
					endWidth += (int)xoff;
					xoff = 0;
				}
				width -= xoff;
				if (width > endWidth) {
					width = endWidth;
				}
				x_dest1 = Mathf.Max (destRect [0], x_dest1);

				float yoff = (destRect [1] - y_dest1) / zoomheight1;
				if(yoff > 0){
					y_src += yoff;
				}
				else{
					endHeight += yoff;
					yoff = 0;
				}
				height -= yoff;
				if (height > endHeight) {
					height = endHeight;
				}
				y_dest1 = Mathf.Max (y_dest1, destRect [1]);

			}
			// The trimmed source rectangle, final position and zoom go to drawFrame, which
			// receives g as the target graphics.
			img.drawFrame (g, x_dest1, y_dest1, z, x_src, y_src, width, height, transform, 0, addAngles, zoomwidth1, zoomheight1, addZ, drawNow, addAngle, onlyChange);
        }

		/// <summary>
		/// Image overload: mesh-backed images are forwarded to the mesh drawRegion, where imgWidth
		/// and imgHeight act as zoom factors and -1 means 1. For other images they are the texture
		/// size used to normalize UVs, with -1 meaning the image's own size, and the region is
		/// drawn at 1:1 with GUI calls.
		/// </summary>
		public void drawRegion(Image img,float x_src,  float y_src, float width,float height,  int transform,float x_dest,  float y_dest,  int anchor, Vector3 addAngles, float imgWidth = -1,float imgHeight = -1, bool trans = true, float addDegRot = 0, bool drawNow = true,float z = 0, bool onlyChange = false)
		{
			// Images that are not yet created are skipped silently.
			if (!img.isCreateed)
				return;
			if (img.isMesh () && img.meshImg != null) {
				drawRegion (img.meshImg, x_src, y_src, width, height, transform, x_dest, y_dest, anchor, addAngles, trans, (imgWidth == -1)?1:imgWidth, (imgHeight == -1)?1:imgHeight, true, drawNow,z,addDegRot,onlyChange);
			}
			else{
	        // Immediate-mode GUI runs OnGUI several times per frame; drawing only on Repaint keeps
	        // layout and input passes from drawing.
	        if (Event.current.type.Equals(EventType.Repaint))
	        {
					if(imgWidth == -1){
						imgWidth = img.getWidth(false);
					}
					if(imgHeight == -1){
						imgHeight = img.getHeight(false);
					}
	            //----------------------------------
					if (trans)
	            {
	                x_dest -= scrollPos.x;
	                y_dest -= scrollPos.y;
	            }
	            //---------------------------------------
				setImgToRendTexture(true);

	            

	            // The rotation comes from the transform code plus addDegRot and is applied around
	            // the top-left of the anchored rectangle.
	            float angle = 0;
	            float tempX = MathC.getAnchorX(x_dest, width, anchor);
	            float tempY = MathC.getAnchorY(y_dest, height, anchor);
	            switch (transform)
	            {
	                case TRANS_MIRROR_ROT180:
	                case TRANS_ROT180:
	                    angle = 180;
	                    break;
	                case TRANS_MIRROR_ROT270:
	                case TRANS_ROT270:
	                    angle = 270;
	                    break;
	                case TRANS_ROT90:
	                case TRANS_MIRROR_ROT90:
	                    angle = 90;
	                    break;
	            }
	            if (addDegRot != 0) {
	                angle += addDegRot;
	            }
	            // The same trimming as the mesh path but without zoom, so offsets are in source
	            // pixels directly; the collision test truncates coordinates to int.
	            if (isGuiClipIng) {
						if(!MathC.rectisCollide((int)tempX,(int)tempY,(int)width,(int)height,ClipX,ClipY,ClipWidth,ClipHeight)){
	                    // The render target is reset before the early return so later drawing is
	                    // not left redirected into rendimg.
	                    setImgToRendTexture(false);
	                    return;
	                }

	                int endWidth = ClipWidth;
	                int endHeight = ClipHeight;

					float xoff = ClipX - tempX;
	                if (xoff > 0) {
	                    x_src += xoff;
	                }
	                else {
	                    endWidth += (int)xoff;
	                    xoff = 0;
	                }
					width -= xoff;
	                if (width > endWidth) {
	                    width = endWidth;
	                }
	                tempX = Mathf.Max(ClipX, tempX);

					float yoff = ClipY - tempY;
	                if (yoff > 0) {
	                    y_src += yoff;
	                }
	                else
	                {
	                    endHeight += (int)yoff;
	                    yoff = 0;
	                }
					height -= yoff;
	                if (height > endHeight) {
	                    height = endHeight;
	                }
	                tempY = Mathf.Max(tempY, ClipY);
	            }

				// Unity texture coordinates start at the bottom, so v is flipped: with imgHeight
				// 100, y_src 20 and height 30, v = 1 - 50 / 100 = 0.5 and the height fraction is
				// 0.3.
				tempRect2.x = x_src / imgWidth;
				tempRect2.y = 1 - ((y_src + height) / imgHeight);
				tempRect2.width = (width) / imgWidth;
				tempRect2.height = (height) / imgHeight;

                // The GUI matrix is saved here and restored after the draw, so the rotation does
                // not affect later GUI calls.
                Matrix4x4 m = GUI.matrix;
                GUIUtility.RotateAroundPivot(angle, new Vector2(tempX, tempY));

				tempRect.x = tempX;
				tempRect.y = tempY;
				tempRect.width = width;
				tempRect.height = height;
				Graphics.DrawTexture (tempRect, img.getImage (), tempRect2, 0, 0, 0, 0);

                GUI.matrix = m;

				setImgToRendTexture(false);
	        }
			}
		}
        //----------------------------------------------------------------------
		public void setFontSize(int size)
        {
            guistyle.fontSize = size;
        }

        /// <summary>
        /// Codes 0 to 3 select normal, bold, italic or bold-italic; any other value leaves the
        /// current style.
        /// </summary>
        public void setFontType(int type)
        {
			if (type == 0) {
				guistyle.fontStyle = FontStyle.Normal;
			} else if (type == 1) {
				guistyle.fontStyle = FontStyle.Bold;
			} else if (type == 2) {
				guistyle.fontStyle = FontStyle.Italic;
			} else if (type == 3) {
				guistyle.fontStyle = FontStyle.BoldAndItalic;
			}
        }

        public int getFontSize()
        {
            return guistyle.fontSize;
        }
		
        /// <summary>
        /// Line height of the current GUI style; the label-based drawString uses it as the default
        /// label height.
        /// </summary>
        public float FontHeight()
        {
            return guistyle.lineHeight;
        }

		/// <summary>
		/// Unpacks 0xRRGGBB; the red shift uses TOP, whose value is 16. For example, 0x336699 gives
		/// 51, 102, 153. Bits above 23 are masked off, so alpha cannot be passed this way.
		/// </summary>
		public void setFontColor(int color)
        {
			int red = (color & 0x00ff0000) >> TOP;
			int green = (color & 0x0000ff00) >> 8;
			int blue = (color & 0x000000ff);

			setFontColor (red, green, blue);
			
        }

        /// <summary>
        /// Only RGB changes; alpha keeps its value, which is 1 from the constructor's
        /// three-argument Color.
        /// </summary>
        public void setFontColor(int red, int green, int blue)
        {
			fontColor.r = red / 255f;
			fontColor.g = green / 255f;
			fontColor.b = blue / 255f;
			guistyle.normal.textColor = fontColor;

        }

		public Color getFontColor()
        {
			return guistyle.normal.textColor;
        }
        //----------------------------------------------------------------------
        public void setClip(float x, float y, float width, float height, int clipType = 0, int anchor = 0, int angle = 0)
        {
            if (isGuiClipIng)
            {

                endClip();
            }

			if(anchor != 0){
				x = MathC.getAnchorX( x, width,anchor);
				y = MathC.getAnchorY(y, height,anchor);
			}
			x -= (int)scrollPos.x;
			y -= (int)scrollPos.y;

			this.ClipX = (int)(tempRect.x = x);
			this.ClipY = (int)(tempRect.y = y);
			this.ClipWidth = (int)(tempRect.width = width);
			this.ClipHeight = (int)(tempRect.height = height);

            isGuiClipIng = true;
        }
		
		
        public void translate(float x, float y)
        {
        }
		
		/// <summary>
		/// Does nothing when no clip is active, so values stored by clipRect alone survive;
		/// otherwise it resets to the full screen as reported by pwidth(true) and pheight(true).
		/// </summary>
		public void endClip()
		{
            if (isGuiClipIng) {
                ClipX = 0;
                ClipY = 0;
                ClipWidth = yxpublic.pwidth(true);
                ClipHeight = yxpublic.pheight(true);
                isGuiClipIng = false;
            }
		}
		
        /// <summary>
        /// Measures with guistyle, so the result depends on the font size and style set at that
        /// moment.
        /// </summary>
        public float StringWidth(GUIContent guit)
        {
			return guistyle.CalcSize(guit).x;
        }
		
        public float StringWidth(string str)
        {
			GUIContent tempGuit = new GUIContent(str);
			return StringWidth(tempGuit);
        }
		
        /// <summary>
        /// Concatenation turns the char into a one-character string for measurement.
        /// </summary>
        public float charWidth(char str)
        {
			return StringWidth(str + "");
        }
        /// <summary>
        /// 0,1,2,3确实的时候 4个值
        /// </summary>
        /// <param name="rect"></param>
        public void fillRect(float[] rect, int anchor = 0, bool mesh = false, bool drawNow = true, float z = 0, bool trans = true, bool onlyChange = false)
        {
            // rect must hold at least four values: x, y, width, height.
            if (rect == null)
            {
                return;
            }
                fillRect(rect[0], rect[1], rect[2], rect[3], Vector3.zero, anchor, mesh, drawNow, z, trans,onlyChange);
        }

		public void fillRect(Rect rect, int anchor = 0, bool mesh = false, bool drawNow = true, float z = 0, bool trans = true, bool onlyChange = false)
		{
			fillRect(rect.x, rect.y, rect.width, rect.height, Vector3.zero, anchor, mesh, drawNow, z, trans,onlyChange);
		}

		/// <summary>
		/// Sizes of zero or less draw nothing. The mesh path draws a 1x1 source region zoomed to
		/// width by height. The GUI path resolves the anchor, removes scroll via transPos, scales
		/// the GUI matrix by (width, height) around the corner and draws the 1x1 colour pixel, so
		/// it fills the rectangle in the current setColor colour. trans is false there because
		/// transPos already removed the scroll.
		/// </summary>
		public void fillRect(float x, float y, float width, float height, Vector3 addAngles, int anchor = 0, bool mesh = false, bool drawNow = true, float z = 0, bool trans = true, bool onlyChange = false, Image backImage = null)
		{
			if (width <= 0 || height <= 0) {
				return;
			}
			if(mesh){
					drawRegion (backImage != null ? backImage.meshImg : meshColorImage, 0, 0,1,1, 0, x, y, anchor, addAngles, trans, width, height, true, drawNow,z, 0,onlyChange);
			}
			else{
				if(anchor != 0){
					x = MathC.getAnchorX( x, width,anchor);
					y = MathC.getAnchorY(y, height,anchor);
				}
				transPos(x, y);
				x = tempVector2.x;
				y = tempVector2.y;

				tempRect.x = x;
				tempRect.y = y;
				tempRect.width = width;
				tempRect.height = height;
				Matrix4x4 m = GUI.matrix; 
				GUIUtility.ScaleAroundPivot(new Vector2 (width, height), new Vector2 (x + yxpublic.AlignOff, y + yxpublic.AlignOff));

				YXGraphics.g.drawImage(backImage != null ? backImage : colorImage, x, y, 0, false, true, 0, false);
				GUI.matrix = m;
			}
		}

		/// <summary>
		/// Draws a rectangle 1 px tall from the smaller x across the distance between x1 and x2; y2
		/// is not read, and equal x values give width 0 and so draw nothing.
		/// </summary>
		public void drawHorizontalLine(float x1, float y1,float x2, float y2, bool mesh = false, bool drawNow = true, bool onlyChange = false,float z = 0)
		{
			fillRect(Mathf.Min(x1, x2), y1, Mathf.Abs(x1-x2), 1,Vector3.zero, 0, mesh, drawNow,z,true,onlyChange);
		}

		/// <summary>
		/// Vertical counterpart: 1 px wide at x1 from the smaller y; x2 is not read, and equal y
		/// values draw nothing.
		/// </summary>
		public void drawVerticalLine(float x1, float y1,float x2, float y2, bool mesh = false, bool drawNow = true, bool onlyChange = false,float z = 0)
		{
			fillRect(x1, Mathf.Min(y1, y2), 1, Mathf.Abs(y1-y2),Vector3.zero, 0, mesh, drawNow,z,true,onlyChange);
		}

		/// <summary>
		/// Both ends are first scrolled (and converted to GUI space while clipping) by transPos, so
		/// the draws below pass trans false. Equal endpoints draw one pixel. Otherwise a single
		/// pixel is stretched to the line length and rotated about the start point.
		/// </summary>
		public void drawLine(float x1,  float y1, float x2,  float y2, bool mesh = false, bool drawNow = true, bool onlyChange = false)
		{
			transPos(x1, y1);
			x1 = tempVector2.x;
			y1 = tempVector2.y;

			transPos(x2, y2);
			x2 = tempVector2.x;
			y2 = tempVector2.y;
			if(x1 == x2 && y1 == y2){
				if(!mesh){
					g.drawImage(colorImage,x1,y1,0,false);
				}
				else{
					drawRegion(meshColorImage, 0, 0, meshColorImage.getWidth(true), meshColorImage.getHeight(true), TRANS_NONE, x1, y1, 0, Vector3.zero, false, 1f, 1f, true, drawNow, 0, 0, onlyChange);
				}
				return;
			}
			Vector2 startPoint = new Vector2 (x1, y1), endPoint = new Vector2 (x2, y2);
			// Vector3.Angle is unsigned (0 to 180), so the sign is taken from the y order: from
			// (0,0) to (10,10) the angle is 45, and from (0,10) to (10,0) it is -45, because GUI y
			// grows downward.
			float angle = Vector3.Angle (endPoint - startPoint, Vector2.right);
			if (startPoint.y > endPoint.y) {
				angle = -angle;
			}
			// The mesh path takes the opposite sign and passes the length as horizontal zoom with
			// addAngle as the rotation.
			if (mesh) {
				angle = -angle;
				drawRegion(meshColorImage, 0, 0,1,1, 0, startPoint.x, startPoint.y, 0, Vector3.zero, false, (endPoint-startPoint).magnitude, 1, true, drawNow,0,angle,onlyChange);
			} else {
				Matrix4x4 m = GUI.matrix; 
				GUIUtility.ScaleAroundPivot(new Vector2 ((endPoint - startPoint).magnitude, 1), new Vector2 (startPoint.x + yxpublic.AlignOff, startPoint.y + yxpublic.AlignOff));
				
				
				GUIUtility.RotateAroundPivot(angle, startPoint);
				g.drawImage(colorImage,startPoint.x,startPoint.y,0,false);
				GUI.matrix = m;
			}
		}

		/// <summary>
		/// Outlines the rectangle with four 1 px edges after resolving the anchor once.
		/// </summary>
		public void drawRect(float x, float y, float width, float height,int anchor = 0, bool mesh = false, bool drawNow = true, bool onlyChange = false,float z = 0)
		{
			if(anchor != 0){
				x = MathC.getAnchorX( x, width,anchor);
				y = MathC.getAnchorY(y, height,anchor);
			}
			
			tempRect.x = x;
			tempRect.y = y;
			tempRect.width = width;
			tempRect.height = height;

			// Corners are listed clockwise from the top-left. Each edge is 1 px thick and applies
			// the scroll itself, so the corners are not scrolled here.
			float[] pos = new float[] { x, y, x + width, y, x + width, y + height, x, y + height };
			drawHorizontalLine(pos[0], pos[1],pos[2], pos[3], mesh, drawNow,onlyChange,z);
			drawVerticalLine (pos[2], pos[3],pos[4], pos[5], mesh, drawNow,onlyChange,z);
			drawHorizontalLine (pos[6], pos[7],pos[4],  pos[5], mesh, drawNow,onlyChange,z);
			drawVerticalLine (pos[0], pos[1],pos[6], pos[7], mesh, drawNow,onlyChange,z);
		}

        public void fillCircle(int x, int y, int r)
        {
        }
        public void fillRoundRect(int x, int y, int width, int height, int arcWidth, int arcHeight,int anchor = 0, bool mesh = false, bool drawNow = true)
        {
			fillRect (x, y, width, height,Vector3.zero, anchor, mesh, drawNow);
        }

        /// <summary>
        /// Draws an empty GUI.Box at the scrolled position; coordinates end up as whole pixels.
        /// </summary>
        public void drawRectBox(int x, int y, int width, int height,int anchor = 0)
        {
			if(anchor != 0){
				x = MathC.getAnchorX( x, width,anchor);
				y = MathC.getAnchorY(y, height,anchor);
			}
			transPos(x, y);
			x = (int)tempVector2.x;
			y = (int)tempVector2.y;
			tempRect.x = x;
			tempRect.y = y;
			tempRect.width = width;
			tempRect.height = height;
			GUI.Box(tempRect,string.Empty);
		}
		
        /// <summary>
        /// Sets one colour for the GUI tint, content colour, text colour and the 1x1 fill pixel, so
        /// it overrides setFontColor and colours all later fills and lines. alpha runs from 0 to
        /// 255.
        /// </summary>
        public void setColor(int color,int alpha = 255)
        {
			publicColor.r = ((color&0x00ff0000)>>TOP) / 255f;
			publicColor.g = ((color&0x0000ff00)>>8) / 255f;
			publicColor.b = (color&0x000000ff) / 255f;
			publicColor.a = alpha / 255f;
			GUI.color = publicColor;
			GUI.contentColor = publicColor;
			guistyle.normal.textColor = publicColor;
			colorImage.setARGB (publicColor, 0, 0);
        }
		
		/// <summary>
		/// Writes its result into tempVector2 instead of returning it, so callers must read
		/// tempVector2 before the next transPos call. While a clip is active the point is converted
		/// with YXCanvas.ScreenToGUIPoint.
		/// </summary>
		private void transPos(float x, float y){
			x -= scrollPos.x;
			y -= scrollPos.y;
			tempVector2.x = x;
			tempVector2.y = y;
			if(isGuiClipIng){
				tempVector2 = YXCanvas.ScreenToGUIPoint(tempVector2);
			}
		}


		 public GUIContent getGUIContent(string str)
        {
            GUIContent guit = new GUIContent(str);
            return guit;
        }
		/// <summary>
		/// autofit scales only the position by ScreenScale, not the measured size. Bold adds
		/// fontSize / 10 in integer division and bold-italic adds fontSize / 5, so a bold 24 px
		/// font gains 2 px and bold-italic gains 4 px.
		/// </summary>
		public Rect getStringRect(GUIContent guit, float x, float y, int anchor = 0, bool autofit = false){
			if(autofit){
				x *= YXCanvas.ScreenScale.x;
				y *= YXCanvas.ScreenScale.y;
			}
			Vector2 size = guistyle.CalcSize(guit);
			float width = size.x;
			if(guistyle.fontStyle == FontStyle.Bold){
				width += guistyle.fontSize/10;
			}else if(guistyle.fontStyle == FontStyle.BoldAndItalic){
				width += guistyle.fontSize/5;
			}
			float height = size.y;
			float stringX = MathC.getAnchorX(x, width, anchor);
			float stringY = MathC.getAnchorY(y, height, anchor);
			Rect strRect = new Rect(stringX, stringY, width, height);
			return strRect;
		}

		public void drawString(GUIContent guit, float x, float y, int anchor, bool autofit = false, bool showBackbox = false)
        {
			Rect strRect = getStringRect(guit,x,y,anchor,autofit);
			
			drawString(guit,strRect,showBackbox);
        }
		//锚点是 0,0的绘制
		public void drawString(GUIContent guit,float[] rect,int anchor,bool clip = true, bool wordWrap = false, bool showBackbox = false){
			// The prior clip is saved before clipping, so a nested clip can be written back
			// exactly instead of ending it.
			bool isTempClip = isGuiClipIng;
			float[] temRealClip = new float[]{ClipX,ClipY,ClipWidth,ClipHeight};
			Rect stringRect = getStringRect(guit,rect[0],rect[1],0,false);
			if(wordWrap){//自动换行
				float beishu = 1;
				if(rect[2] != 0){
					beishu = stringRect.width/rect[2];
				}
				if(beishu > 1){
					stringRect = new Rect(rect[0],rect[1],rect[2],stringRect.height*beishu);
				}
			}
			stringRect = MathC.align(stringRect,rect,anchor);

			if(clip){
				if(isTempClip){
					clipRect(rect[0],rect[1],rect[2],rect[3],0);
				}else{
					g.setClip(rect[0],rect[1],rect[2],rect[3],0,0,0);
				}
			}
			drawString(guit,stringRect,false,wordWrap, showBackbox);
			if(clip){
				if(!isTempClip){

					g.endClip ();			
				}
				else{
					ClipX = (int)temRealClip[0];
					ClipY = (int)temRealClip[1];
					ClipWidth = (int)temRealClip[2];
					ClipHeight = (int)temRealClip[3];
				}
			}
		}
		/// <summary>
		/// With clip set, an empty rect draws nothing; the rectangle is then cut to the active
		/// clip, and an empty result also draws nothing. The configured skin is applied only around
		/// the label and set back to skin 0 afterwards.
		/// </summary>
		public void drawString(GUIContent guit,Rect rect,bool clip = true,bool wordWrap = false, bool showBackbox = false)
        {
			if(clip){
				if(rect.width == 0 || rect.height == 0){
					return;
				}
			}
            Rect tempR = getClipEffectRect(rect);

			if(tempR.width == 0 || tempR.height == 0){
				return;
			}
            guistyle.wordWrap = wordWrap;
			if(showBackbox){
				GUI.Box(tempR,string.Empty);
			}
            YXGUISkin.setSkin(yxpublic.GUISKININDEX);
			if(isGuiClipIng || clip){
				// Inside a GUI group, coordinates are relative to the group, so the label rect is
				// shifted by the group origin; the group then hides text outside tempR.
				GUI.BeginGroup(tempR);
				rect.x = rect.x - tempR.x;
				rect.y = rect.y - tempR.y;
			}
			GUI.Label(rect, guit, guistyle);
			if(isGuiClipIng || clip){
				GUI.EndGroup();
			}
            YXGUISkin.setSkin(0);
        }
		/// <summary>
		/// Wraps the string in a GUIContent and uses the point-based GUI drawString.
		/// </summary>
		public void drawString(string str,float x, float y, int anchor, bool autofit , bool showBackbox = false)
        {
			GUIContent guit = getGUIContent(str);

				drawString(guit,x,y,anchor,autofit,showBackbox);
			}
		/// <summary>
		/// Draws through pooled YXLabel objects instead of GUI. publicLabelIndex picks the next
		/// label, a new one is appended when the pool is used up, and the index advances once per
		/// call whether the label is shown or hidden. fw and fh default to the font size and line
		/// height.
		/// </summary>
		public void drawString(string str,float x, float y,int anchor, float z = -10, float fw = -1, float fh = -1, bool drawInBuffer = false, bool addz = true)
		{
			if(fw == -1){
				fw = g.getFontSize();
			}
			if(fh == -1){
				fh = g.FontHeight();
			}
			// When YXCanvas.isRun rejects 0, no label is consumed; a buffered draw only sets
			// YXLabel.canShowLabel.
			if (!YXCanvas.isRun (0)) {

				if(drawInBuffer)YXLabel.canShowLabel = true;
				return;
			}
			YXLabel temp = null;
			if(YXLabel.publicLabelIndex >= YXLabel.publicLabel.Count){

				temp = new YXLabel(fw,fh,drawInBuffer);
				YXLabel.publicLabel.Add(temp);
			}
			else{

				temp = YXLabel.publicLabel[YXLabel.publicLabelIndex];
			}
			if(!temp.label.active){
				temp.label.SetActive(true);
			}
			temp.setSize(fw,fh);
			temp.setColor(publicColor);
			temp.setDrawInBuffer(drawInBuffer);
			temp.setAnchor(anchor);
			// The anchored position is used only for the clip test; the label itself gets the
			// unanchored x and y and applies the anchor set above.
			float realX = x,realY = y;
			if(anchor != 0){
				realX = MathC.getAnchorX(x,temp.stringSize.x,anchor);
				realY = MathC.getAnchorY(y,temp.stringSize.y,anchor);
			}
			// Outside an active clip the label is deactivated rather than left showing its
			// previous text.
			if(!g.isGuiClipIng || (g.isGuiClipIng && MathC.rectisCollide(realX,realY,temp.stringSize.x,temp.stringSize.y,g.ClipX,g.ClipY,g.ClipWidth,g.ClipHeight))){
				if(addz){
					z += yxpublic.getZ();
				}
				temp.drawString(str,x,y,z);
			}else{

				temp.label.SetActive(false);
			}
			YXLabel.publicLabelIndex ++; 
		}

        /// <summary>
        /// Shows a multi-line text field with the configured skin and returns the edited text; null
        /// rect or text returns null, and maxLength -1 means no limit.
        /// </summary>
        public string drawTextFiled(float[] rect1, string text = "", int maxLength = -1)
        {
            if (rect1 == null || text == null)
            {
                return null;
            }
            Rect rect = new Rect(rect1[0], rect1[1], rect1[2], rect1[3]);
            YXGUISkin.setSkin(yxpublic.GUISKININDEX);
            string endS = null;
            if (maxLength == -1)
            {
               endS = GUI.TextArea(rect, text);
            }
            else
            {
                endS = GUI.TextArea(rect, text, maxLength);
            }
            YXGUISkin.setSkin(0);
            return endS;
        }
		/// <summary>
		/// Draws three copies offset by 1 px up and left in topColor, three offset down and right
		/// in bottomColor, then the main text on top. A negative colour skips its set, and the
		/// current colour is left at mainColor.
		/// </summary>
		public void drawStringShadow(int mainColor,int topColor,int bottomColor,GUIContent s, float x, float y, int anchor,bool autofit)
		{
			if(topColor >= 0){
				setColor(topColor);
				drawString(s, x - 1, y, anchor,autofit);
				drawString(s, x, y - 1, anchor,autofit);
				drawString(s, x - 1, y - 1, anchor,autofit);
			}
			if(bottomColor >= 0){
				setColor(bottomColor);
				drawString(s, x + 1, y, anchor,autofit);
				drawString(s, x, y + 1, anchor,autofit);
				drawString(s, x + 1, y + 1, anchor,autofit);
			}
			setColor(mainColor);
			drawString(s, x, y, anchor,autofit);
		}
		
		/// <summary>
		/// Same layering for a plain string; the calls resolve to the GUI overload that takes
		/// autofit, not the label-based one.
		/// </summary>
		public void drawStringShadow(int mainColor,int topColor,int bottomColor,string s, int x, int y, int anchor,bool autofit )
		{
			if(topColor >= 0){
				setColor(topColor);
				drawString(s, x - 1, y, anchor,autofit);
				drawString(s, x, y - 1, anchor,autofit);
				drawString(s, x - 1, y - 1, anchor,autofit);
			}
			if(bottomColor >= 0){
				setColor(bottomColor);
				drawString(s, x + 1, y, anchor,autofit);
				drawString(s, x, y + 1, anchor,autofit);
				drawString(s, x + 1, y + 1, anchor,autofit);
			}
			setColor(mainColor);
			drawString(s, x, y, anchor,autofit);
		}

		public void drawChar(char str,float x, float y, int anchor, bool autofit)
        {
			drawString(str+"", x, y, anchor,autofit);
        }
		
		/// <summary>
		/// Rect form of getClipEffectRect; a rectangle outside the clip comes back as a zero rect,
		/// which drawString treats as nothing to draw.
		/// </summary>
		public Rect getClipEffectRect(Rect rect){
			float [] myrect = new float[]{rect.x,rect.y,rect.width,rect.height};
			if(getClipEffectRect(myrect)){
				Rect endrect  = new Rect(myrect[0],myrect[1],myrect[2],myrect[3]);
				return endrect;
			}else{
				return new Rect(0,0,0,0);
			}
		}
		 /// <summary>
		 /// Trims items, {x, y, width, height}, in place to the active clip and returns false only
		 /// when they do not overlap; with no active clip it returns true unchanged. For example,
		 /// clip (100, 50, 200, 100) and items (80, 60, 50, 30) become (100, 60, 30, 30); items
		 /// (250, 60, 100, 30) are cut to width 50, ending at the clip's right edge 300.
		 /// </summary>
		 public bool getClipEffectRect(float[] items)
		{
			float[] realClip = new float[]{ClipX,ClipY,ClipWidth,ClipHeight};
			float[] destRect = new float[]{ClipX,ClipY,ClipWidth,ClipHeight};
			if(isGuiClipIng){
				if(!MathC.rectisCollide(items[0],items[1],items[2],items[3],realClip[0],realClip[1],realClip[2],realClip[3])){
					return false;
				}
					float endWidth = destRect [2];
					float endHeight = destRect [3];
					
					float xoff = destRect [0] - items[0];
					if(xoff > 0){
						items[0] += xoff;
					}
					else{
						endWidth += (int)xoff;
						xoff = 0;
					}
					items[2] -= xoff;
					if (items[2] > endWidth) {
						items[2] = endWidth;
					}
					items[0] = Mathf.Max (destRect [0], items[0]);
					float yoff = destRect [1] - items[1];
					if(yoff > 0){
						items[1] += yoff;
					}
					else{
						endHeight += yoff;
						yoff = 0;
					}
					items[3] -= yoff;
					if (items[3] > endHeight) {
						items[3] = endHeight;
					}
					items[1] = Mathf.Max (items[1], destRect [1]);
					return true;
			}
			else{
				return true;
			}
		}
		
        public static int drawText(YXGraphics g, int x, int y,int width,int height, string s, bool xiansi)
        {
            return 0;
        }

        /// <summary>
        /// 核心绘制资源分割数字的方法  imgType外观类型)：绘制时不显示0；0为显示所有(包括没位置)，1内部位置，
        /// 2为负数时前面的-号在后面的图标bg里面，3负数时内部的-号显示在位数之外
        /// imgCutTotal （图标的分割行列数）：一般为10为1行10列，是绘制时的小块的图标时算出每一小块的长宽，11为2行6列
        /// </summary>

        public static float drawNumber(Image img, int number, float x, float y, int anchor, int px = 0, int total = 0, float[] posrect = null, bool drawNow = true, bool onlyChange = false)
        {
            // Fixed to appearance type 0 and a strip of 10 digit cells.
            return drawNumberAll(0, 10, img, number, x, y, anchor, px, total, posrect, drawNow, onlyChange);
        }
		/// <summary>
		/// The image is a strip of cells: taller than wide means stacked vertically, otherwise side
		/// by side, and the cell size is the long side divided by imgCutTotal. The number is drawn
		/// digit by digit from the most significant one, each digit selecting its cell. The return
		/// value is the x just past the last cell plus px.
		/// </summary>
		public static float drawNumberAll(int imgType, int imgCutTotal,Image img, int number, float x, float y, int anchor, int px = 0, int total = 0, float[] posrect = null, bool drawNow = true, bool onlyChange = false,float zoomWidth = 1, float zoomHeight = 1)
        {
			bool isHeighter = true;
			bool isminus = number < 0;	//-号

			if(isminus){
				number = -number;
			}

			int imgwid = img.getWidth(false);
			int imgheig = img.getHeight(false);//每个数字图标的高宽度
			if(imgheig > imgwid){
				imgheig /= imgCutTotal;				
			}
			else{
				imgwid /= imgCutTotal;
				isHeighter = false;
			}
			int compareNumber = number;
		
			int size = 1;   //number切分数字个数
			int totalTemp = 1;   //size 个数+补位数
			
			
			// Counts digits and leaves size at the top power of ten: for 305, size becomes 100 and
			// totalTemp 3; 0 keeps size 1 and draws a single 0.
			while ((number = number / 10) > 0) {
			    size *= 10;
			    totalTemp++;
			}
			int endTotal = totalTemp;
			if (total > totalTemp) {
				endTotal = total;
			}
			int isminusInt;
			// A sign cell is added only for a non-zero number with imgType above 0: for negatives,
			// or always when imgType is above 1. With imgType 0 a negative number shows only its
			// digits.
			if(compareNumber == 0 || imgType == 0){
				isminusInt = 0;
			}else{
				isminusInt = (isminus || imgType > 1)?1 : 0;
			}
			// A sign takes one extra cell. With a 20 px cell, px 2 and 3 digits plus a sign, it
			// gives (20 + 2) * (3 + 1) = 88. That width is used only for the anchor and posrect.
			endTotal = (imgwid + px) * (endTotal + isminusInt);//显示的长宽	
			
			// The anchor uses the full padded width including the sign cell, scaled by the zoom.
			if(anchor != 0){
				x = MathC.getAnchorX(x,endTotal*zoomWidth,anchor);
				y = MathC.getAnchorY(y, imgheig*zoomHeight,anchor);
			}
			if(posrect != null){
				posrect[0] = x;
				posrect[1] = y;
				posrect[2] = endTotal*zoomWidth;
				posrect[3] = imgheig*zoomHeight;
			}
			// Extends the drawing loop by one so that index 0 becomes the sign cell.
			if(isminusInt == 1){
				totalTemp ++;
			}
			float zoomwidth = ((float)imgwid)*zoomWidth;
			float zoomheight = ((float)imgheig)*zoomHeight;
			// Padding is drawn only without a sign cell: total - totalTemp copies of the first
			// cell (image offset 0,0) go before the digits, and x moves past them.
			if (total != 0 && isminusInt == 0) {
			
				float offX = 0;
				for (int i = 0; i < total - totalTemp; i++) {
					offX += (zoomwidth + px);
					g.drawRegion(img, 0, 0, imgwid, imgheig, TRANS_NONE, x +(zoomwidth + px) * i, y, YXGraphics.LEFT | YXGraphics.TOP, Vector3.zero, zoomWidth, zoomHeight, true, 0, drawNow, 0, onlyChange);
				}
				x += offX;
			}
			
			float endX = 0;
			for (int i = 0; i < totalTemp; i++) {
				endX = x + (zoomwidth + px) * i;
				if ((i == 0) && (isminusInt == 1)) {
				    
				    // A negative sign uses cell 10, and a non-negative number that still gets a
				    // sign cell uses cell 11.
				    int index3 = (isminus)?10:11;
				    
				    g.drawRegion(img,   (isHeighter)?0:index3*imgwid, (float)((isHeighter)?index3*imgheig:0), imgwid, imgheig, TRANS_NONE, endX, y, YXGraphics.LEFT | YXGraphics.TOP, Vector3.zero, zoomWidth, zoomHeight, true, 0, drawNow, 0, onlyChange);
				}
				else {
				    // Peels off the leading digit: for 305, next = 5 and the digit is (305 - 5) /
				    // 100 = 3; then 5 with size 10 gives 0; then 5 with size 1 gives 5.
				    int next = compareNumber % size;
				    int index1 = (int) ((compareNumber - next) / size);
					g.drawRegion(img,  (isHeighter)?0:index1*imgwid, (float)((isHeighter)?index1*imgheig:0), imgwid, imgheig, TRANS_NONE, endX, y, YXGraphics.LEFT | YXGraphics.TOP, Vector3.zero, zoomWidth, zoomHeight, true, 0, drawNow, 0, onlyChange);
				    compareNumber = next;
				    size /= 10;
				}
			}
			return endX + zoomwidth + px;
        }

        public int drawStringInRect(string str, int x, int y, int width, int height, int anchor, int[] endY, int skip = 0, bool show = true, int startIndex = 0, int endIndex = -1)
        {
            return 0;
        }

        public static void openAlignCamera()
        {
            YXGraphics.moveCamera = true;
        }

        public static void closeAlignCamera()
        {
            YXGraphics.moveCamera = false;
        }
        //画非共享图片
        public void drawImageIndex(int imgIndex,int select, float x, float y, int anchor, float deg = 0,bool ismesh = false,float imgWidth = -1, float imgHeight = -1)
		{
			YXCanvas.yrm.createImage(imgIndex,ismesh);
            if (YXCanvas.yrm.resImg[imgIndex] == null)
            {
                return;
            }
			int width = YXCanvas.yrm.resImg[imgIndex].getWidth (false);
			int cutHeight = YXCanvas.yrm.getImageCutHeight (imgIndex,ismesh);

            drawRegion(YXCanvas.yrm.resImg[imgIndex], 0, cutHeight * select, width,  cutHeight, 0, x ,  y , anchor, Vector3.zero,imgWidth,imgHeight,true,deg,true,0,true);
		}
        //---------------------------------------------------------------------
		/// <summary>
		/// 绘制tips纯色背景
		/// </summary>
		/// <param name="allBody">总rect</param>
		/// <param name="effectBody">effectrect</param>
		/// <param name="backColor">颜色</param>
		/// <param name="backColorXOff">颜色xxx</param>
		/// <param name="backColorYOff">颜色xxx</param>
		/// <param name="cornerImage">四个角</param>
		/// <param name="frameImage">边框</param>
		/// <param name="bodyImage">内部</param>
		/// <param name="showback">是否绘制背景</param>
		public void drawBackRect(int[] allBody, int[] effectBody,int backColor,int backColorXOff,int backColorYOff,Image cornerImage,Image frameImage,Image bodyImage,bool showback)
		{
			// Draws a framed panel: an inner body tiled from bodyImage under its own clip, or
			// filled with backColor; then edge tiles and four corners. cornerImage and frameImage
			// each hold four cells stacked vertically. When effectBody is given, it receives the
			// inner area inset by three quarters of the corner size. The method finishes with
			// endClip, so any clip the caller had is gone afterwards.
			int cornerWid=0;
			int cornerHei=0;
			if(cornerImage != null){
				cornerWid = cornerImage.getWidth(false);
				cornerHei = cornerImage.getHeight(false)/4;
			}
			if(showback){
				int[] temp = new int[]{getClipX(),getClipY(),getClipWidth(),getClipHeight()};
				if(bodyImage != null){
					int bodyImgWid = bodyImage.getWidth(false);
					int bodyImgHei = bodyImage.getHeight(false);

					
					int width = allBody[0]+backColorXOff;
					int heigth = allBody[1]+backColorYOff;
					int width2 = allBody[2]-backColorXOff*2;
					int height2 = allBody[3]-backColorYOff*2;
					// The body area is the panel inset by the colour offsets on each side; setClip
					// replaces any earlier clip so tiles that overrun the body are trimmed.
					this.setClip(width, heigth, width2, height2, 0, 0, 0);
					
					for(int i = width;i < width+width2;i += bodyImgWid){
						for(int j = heigth;j < heigth+height2;j += bodyImgHei){
							drawImage(bodyImage,i,j,0,true);
						}	
					}
					this.endClip();
				}
				else{
					this.setColor(backColor);
					this.fillRect(allBody[0]+backColorXOff,allBody[1]+backColorYOff,allBody[2]-backColorXOff*2,allBody[3]-backColorYOff*2,Vector3.zero);
				}
				if(cornerImage != null){
					cornerWid = cornerImage.getWidth(false);
					cornerHei = cornerImage.getHeight(false)/4;
				}
				int wiWid = cornerWid;
				int wiHei = cornerHei;
				if(frameImage != null){
					int frameWid = frameImage.getWidth(false);
					int frameHei = frameImage.getHeight(false)/4;
					// Top and bottom edges use frame cells 0 and 2, tiled between the corners
					// starting at one corner width. With width 200, corner 16 and frame 32, tiles
					// start at 16, 48, ..., 176; the clip width trims the last one.
					this.clipRect(allBody[0],allBody[1],allBody[2]-backColorXOff,allBody[3],0);
					while(wiWid < allBody[2]-cornerWid){
						drawRegion(frameImage,0,0,frameWid,frameHei,TRANS_NONE,allBody[0]+wiWid ,allBody[1],
							YXGraphics.TOP | YXGraphics.LEFT, Vector3.zero,-1,-1,true,0,true);
						drawRegion(frameImage,0,frameHei*2,frameWid,frameHei,TRANS_NONE,allBody[0]+wiWid ,allBody[1]+allBody[3]-frameHei,YXGraphics.TOP | YXGraphics.LEFT, Vector3.zero,-1,-1,true,0,true);
						wiWid += frameWid;
					}
					this.endClip();
					
					// Left and right edges use frame cells 1 and 3, tiled downward the same way.
					this.clipRect(allBody[0],allBody[1],allBody[2],allBody[3]-backColorYOff,0);
					while(wiHei < allBody[3]-cornerHei){
						drawRegion(frameImage,0,frameHei,frameWid,frameHei,TRANS_NONE,allBody[0],allBody[1]+wiHei  ,
							YXGraphics.TOP | YXGraphics.LEFT, Vector3.zero,-1,-1,true,0,true);
						drawRegion(frameImage,0,frameHei*3,frameWid,frameHei,TRANS_NONE,allBody[0]+allBody[2]-frameWid,allBody[1]+wiHei ,YXGraphics.TOP | YXGraphics.LEFT, Vector3.zero,-1,-1,true,0,true);
						wiHei += frameHei;
					}
					this.endClip();
				}
				// Corner cells go clockwise from the top-left: top-left, top-right, bottom-right,
				// bottom-left.
				if(cornerImage != null){
					drawRegion(cornerImage,0,0,cornerWid,cornerHei,TRANS_NONE,allBody[0],allBody[1],YXGraphics.TOP | YXGraphics.LEFT, Vector3.zero,-1,-1,true,0,true);
					drawRegion(cornerImage,0,cornerHei,cornerWid,cornerHei,TRANS_NONE,allBody[0]+allBody[2]-cornerWid,allBody[1],YXGraphics.TOP | YXGraphics.LEFT, Vector3.zero,-1,-1,true,0,true);
					drawRegion(cornerImage,0,cornerHei*2,cornerWid,cornerHei,TRANS_NONE,allBody[0]+allBody[2]-cornerWid,allBody[1]+allBody[3]-cornerHei,YXGraphics.TOP | YXGraphics.LEFT, Vector3.zero,-1,-1,true,0,true);
					drawRegion(cornerImage,0,cornerHei*3,cornerWid,cornerHei,TRANS_NONE,allBody[0],allBody[1]+allBody[3]-cornerHei,YXGraphics.TOP | YXGraphics.LEFT, Vector3.zero,-1,-1,true,0,true);
				}
				this.endClip();
			}
			// Example: a 16x16 corner gives an inset of 12, so panel (0, 0, 200, 100) yields
			// effect area (12, 12, 176, 76).
			if(effectBody != null){
				cornerWid = cornerWid*3/4;
				cornerHei = cornerHei*3/4;
				effectBody[0] = allBody[0]+cornerWid;
				effectBody[1] = allBody[1]+cornerHei;
				effectBody[2] = allBody[2]-cornerWid-cornerWid;
				effectBody[3] = allBody[3]-cornerHei-cornerHei;
			}
		}

		/// <summary>
		/// 绘制按钮背景
		/// </summary>
		public void drawBackButton(Image uimg,int uimgLen,int leftIndex,int rightIndex,int centerIndex,int[] pos,bool all1 = false)
		{
			if (uimg == null) {
				return ;
			}
			int bWid=uimg.getWidth(false);
			int bHei=uimg.getHeight(false)/uimgLen;

			// The caller's clip is saved but set back only around the right cap in the clipped
			// wide branch, and endClip clears it afterwards.
			int[] oldClip = new int[]{getClipX(),getClipY(),getClipWidth(),getClipHeight()};

			if(pos[2] <= bWid){
				clipRect(pos[0],pos[1],pos[2],bHei,0);
				drawRegion(uimg, 0,bHei*centerIndex, bWid , bHei, TRANS_NONE, (int)(pos[0]+pos[2]/2),(int)((int)(pos[1]+pos[3]/2)),YXGraphics.HCENTER | YXGraphics.VCENTER, Vector3.zero, -1, -1, true, 0f, true,0, false);
				endClip();
			}
			else if(pos[2] <= bWid+bWid){
				clipRect(pos[0],pos[1],pos[2],bHei,0);
				drawRegion(uimg, 0,bHei*leftIndex, bWid , bHei, TRANS_NONE, pos[0],(int)(pos[1]),0, Vector3.zero, -1, -1, true, 0f, true,0, false);
				drawRegion(uimg, 0,bHei*rightIndex, bWid , bHei, TRANS_NONE, pos[0]+pos[2]-bWid,(int)(pos[1]),0, Vector3.zero, -1, -1, true, 0f, true,0, false);
				endClip();
			}else{
				int width3 = pos[2] - bWid-bWid ;
				int width4 = pos[0];
				drawRegion(uimg, 0,bHei*leftIndex, bWid , bHei, TRANS_NONE, pos[0],(int)(pos[1]),0, Vector3.zero, -1, -1, true, 0f, true,0, false);
				// When all1 is set the middle tiles are not bounded, so the last one may run under
				// the right cap, which is drawn after it and covers it.
				if(!all1){
	                width4 +=  bWid;
	                clipRect(width4, pos[1], width3, bHei,0, 0);
	                while (width4 < pos[0]+bWid+width3) {
						drawRegion(uimg, 0,bHei*centerIndex, bWid , bHei, TRANS_NONE, width4,(int)(pos[1]),0, Vector3.zero, -1, -1, true, 0f, true,0, false);
	                    width4 +=(int)bWid;
	                }
					setClip(oldClip[0],oldClip[1],oldClip[2],oldClip[3], 0,0,0);
					drawRegion(uimg, 0,bHei*rightIndex, bWid , bHei, TRANS_NONE, pos[0]+pos[2]-bWid,(int)(pos[1]),0, Vector3.zero, -1, -1, true, 0f, true,0, false);
					endClip();
				}
				else{
					width4 +=  bWid;
					while (width4 < pos[0]+bWid+width3) {
						drawRegion(uimg, 0,bHei*centerIndex, bWid , bHei, TRANS_NONE, width4,(int)(pos[1]),0, Vector3.zero, -1, -1, true, 0f, true,0, false);
						width4 +=(int)bWid;
					}
					drawRegion(uimg, 0,bHei*rightIndex, bWid , bHei, TRANS_NONE, pos[0]+pos[2]-bWid,(int)(pos[1]),0, Vector3.zero, -1, -1, true, 0f, true,0, false);
				}
			}
			endClip();
		}


		/// <summary>
		/// Copies the scene camera at the same position and depth, moves the copy and its children
		/// to the YXGUICLIP layer, limits culling to that layer and registers it under
		/// clipCameraId. When the id already holds a live camera, setClipCamera keeps that one and
		/// the copy is returned unregistered.
		/// </summary>
		public static Camera createClipCamera(Camera sceneCamera, float[] screenRect, int clipCameraId = 0){
			Camera newCameraImage = GameObject.Instantiate (sceneCamera) as Camera;
			newCameraImage.transform.position = sceneCamera.transform.position;
			newCameraImage.depth = sceneCamera.depth;
			MathC.setLayer (newCameraImage.gameObject, MathC.getNameToLayer ("YXGUICLIP"), true);
			newCameraImage.name = sceneCamera.name + "_clip";
			
			newCameraImage.cullingMask = MathC.getLayerMask("YXGUICLIP");
			setClipCamera (screenRect [0], screenRect [1], screenRect [2], screenRect [3], clipCameraId, false, newCameraImage, sceneCamera);
			return newCameraImage;
		}
		/// <summary>
		///transform.position z == clip camera2d z 
		/// culling to YXGUICLIP
		/// </summary>
		/// <param name="x">X.</param>
		/// <param name="y">Y.</param>
		/// <param name="width">Width.</param>
		/// <param name="height">Height.</param>
		/// <param name="clipCameraId">Clip camera id.</param>
		/// <param name="usepheight">If set to <c>true</c> usepheight.</param>
		/// <param name="cloneCamera">Clone camera.</param>
		public static void setClipCamera(float x,float y,float width,float height,int clipCameraId = 0,bool usepheight = true,Camera cloneCamera = null,Camera alignCamera = null){
				// Id -1 applies the rectangle to every registered camera with default options; the
				// keys are copied first because a recursive call can remove and re-add an entry,
				// which would break a live enumeration.
				if(clipCameraId == -1){
					foreach (int key in new List<int>(clipCameras.Keys)) {
						setClipCamera(x,y,width,height,key);
					}
					return;
				}
				Camera camera = null;
				// A destroyed camera is removed first, so the Add below does not throw for a
				// duplicate key and a replacement is created.
				if(clipCameras.ContainsKey(clipCameraId)){
					camera = clipCameras[clipCameraId];
					if(camera == null){
						endClipCamera(clipCameraId);
					}
				}
				if(camera == null){
						if(cloneCamera != null){
							camera = cloneCamera;
						}else{
									// Without a camera to clone, a prefab camera is loaded; the
									// new camera is named after its id and parented under
									// /initGame/ClipCameras.
									camera = yxpublic.Resources_LoadGameObject("prefab/base/YXClipCamera.prefab",false,false).GetComponent<Camera>();
						}
						clipCameras.Add(clipCameraId,camera);
						camera.gameObject.name = "camera" + clipCameraId;
						camera.gameObject.transform.parent = GameObject.Find("/initGame/ClipCameras").transform;
				}

				// Converts the pixel rectangle to a viewport rect, flipping y because Camera.rect
				// starts at the bottom-left: on 1280x720, (320, 180, 640, 360) becomes (0.25,
				// 0.25, 0.5, 0.5).
				float screenX = yxpublic.pwidth(true);
				float screenY = yxpublic.pheight(true);
				float screenHeight = height/screenY;
				Rect newRect = new Rect(x/screenX,1-y/screenY-screenHeight,width/screenX,screenHeight);
				camera.rect = newRect;
				if(alignCamera == null){
					alignCamera = YXCanvas.canvas.camera2d;
				}
				// Centers the camera on the rectangle's middle in world space and scales
				// orthographicSize by the viewport height fraction, so one pixel covers the same
				// world distance as in alignCamera, which defaults to the canvas's camera2d.
				Vector3 alignPos = YXMeshArray.GUIToWorldPoint (alignCamera, new Vector3 (x + width / 2, y + height / 2), usepheight);//z == 0
				camera.transform.position = alignPos;		
				camera.orthographicSize = camera.rect.height * alignCamera.orthographicSize;
		}

		/// <summary>
		/// Returns null for an unknown id; a destroyed camera also compares equal to null.
		/// </summary>
		static public Camera getClipCamera(int clipCameraId = 0){
			Camera newCamera = null;
			if(clipCameras.ContainsKey(clipCameraId)){
				newCamera = clipCameras[clipCameraId];
			}
			return newCamera;
		}

		/// <summary>
		/// Id -1 destroys every registered camera and empties the dictionary; any other id destroys
		/// that camera if it is alive and removes its entry, and an unknown id changes nothing.
		/// </summary>
		static public void endClipCamera(int clipCameraId = -1){
			if(clipCameraId == -1){
				foreach (int key in clipCameras.Keys) {
					Camera newCamera = clipCameras[key];
					if(newCamera != null)UnityEngine.Object.DestroyImmediate(newCamera.gameObject);
				}
				clipCameras.Clear();
			}
			else{
				if(clipCameras.ContainsKey(clipCameraId)){
					Camera newCamera = clipCameras[clipCameraId];
					if(newCamera != null){
						UnityEngine.Object.DestroyImmediate(newCamera.gameObject);
					}
				}
				clipCameras.Remove(clipCameraId);
			}
		}
    }
}
