/*
 * Wraps a Unity Texture2D or RenderTexture, and optionally a YXMeshArrayImage display mesh with a
 * cloned GameObject, behind one image handle. Static factories build images from sizes, colors,
 * raw bytes, textures, resource or file paths, indexed resources and screen captures. Pixel reads
 * and writes take rectangles with a top-left origin and flip them into Unity's bottom-left texture
 * rows. A deferred load gives back a 1×1 placeholder that the start coroutine fills later, and
 * isCreateed tracks that. A static cache of packer dictionaries lets createSprite cut named
 * sprites out of atlas pages.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using ICSharpCode.SharpZipLib.Tar;
using System.IO;
using ICSharpCode.SharpZipLib.BZip2;
using ICSharpCode.SharpZipLib.GZip;
using ICSharpCode.SharpZipLib.Zip;

namespace quavoza	
{
	// Mesh 格式的显示图片。
	public class Image
	{
		/// <summary>
		/// Created lazily by getGraphics. Once it exists, this image has been turned into a render
		/// target.
		/// </summary>
		private YXGraphics g;
		/// <summary>
		/// CPU-side texture used by every pixel method. It is null for images made by
		/// createRenderImage, and after changeToRenderImage with delimg.
		/// </summary>
		public Texture2D img;
		public RenderTexture rtimg;
		/// <summary>
		/// Decides whether getImage, getWidth and getHeight use rtimg instead of img.
		/// </summary>
		private bool isRenderImg;
		/// <summary>
		/// Pending stream for a deferred load. The start coroutine reads it, closes it and clears
		/// it.
		/// </summary>
		public InputStream wwwins;
		public YXMeshArrayImage meshImg;
		private bool isMeshImg;
		
		/// <summary>
		/// Last position passed to drawObject with setPos. runObject redraws at this position.
		/// </summary>
		public Vector3 pos = new Vector3();
		public GameObject sp2dObject;
		/// <summary>
		/// Anchor saved by setAnchor so that restoreAnchor can put it back. setAnchoring says
		/// whether a restore is still due.
		/// </summary>
		public Vector2 oldAnchor;
		public bool setAnchoring;
		
		// 图片的高度和宽度。真实的高和宽。
		private int trueWidth = -1;
		/// <summary>
		/// A value of -1 means unknown. Only the ".size" resource read in createImage(string) sets
		/// a real value.
		/// </summary>
		private int trueHeight = -1;
		/// <summary>
		/// Set to false on a placeholder whose bytes are still loading. start sets it back to true
		/// once the download is done.
		/// </summary>
		public bool isCreateed = true;
		
		/// <summary>
		/// Private, so instances come only from the static factories below.
		/// </summary>
		private Image()
		{
		}
		
		public bool isMesh()
        {
            return isMeshImg;
        }

        public bool isRenderImage()
        {
            return isRenderImg;
        }
        
        /// <summary>
        /// Gives the render texture when the image is a render target, and the Texture2D otherwise.
        /// </summary>
        public Texture getImage()
        {
            if (isRenderImg)
            {
                return rtimg;
            }
            return img;
        }

        /// <summary>
        /// Texture and mesh references are dropped only when yxpublic.clear3DSprite is set, and no
        /// Destroy is called on the textures themselves. The mesh's back-reference is cleared only
        /// if it still points at this image. The cloned sprite object is destroyed every time, and
        /// MathS.DestroyUnload runs on every call.
        /// </summary>
        public void dispose()
        {
            if (yxpublic.clear3DSprite)
            {
                if (img != null)
                {
                    img = null;
                }
                if (rtimg != null)
                {
                    rtimg = null;
                }
                if (meshImg != null)
                {
                    if (meshImg.img == this)
                    {
                        meshImg.img = null;
                    }
                    meshImg.dispose();
                    meshImg = null;
                }
            }
            if(sp2dObject != null)
            {
            	yxpublic.Destroy(sp2dObject);
            	sp2dObject = null;
            }
            MathS.DestroyUnload();
        }

        public RenderTexture getRenderImg()
        {
            return rtimg;
        }

        ///<summary>
        ///	将图片渲染到 GameObject 上。
        ///</summary>
        public void setImageTo(GameObject object1)
        {
            // Assigns img directly, so a render-target image gives its Texture2D here, not rtimg.
            object1.transform.GetComponent<Renderer>().material.mainTexture = img;
        }
        ///<summary>
        ///	将图片渲染到 GameObject 上。
        ///</summary>
        public void setImageTo(GameObject object1, string propertyName)
        {
            object1.transform.GetComponent<Renderer>().material.SetTexture(propertyName, img);
        }
        ///<summary>
        ///	获得该图片上该坐标点的 Color。
        ///</summary>
        public Color getARGB(int x, int y)
        {
			// Takes raw Unity coordinates with a bottom-left origin. No top-left flip is applied,
			// unlike the rectangle overload.
			return img.GetPixel(x, y);
        }
        ///<summary>
        ///	获得该图片上该坐标点的 Color 列表。(从左到右，从上到下的该顺序储存信息)
        ///	anchor锚点见常量类
        ///	pos矩形锚点
        ///	width矩形宽
        ///	height矩形高
        ///</summary>
        public Color[] getARGB(int x, int y, int width, int height, int anchor)
        {
			// MathC.align receives the requested rectangle, the image bounds and the anchor, and
			// its result replaces 矩. Every internal caller passes anchor 0.
			int[] 矩 = {x, y, width, height};
			int[] rect = {0, 0, img.width, img.height};
			矩 = MathC.align(矩, rect, anchor);//纠正矩形
        	// Turns the top-left y into Unity's bottom-left row. Example: height 100, y 10,
        	// rectangle height 20 gives 70, so rows 70..89 are read, which are top rows 10..29.
        	// Only the origin is flipped; the array keeps GetPixels' own row order.
        	矩[1]=getHeight() - 矩[3] - 矩[1];
        	return img.GetPixels(矩[0], 矩[1], 矩[2], 矩[3]);
        }
        ///<summary>
        ///	将该图片上该坐标点的设置为指定的 Color。(从左到右，从上到下的该顺序储存信息)
        ///</summary>
        public void setARGB(Color[] rgb, int x, int y, int width, int height, int anchor, bool apply = true)
        {
			int[] 矩 = {x, y, width, height};
			int[] rect = {0, 0, img.width, img.height};
			矩 = MathC.align(矩, rect, anchor);//纠正矩形
			// As in getARGB, this flip and the SetPixels call use the aligned rectangle.
			矩[1] = getHeight() - 矩[3] - 矩[1];
        	// The colors array must hold width×height entries in the same row order that getARGB
        	// returns, so a read followed by a write round-trips.
        	img.SetPixels(矩[0], 矩[1], 矩[2], 矩[3], rgb);
        	// Callers that do several writes pass false and apply once, because each Apply uploads
        	// the whole texture.
        	if(apply)
        	{
        		img.Apply();
        	}
        }

        ///<summary>
        ///	将该图片上该坐标点的设置为指定的 Color。(从左到右，从上到下的该顺序储存信息)
        ///</summary>
		public void setARGB(Color rgb, int x, int y, bool apply = true)
		{
			// Like the single-pixel getARGB, this takes raw bottom-left Unity coordinates.
			img.SetPixel(x, y, rgb);
			if(apply)
			{
				img.Apply();
			}
		}
		///<summary>
		///	设置这张图片的alpha值。
		///</summary>
        public void setAlpha(int alpha = 255, bool apply = true)
        {
			Color[] rgb = getARGB(0, 0, img.width, img.height, 0);
			for(int i = 0; i < rgb.Length; i++)
			{
				// Pixels whose alpha is exactly 1/255 keep that alpha. Every other pixel gets
				// alpha/255, so 128 gives about 0.502 and the default 255 gives full opacity.
				if(rgb[i].a != 1f / 255)
				{
					rgb[i].a = (float)alpha / 255;
				}
			}
			setARGB(rgb, 0, 0, img.width, img.height, 0, apply);
		}
		///<summary>
		///	返回图片的格式。
		///</summary>
        public TextureFormat getFormat()
        {
			return img.format;
        }
        ///<summary>
        ///	返回一张屏幕区域的图片。
        ///</summary>
        public static Image getScreenImage(bool mesh = false, float x = 0, float y = 0, float width = 0, float height = 0)
        {
            // Width and height of 0 mean the full size reported by pwidth(true) and pheight(true).
            Image img = new Image();
            if (width == 0) {
                width = yxpublic.pwidth(true);
            }
            if (height == 0) {
                height = yxpublic.pheight(true);
            }
            img.img = new Texture2D((int) width, (int) height, TextureFormat.ARGB32,false);
			// ReadPixels reads from the render target that is currently active. The y value is
			// flipped against pheight(false). Example: pheight 600, y 100, height 200 gives a
			// source rect y of 300.
			img.img.ReadPixels(new Rect(x, yxpublic.pheight(false) - y - height, width, height), 0, 0);
			img.img.Apply();
			if(mesh)
			{
				img.meshImg = new YXMeshArrayImage(img, 0,0,0,0);
				img.isMeshImg = true;
			}
			return img;
        }
        ///<summary>
        ///	返回一张屏幕区域的图片。
        ///	anchor锚点见常量类
        ///	x矩形锚点
        ///	width矩形宽
        ///	height矩形高
        ///<summary>
        public static Image clipScreenToImage(int x, int y, int width, int height, int anchor, bool mesh = false, Image img1 = null)
        {
			int[] 矩 = {x, y, width, height};
			int[] rect = {0, 0, yxpublic.pwidth(false), yxpublic.pheight(false)};
			// The aligned position is used for the read, but the size of both the new image and
			// the read rectangle comes from the original width and height arguments.
			矩 = MathC.align(矩, rect, anchor);//纠正矩形
			if(img1 == null)
			{
				// When img1 is passed in, its texture is reused and written at its origin instead
				// of a new one being allocated.
				img1 = Image.createImage(width, height, false);	// 没有mesh
			}
			img1.img.ReadPixels(new Rect(矩[0], yxpublic.pheight(false) - 矩[1] - height, width, height), 0, 0);
			img1.img.Apply();
			// A mesh is added only if the image does not already have one, so a reused img1 keeps
			// its mesh.
			if(mesh && img1.meshImg == null)
			{
			    img1.meshImg = new YXMeshArrayImage(img1, 0,0,0,0);
				img1.isMeshImg = true;
			}
			return img1;
        }
        ///<summary>
        ///	返回image的值。
        ///<summary>
        public byte[] getBytes()
        {
        	// Encodes img, not the render texture, as PNG.
        	byte[] rr = img.EncodeToPNG();
            return rr;
        }

        ///<summary>
        ///	获取图片的宽度。
        ///</summary>
        public int getWidth(bool trueWidth1 = false)
        {
            // The true size is returned only when asked for and known, meaning it was loaded from
            // a ".size" resource. Otherwise the size of the current texture is returned.
            if (trueWidth1 && trueWidth != -1)
            {
                return trueWidth;
            }
            return getImage().width;
        }
        
        ///<summary>
        ///	获取图片的高度。
        ///</summary>
        public int getHeight(bool trueHeight1 = false)
        {
            if (trueHeight1 && trueHeight != -1)
            {
                return trueHeight;
            }
            return getImage().height;
        }
        
        /// <summary>
        /// Coroutine that finishes a deferred createImage(string). It waits for the stream, then
        /// decodes the bytes into the placeholder texture, which LoadImage resizes. If the request
        /// is not done after the wait, the stream stays open and isCreateed stays false.
        /// </summary>
        public IEnumerator start(MonoBehaviour tt, bool fromCache, int version, bool creatObject, string objName, int MaterialIndex1, bool isStatic = true)
        {
            if (wwwins != null)
            {
                yield return tt.StartCoroutine(wwwins.startwww(fromCache, version));
                
                WWW cw = wwwins.getwww();
                if (cw.isDone)
                {
                    byte[] cc = cw.bytes;
                    if (cc != null)
                    {
                        img.LoadImage(cw.bytes);
                    }
                    wwwins.close();
                    wwwins = null;
                    // isMeshImg is set without a mesh only on the deferred path of
                    // createImage(string), so the mesh is built here once real pixels exist.
                    if (isMeshImg && meshImg == null)
                    {
                        meshImg = new YXMeshArrayImage(this, 0, 0, 0, 0, MaterialIndex1, creatObject, objName, isStatic);
                    }
                    isCreateed = true;
                }
            }
        }
        
        ///<summary>
        ///	返回一张指定图片的Mesh格式图片。(异步请求，没有图片返回null)
        ///</summary>
		public static Image getMeshImage(int imgIndex){
			return getImage(imgIndex, true);
		}
		
        /// <summary>
        /// Returns null when the resource manager YXCanvas.yrm is absent. Otherwise it asks yrm to
        /// create entry imgIndex and reads resImg[imgIndex], which can still be null.
        /// changeToMeshImg does nothing if a mesh is already there.
        /// </summary>
        public static Image getImage(int imgIndex, bool mesh = false)
        {
            if (YXCanvas.yrm == null)
            {
                return null; 
            }
			YXCanvas.yrm.createImage(imgIndex, mesh);
            Image img = YXCanvas.yrm.resImg[imgIndex];
            if (mesh && img != null)
            {
                img.changeToMeshImg();
            }
            return img;
        }

        ///<summary>
        ///	建立一张图片。
        ///</summary>
        public static Image createImage(string imgName, bool mesh = false, bool creatwwwNow = false, bool createObject = false, string ObjectName = null, int MaterialIndex1 = 0, bool isStatic = true)
        {
            // The second argument is 1 when the download should start now and 0 otherwise.
            InputStream ins = new InputStream(imgName, (creatwwwNow) ? 1 : 0);	// 不回去版本号
            if (ins.iswwwReadFile)
            {
                // A 1×1 placeholder texture, which start later replaces with the downloaded image.
                Image img = createImage(1 ,1, false, MaterialIndex1, isStatic);	// 没有mesh
                img.isCreateed = false;
                img.wwwins = ins;
                // The mesh flag is recorded only when loading is deferred. The start coroutine
                // started here gets a placeholder whose isMeshImg is false.
                if (creatwwwNow)
              	{
              		YXCanvas.canvas.StartCoroutine(img.start(YXCanvas.canvas, false, 0, createObject, ObjectName, MaterialIndex1, isStatic));
              	}
              	else
              	{
              		img.isMeshImg = mesh;
              	}
              	return img;
            }
			// The stream has no bytes, so the code tries a Resources asset. A path that does not
			// start with "Resources/" gives null.
			if (ins.available() == 0)
			{
				if (yxpublic.isPcPlatform())
				{
					imgName = yxpublic.StreamingAssetsToResources(imgName);
				}
				if (imgName.StartsWith("Resources/"))
				{
					imgName = yxpublic.getPath(imgName, true);
					string ext = null;
					// Resources lookups take the name without its extension, which is passed
					// separately. Example: "ui/btn.png" becomes "ui/btn" with ext ".png".
					int index = imgName.LastIndexOf(".");
					if (index != -1)
					{
						string n = imgName.Substring(0, index);
						ext = imgName.Substring(index);
						imgName = n;
					}

					Texture2D tex = (Texture2D)yxpublic.Resources_Load(imgName, ext, typeof(Texture2D));
					Image img = createImage(tex, mesh, createObject, ObjectName, MaterialIndex1, isStatic);
					ins.close();
					// The extension was already stripped, so the companion asset is "<base>.size",
					// for example "ui/btn.size".
					imgName += ".size";
					object ob = yxpublic.Resources_Load(imgName, yxpublic.hzbytes, typeof(TextAsset));
					if (ob != null)
					{
						byte[] buff = null;
						if (ob is byte[])
						{
							buff = (byte[])ob;
						}
						else
						{
							TextAsset ta = (TextAsset)ob;
							buff = ta.bytes;
						}
					 	if (buff != null)
					 	{
					 		// The high 16 bits hold the true width. The shift pair sign-extends
					 		// the low 16 bits into the height. Example: 0x01000080 gives width 256
					 		// and height 128.
					 		int value1 = (int)YXConversion.bytesToInt(buff, 4, 0, false);
					 		int truewidth = value1 >> 16;
					 		int trueheight = ((value1 << 16) >> 16);
					 		img.trueHeight = trueheight;
					 		img.trueWidth = truewidth;
					 	}
					}
					return img;
				}
				ins.close();
				return null;
			}
			// The stream had bytes, so they are decoded directly.
			Image img3 = createImage(ins.getBytes(), mesh, createObject, ObjectName, MaterialIndex1, isStatic);
            ins.close();
			return img3;
        }

        ///<summary>
        ///	建立一张图片。
        ///</summary>
        public static Image createImage(Texture2D data, bool mesh = false, bool createObject = false, string objectName = null, int MaterialIndex1 = 0, bool isStatic = true)
        {
            if (data == null)
            {
                return null;
            }
            // The 1×1 texture this creates is replaced at once by data. The Texture2D is wrapped,
            // not copied.
            Image img = createImage(1, 1, false);	// 没有mesh
            img.img = data;
            if (mesh)
            {
                img.meshImg = new YXMeshArrayImage(img, 0, 0, 0, 0, MaterialIndex1, createObject, objectName, isStatic);
                img.isMeshImg = true;
            }
            return img;
        }

        ///<summary>
        ///	建立一张图片。
        ///</summary>
        public static Image createImage(byte[] data, bool mesh = false, bool createObject = false, string objectName = null, int MaterialIndex = 0, bool isStatic = true)
        {
			if (data == null)
			{
				return null;
			}
			Image img = createImage(1, 1, false, MaterialIndex);	// 没有mesh
			// LoadImage decodes PNG or JPG bytes and resizes the 1×1 placeholder to the decoded
			// size.
			img.img.LoadImage(data);
			if (mesh)
			{
				img.meshImg = new YXMeshArrayImage(img, 0, 0, 0, 0, MaterialIndex, createObject, objectName, isStatic);
				img.isMeshImg = true;
			}
			return img;
		}
		
		///<summary>
        ///	建立一张图片。
        ///</summary>
		public static Image createImage(int width, int height, bool mesh = false, int MaterialIndex = 0, bool createObejct = false, string objName = null, bool isStatic = true)
		{
			Image img = new Image();
			img.img = new Texture2D(width, height, TextureFormat.ARGB32, false);
			if (mesh)
			{
				img.meshImg = new YXMeshArrayImage(img, 0, 0, 0, 0, MaterialIndex, createObejct, objName, isStatic);
				// MaterialIndex goes to the mesh constructor and is also set on the mesh
				// afterwards.
				img.meshImg.MaterialIndex = MaterialIndex;
				img.isMeshImg = true;	
			}
			return img;
		}
		/// <summary>
		/// Builds a mesh only when none exists, so repeated calls are harmless.
		/// </summary>
		public void changeToMeshImg()
		{
			if (meshImg == null)
			{
					meshImg = new YXMeshArrayImage(this);
				isMeshImg = true;
			}
		}
		
		///<summary>
        ///	建立一张单色的图片。(四个字节：红绿蓝alpha)
        ///</summary>
		public static Image createColorImage(int width, int height, long rgba, bool mesh = false, int MaterialIndex = 0)
		{
			// Pure white 0xffffff is turned into 0xfffffe. Alpha is the top byte.
			if (rgba == 0xffffff)
			{
				rgba--;
			}
			Color color;
			// Bits 16–23 hold red, 8–15 green, 0–7 blue and 24–31 alpha. Example: 0x80FF0000 gives
			// r 1, g 0, b 0, a 128/255.
			color.r = ((rgba & 0xff0000) >> 16) / 255f;
			color.g = ((rgba & 0xff00) >> 8) / 255f;
			color.b = (rgba & 0xff) / 255f;
			color.a = ((rgba >> 24) & 0xff) / 255f;
			// Every field of color is assigned above, so the struct is fully set before it is
			// copied into the fill array.
			Image img = new Image();
			img.img = new Texture2D(width, height, TextureFormat.ARGB32, false);
			Color[] ss = new Color[width * height];
			for (int i = ss.Length - 1; i > -1; i--)
			{
				ss[i] = color;
			}
			img.setARGB(ss, 0, 0, width, height, 0);
			if (mesh)
			{
				img.meshImg = new YXMeshArrayImage(img);
				img.meshImg.MaterialIndex = MaterialIndex;
				img.isMeshImg = true;
			}
			return img;
		}
		
		///<summary>
        ///	建立一张单色的图片。(只有透明度，颜色为白色)
        ///</summary>
		public static Image createAlphaImage(int width, int height, int alpha, bool mesh = false, int MaterialIndex = 0)
		{
			Image img = new Image();
			img.img = new Texture2D(width, height, TextureFormat.ARGB32, false);
			Color[] ss = new Color[width * height];
			float alpha1 = (float)alpha / 255.0f;
			for (int i = ss.Length - 1; i > -1; i--)
			{
				// Only alpha is set, so RGB keeps the zero of the default Color and the pixels are
				// black at the given alpha.
				ss[i].a = alpha1;
			}
			img.setARGB(ss, 0, 0, width, height, 0);
			if (mesh)
			{
				img.meshImg = new YXMeshArrayImage(img);
				img.meshImg.MaterialIndex = MaterialIndex;
				img.isMeshImg = true;
			}
			return img;
		}
		
		///<summary>
        ///	返回渲染中的图片。
        ///<summary>
		public static Image createRenderImage(RenderTexture rt)
		{
			// Wraps rt without creating a Texture2D, so img stays null and the pixel methods that
			// use img cannot be used on this image.
			Image img = new Image();
			img.rtimg = rt;
			img.isRenderImg = true;
			return img;
		}
		
		///<summary>
		/// create a empty image.
        ///	返回渲染中的图片。
        ///<summary>
		public static Image createRenderImage(int width, int height)
		{
			Image img = new Image();
			// The depth buffer is 0 bits, so this texture is a plain color target.
			img.rtimg = new RenderTexture(width, height, 0, RenderTextureFormat.ARGB32, RenderTextureReadWrite.Default);
			img.isRenderImg = true;
			return img;
		}
		
		///<summary>
        ///	顺着一层一层的目录寻找文件名为imageName的图片。
        ///<summary>
		public static Image findImage(string imageName)
        {
        	Image img = null;
			bool haveFind = false;
			string[] ss = {(imageName + ".jpg"), (imageName + "_alpha.jpg"), (imageName+".png")};
			// The step of 2 tries only ".jpg" and then ".png". "_alpha.jpg" is read only as the
			// mask for a JPG that was found.
			for (int i = 0; i < ss.Length; i += 2)
			{
				string exname = ss[i];
		        byte[] byt = InputStream.readFile(exname);
				if (byt == null)
				{
				   continue;
				}
				img = createImage(byt);
				int width = img.getWidth();
				int height = img.getHeight();
				// Only the JPG case looks for a mask. The first file that exists wins and the loop
				// stops.
				if (i == 0)
				{
					string exname2 = ss[i + 1];
					byte[] byt2 = InputStream.readFile(exname2);
					if (byt2 != null)
					{
						Image img2 = createImage(byt2);
						Color[] cs = img.getARGB(0, 0, width, height, 0);
						Color[] cs2 = img2.getARGB(0, 0, width, height, 0);
						for (int long1 = 0; long1 < cs.Length; long1++)
						{
							// The mask's red channel becomes alpha, and values in (0, 0.1) are
							// snapped to 0. Example: mask red 0.05 gives alpha 0. The mask is read
							// with the JPG's size, so it must be at least that large.
							cs[long1].a = cs2[long1].r;
							if (cs[long1].a > 0 && cs[long1].a < 0.1f)
			                {
			                    cs[long1].a = 0;
			                }
						}
						img.dispose();
						img2.dispose();
						cs2 = null;
						// Calls the TextureFormat overload to get a fresh ARGB32 texture that
						// holds the merged pixels.
						img = createImage(width, height, TextureFormat.ARGB32, false);
						img.setARGB(cs, 0, 0, width, height, 0);
					}
				}
				haveFind = true;
				break;
			}
			if (!haveFind)
			{
				// When neither file exists, the call falls back to createImage(string), with its
				// stream and Resources paths.
				imageName += ".png";
				img = createImage(imageName);
			}
			return img;
        }
		
		///<summary>
        ///	顺着一层一层的目录寻找文件名为imageName的图片。
        ///<summary>
		public static Image findImage(string imageName, ref string rootFolderName, ref string asn2, bool mesh = false)
        {
        	Image img = null;
			bool haveFind = false;
			string[] ss = {(imageName + ".jpg"), (imageName + "_alpha.jpg"), (imageName+".png")};
			for (int i = 0; i < ss.Length; i += 2)
			{
				// Candidate names are resolved through getAbsolutePersistentUnityResPath before
				// reading.
				string exname = yxpublic.getAbsolutePersistentUnityResPath(ss[i], 2, false);
				byte[] byt = InputStream.readFile(exname);
				if (byt == null)
				{
					continue;
				}
				img = createImage(byt, mesh);
				int width = img.getWidth();
				int height = img.getHeight();
				if (i == 0)
				{
					string exname2 = yxpublic.getAbsolutePersistentUnityResPath(ss[i + 1], 2, false);
					byte[] byt2 = InputStream.readFile(exname2);
					if (byt2 != null)
					{
						Image img2 = createImage(byt2);
						Color[] cs = img.getARGB(0, 0, width, height, 0);
						Color[] cs2 = img2.getARGB(0, 0, width, height, 0);
						for (int long1 = 0; long1 < cs.Length; long1++)
						{
							cs[long1].a = cs2[long1].r;
							if (cs[long1].a > 0 && cs[long1].a < 0.1f)
			                {
			                    cs[long1].a = 0;
			                }
						}
						img.dispose();
						img2.dispose();
						cs2 = null;
						img = createImage(width, height, TextureFormat.ARGB32, mesh);
						img.setARGB(cs, 0, 0, width, height, 0);
					}
				}
				haveFind = true;
				break;
			}
			// A null rootFolderName is filled from resImages(false), and this also updates the
			// caller's variable.
			if (rootFolderName == null)
			{
				rootFolderName = yxpublic.resImages(false);
			}
			if (!haveFind)
			{
				string ggff = rootFolderName + imageName;
				// asn2 gets the base path that was actually used: the root folder plus the name on
				// fallback, or the persistent-resource path when a file was found.
				asn2 = ggff;
				ggff += ".png";
				img = createImage(ggff, mesh);
			}
			else
			{
				asn2 = yxpublic.getAbsolutePersistentUnityResPath(imageName, 2, false);
			}
			return img;
        }

		///<summary>
        ///	返回一张width宽，height高的图片。
        ///	mesh为true创建的可显示网格图片。
        ///<summary>
		public static Image createImage(int width, int height, TextureFormat format, bool mesh = false, bool createObject = false, string objName = null)
		{
			Image img = new Image();
			img.img = new Texture2D(width, height, format, false);
			if (mesh)
			{
				// Uses material index 0 and a static mesh.
				img.meshImg = new YXMeshArrayImage(img, 0, 0, 0, 0, 0, createObject, objName, true);
				img.isMeshImg = true;	
			}
			return img;
		}
		///<summary>
        ///	以dstW, dstH缩放该图片。
        ///	mesh为true创建的可显示网格图片。
        ///<summary>
		public static Image zoomImage(Image src, int dstW, int dstH, bool mesh = false)
		{
			if (src == null)
			{
				return null;
			}
			// Render images have no readable Texture2D, so null is returned.
			if (src.isRenderImg)
			{
				return null;
			}
			int w = src.getWidth();
			int h = src.getHeight();
			// Returns src itself, not a copy, when the size already matches. Callers must not
			// dispose the result as if it were separate.
			if (dstW == w && dstH == h)
			{
				return src;
			}
			Color[] cs = src.getARGB(0, 0, w, h, 0);
			Color[] cs2 = new Color[dstW * dstH];
			int index = 0;
	      	for (int y = 0; y < dstH; y++)
	      	{
	          	for (int r = 0; r < dstW; r++)
	          	{
	        		// 最近邻取样
	        		int ix = r * w / dstW;
	        		int iy = y * h / dstH;
	        		cs2[index] = cs[iy * w + ix];
	        		index++;
	          	}
	      	}
			cs = null;
			Image img2 = createImage(dstW, dstH, false);
			img2.setARGB(cs2, 0, 0, dstW, dstH, 0);
			cs2 = null;
			if (mesh)
			{
				img2.meshImg = new YXMeshArrayImage(img2);
				img2.isMeshImg = true;
			}
			return img2;
		}

		///<summary>
        ///	以dstW, dstH缩放该图片。
        ///<summary>
		public static Image zoomImage(Image src, int srcW, int srcH, int desW, int desH, bool mesh = false)
		{
			if (src == null)
			{
				return null;
			}
			if (src.isRenderImg)
			{
				return null;
			}
			// New size = current size × des / src, with integer division. Example: width 200, srcW
			// 100, desW 50 gives 100. A srcW or srcH of 0 divides by zero.
			return zoomImage(src, src.getWidth() * desW / srcW, src.getHeight() * desH / srcH, mesh);
		}
		
		///<summary>
        ///	使图片作为渲染目标。
        ///<summary>
        public void changeToRenderImage(bool delimg = true)
		{
        	if(rtimg == null)
        	{
				// Blit copies the current Texture2D into a new render texture of the same size.
				// getWidth reads img here because isRenderImg is still false.
				rtimg = new RenderTexture(getWidth(), getHeight(), 0);
				Graphics.Blit(img, rtimg);
				if(delimg)
            	{
               		// With the default delimg of true, the Texture2D is dropped, so getARGB,
               		// setARGB, getBytes and the CPU draw path cannot be used afterwards.
               		img = null;
            	}
        	}
        	isRenderImg = true;
		}

		///<summary>
		/// 这个图片将作为渲染目标。
		///<summary>
		public YXGraphics getGraphics()
		{
			if (g == null)
			{
				// Drawing goes through the render texture, so this image is converted permanently
				// before the YXGraphics is bound to it.
				changeToRenderImage();
				g = new YXGraphics();
				g.rendimg = this;
			}
			return g;
		}
		
		///<summary>
        ///	拷贝img图片中的(x, y, width, height)这块图像到当前图片的(desx, desy)区域。
        ///	desWidth在用该图形时，先平移后缩放
        ///<summary>
		public void drawImageClip(Image img, int x, int y, int width, int height, int desx, int desy, 
        	int desWidth = -1, int desHeight = -1, int fillType = 0, bool apply = true)
		{
			// -1 means the destination size equals the source clip size.
			if (desWidth == -1)
			{
				desWidth = width;
			}
			if (desHeight == -1)
			{
				desHeight = height;
			}
			if (isRenderImg)
			{
				// On a render target the clip region of the source is drawn into the destination
				// rectangle, keeping the existing content.
				if (fillType == 0)	// 不放大图片
				{
					desWidth = Mathf.Min(width, desWidth);
					desHeight = Mathf.Min(height, desHeight);
				}
				Texture src = img.getImage();
				RenderTexture prev = RenderTexture.active;
				RenderTexture.active = getRenderImg();
				GL.PushMatrix();
				// The pixel matrix puts y=0 at the top, so the destination rect uses top-left
				// coordinates like the rest of this class.
				GL.LoadPixelMatrix(0, getWidth(), getHeight(), 0);
				// The UV rect flips the source clip into bottom-up texture space. Example: source
				// height 256, y 0, clip height 64 gives v 0.75 and height 0.25, which is the top
				// 64 rows.
				Graphics.DrawTexture(new Rect(desx, desy, desWidth, desHeight), src,
					new Rect(x / (float)src.width, (src.height - y - height) / (float)src.height,
					width / (float)src.width, height / (float)src.height), 0, 0, 0, 0);//将图片拷贝到渲染贴图上
				GL.PopMatrix();
				// Restores the previous active target, and the pushed matrix above is popped, so
				// the caller's rendering state is unchanged.
				RenderTexture.active = prev;
			}
			else
			{
				Image img2 = img;
	        	if (fillType == 0)	// 不放大图片
	        	{
	        		// When the destination is larger than the clip, the whole destination rect is
	        		// first cleared to transparent black. It is not applied yet because the copy
	        		// below applies.
	        		if(desWidth > width || desHeight > height)
	        		{
	        			Color[] ss0 = new Color[desWidth*desHeight];
	        			setARGB(ss0, desx, desy, desWidth, desHeight, 0, false);
	        		}
	        		desWidth = Mathf.Min(width,desWidth);
	        		desHeight = Mathf.Min(height,desHeight);
	        	}
	        	else if (fillType == 1)
	        	{
	        		// fillType 1 scales the whole source by the destination-to-clip ratio and
	        		// moves the clip origin to match, then copies 1:1. Example: width 50, desWidth
	        		// 100 gives a scale of 2, a 200-wide source becomes 400 and x 10 becomes 20.
	        		if(desWidth != width || desHeight != height)
	        		{
						float xscalse = desWidth / (float)width;
						float yscalse = desHeight / (float)height;
						int imgw1 = (int)(img.getWidth() * xscalse);
						int imgh1 = (int)(img.getHeight() * yscalse);
						x = (int)(x * xscalse);
						y = (int)(y * yscalse);
						//先将图片放大
						img2 = zoomImage(img, imgw1, imgh1, img.isMesh());  
	        		}
	        	}
	        	// These four clamps keep the copy inside both this image and the possibly zoomed
	        	// source. Other fillType values reach them without any earlier size change.
	        	if (desx + desWidth > getWidth())
	        	{
	        		desWidth = getWidth() - desx;
	        	}
	        	if (desy + desHeight > getHeight())
	        	{
	        		desHeight = getHeight() - desy;
	        	}
	        	if (x + desWidth > img2.getWidth())
	        	{
	        		desWidth = img2.getWidth() - x;
	        	}
	        	if (y + desHeight > img2.getHeight())
	        	{
	        		desHeight = img2.getHeight() - y;
	        	}
	        	Color[] ss = img2.getARGB(x, y, desWidth, desHeight, 0);
	        	setARGB(ss, desx, desy, desWidth, desHeight, 0, apply);
	        	// Only a temporary zoomed copy is disposed. zoomImage can return the source
	        	// itself, and that must survive.
	        	if (img2 != img)
	        	{
	        		img2.dispose();
	        	}
			}
        }
        
        ///<summary>
        ///	拷贝img图片中的(x, y, width, height)这块图像到当前图片的(desx, desy)区域。
        ///	desWidth在用该图形时，先平移后缩放
        ///<summary>
        public void drawImage(Image img, int x, int y, int width, int height, int desx, int desy, 
        	int desWidth = -1, int desHeight = -1, int fillType = 0, bool apply = true)
        {
        	drawImageClip(img, x, y, width, height, desx, desy, desWidth, desHeight, fillType, apply);
        }
		
        /// <summary>
        /// Expects meshImg to exist, so call it only on mesh images. camera defaults to
        /// YXGraphics.g.
        /// </summary>
        public void drawObject(float x, float y, float z = 0, string objectsName = null, bool setPos = true, int transform = 0, bool createObject = false, YXGraphics camera = null,
        	bool drawNow = false, bool onlyChange = false)
        {
			if (setPos)
			{
				pos = new Vector3(x, y, z);
			}
			if (camera == null)
			{
				camera = YXGraphics.g;
			}
			if (createObject)
			{
				// The first object-drawing call builds a hidden template object. Each Image then
				// instantiates its own active clone once and draws through it.
				if (meshImg.objMesh == null || meshImg.objMesh[0] == null)
				{
					meshImg.createGameobject(0, new Vector2(0f, 0f), (objectsName == null) ? null : (objectsName + "_father"));
					meshImg.objMesh[0].SetActive(false);
				}
				if (sp2dObject == null)
				{
					sp2dObject = GameObject.Instantiate(meshImg.objMesh[0]);
					sp2dObject.SetActive(true);
					if(objectsName != null)
					{
						sp2dObject.name = objectsName;
					}
				}
				// drawObjects is set only around this drawFrame call and then reset.
				meshImg.drawObjects = true;
				meshImg.drawFrame(camera, 0, x, y, z, transform, true, 
									drawNow, onlyChange, new Vector3(0f, 0f, 0f), false, sp2dObject, 0f);
				meshImg.drawObjects = false;
			}
			else
			{
				meshImg.drawFrame(camera, 0, x, y, z, transform, true, 
									drawNow, onlyChange, new Vector3(0f, 0f, 0f), false, null, 0f);
			}
        }
        public void runObject()
        {
        	if(sp2dObject != null)
			{
	        	// Does nothing until drawObject has created the clone. It redraws at the stored
	        	// pos without changing it.
	        	drawObject(pos.x, pos.y, pos.z, null, false, 0, true, null, true, true);
	        }
        }
        
        /**
        	返回该图片的生成的obejct。
        	objectsName 物体的名字。
        	如果同时调用这个drawObject方法，出来的唯一有地址偏移的图片是最后调用的图片。
        */
        public GameObject createObject(float x, float y, float z, string objectsName = null)
        {
			drawObject(x, y, z, objectsName, true, 0, true, null, true, true);
			// Calls setMeshArrayToNULL on the mesh between two identical drawObject calls, then
			// returns the clone made by the first call.
			meshImg.setMeshArrayToNULL();
			drawObject(x, y, z, objectsName, true, 0, true, null, true, true);
			return sp2dObject;
        }

		
		///<summary>
        ///	图片移动。
        ///<summary>
        public void moveTexture(float xoffset = 0, float yoffset = 0)
        {
            if(meshImg.material != null && meshImg.material[0] != null)
        	{
        		// The x offset is negated. Example: moveTexture(0.25, 0) sets the main texture
        		// offset to (-0.25, 0).
        		meshImg.material[0].SetTextureOffset("_MainTex",new Vector2(-xoffset, yoffset));
	     	}
        }
        
        ///<summary>
        ///	图片缩放。
        ///<summary>
        public void zoomTexture(float xscale = 1, float yscale = 1)
        {
        	if(meshImg.material != null && meshImg.material[0] != null)
        	{
        		// Tiling is the reciprocal of the scale, so xscale 2 gives tiling 0.5 and the
        		// texture looks twice as large. A scale of 0 gives infinite tiling.
        		meshImg.material[0].SetTextureScale("_MainTex",new Vector2(1/xscale, 1/yscale));
	     	}
        }
        
        ///<summary>
        ///	设置图片的锚点，返回值：是否设置成功。
        ///<summary>
        public bool setAnchor(Vector2 anchor)
        {
        	if(meshImg == null)
        	{
        		return false;
        	}
        	// Saves the current anchor of frame 0 first so that restoreAnchor can return to it.
        	oldAnchor = meshImg.getAnchor(0);
        	// The return value is the negation of meshImg.setAnchor's result. setAnchoring stores
        	// meshImg's own result, and restoreAnchor restores only when that result was true.
        	bool b = !meshImg.setAnchor(0, anchor);
        	setAnchoring = !b;
        	return b;
        }
        ///<summary>
        ///	恢复图片的锚点为之前的锚点。
        ///<summary>
        public void restoreAnchor()
        {
			if (meshImg == null)
        	{
        		return;
        	}
			if (setAnchoring)
			{
				// Clearing the flag makes a second restore do nothing.
				meshImg.setAnchor(0, oldAnchor);
				setAnchoring = false;
			}
        }
		
		///<summary>
        ///	为该图形设置一个新的shader，该shader会对其有影响。
        ///<summary>
        public void setShader(string shaderName, int isMirror = 0)
        {
            if (meshImg == null)
            {
                return;
            }
            meshImg.setShader(0, shaderName, isMirror);
        }
		
		/// <summary>
		/// Cache keyed by packer file path. Each value maps a sprite name to {x, y, width, height,
		/// page}.
		/// </summary>
		static Dictionary<string, Dictionary<string, int[]>> ImagePackerDictionary;
		
		public static void clearImagePackerDictionary()
		{
			if(ImagePackerDictionary != null)
			{
				ImagePackerDictionary.Clear();
			}
		}
		
		public static Dictionary<string, int[]> getDictionary(string imgPath)
		{
			if (ImagePackerDictionary == null)
			{
				ImagePackerDictionary = new Dictionary<string, Dictionary<string, int[]>>();
			}
			if (ImagePackerDictionary.ContainsKey(imgPath))
			{
				return ImagePackerDictionary[imgPath];
			}
			// A missing asset gives null without caching. A loaded asset is cached, even when it
			// parses to null.
			object wo = yxpublic.Resources_Load(imgPath, true, typeof(TextAsset));
			if (wo == null)
			{
				return null;
			}
			Dictionary<string, int[]> dic = null;
			if (wo is TextAsset)
			{
				dic = getDictionary(((TextAsset)wo).bytes);
			}
			else if (wo is byte[])
			{
				dic = getDictionary((byte[])wo);
			}
			ImagePackerDictionary.Add(imgPath, dic);
			return dic;
		}

		public static Dictionary<string, int[]> getDictionary(byte[] imgBytes)
		{
			InputStream ins = new InputStream(imgBytes);
			// Empty input gives null, not an empty dictionary.
			if (ins.available() <= 0)
			{
				ins.close();
				return null;
			}
			Dictionary<string, int[]> 词典 = new Dictionary<string, int[]>();
			while (ins.available() > 0)
			{
				// Each block holds: the page count from read(), two ints that are read and not
				// stored, then for each page an int entry count followed by that many entries of a
				// UTF name and four shorts.
				int n1 = ins.read();
				int w1 = ins.readInt();
				int h1 = ins.readInt();
				for (int i1 = 0; i1 < n1; i1++)
				{
					int n2 = ins.readInt();
					for (int i2 = 0; i2 < n2; i2++)
					{
						// The page index i1 is kept as the fifth element. A repeated name makes
						// Dictionary.Add throw.
						词典.Add(ins.readUTF(), new int[]
						{
							ins.readShort(),
							ins.readShort(),
							ins.readShort(),
							ins.readShort(),
							i1
						});
					}
				}
			}
			ins.close();
			return 词典;
		}
		
		public static Sprite createSprite(string path, string name)
		{
			Type type = typeof(Sprite);
			object[] ws = yxpublic.Resources_LoadAll(path, false, type);
			for (int i1 = 0; i1 < ws.Length; i1++)
			{
				// Requires the exact type Sprite and an exact name match. The first match wins.
				if (ws[i1].GetType() == type)
				{
					Sprite sp = (Sprite)ws[i1];
					if (sp != null && sp.name.Equals(name))
					{
						return sp;
					}
				}
			}
			return null;
		}
		
		///<summary>
        ///	根据给出的参数创建一个Sprite
        ///<summary>
		public static Sprite createSprite(string path, Vector2 anchor, string packerPath = null, float[] clip = null)
		{
			Sprite sprite = null;
			if (packerPath == null)
			{
				// By default the packer file is "allimg.bytes" in the same folder as path.
				packerPath = MathC.getFilePath(path) + "allimg.bytes";
			}
			// Anchor (0, 1) with no clip can use a Sprite asset as it is. Every other case builds
			// a sprite from a texture.
			if (anchor.x == 0 && anchor.y == 1 && clip == null)
			{
				sprite = yxpublic.Resources_Load(path, false, typeof(Sprite)) as Sprite;
			}
			if (sprite == null)
			{
				Texture2D tex = yxpublic.Resources_Load(path, false, typeof(Texture2D)) as Texture2D;
				if (tex == null)
				{
					string name = MathC.getFileNameNoExtend(path);
					string packerName = MathC.getFileNameNoExtend(packerPath);
					Dictionary<string, int[]> 词典 = getDictionary(packerPath);
					if (词典 != null)
					{
						if (词典.ContainsKey(name))
						{
							int[] ns = 词典[name];
							// The atlas page file is the packer name, plus "_page" when the page
							// is not 0, plus ".png". Example: page 0 gives "allimg.png" and page 2
							// gives "allimg_2.png".
							string path2 = (packerName + ((ns[4] != 0) ? ("_" + ns[4]) : string.Empty) + ".png");
							path2 = MathC.getFilePath(packerPath) + path2;
							tex = yxpublic.Resources_Load(path2, false, typeof(Texture2D)) as Texture2D;
							if (clip == null)
							{
								clip = new float[] { ns[0], ns[1], ns[2], ns[3] };
							}
							else
							{
								// A caller's clip is offset in place by the atlas position, while
								// its width and height are kept, so the array passed in is
								// modified.
								clip[0] = ns[0] + clip[0];
								clip[1] = ns[1] + clip[1];
							}
						}
						else
						{
							return null;
						}
					}
					else
					{
						return null;
					}
				}
				Rect r;
				if (clip == null)
				{
					r = new Rect(0,0,tex.width,tex.height);
				}
				else
				{
					// Flips the top-left clip into texture space. Example: texture height 1024, y
					// 100, height 50 gives a rect y of 874.
					r = new Rect(clip[0], tex.height - clip[1] - clip[3], clip[2], clip[3]);
				}
				// anchor becomes the sprite's pivot, which Sprite.Create takes as a fraction of
				// the rect.
				sprite = Sprite.Create(tex, r, anchor);
			}
			return sprite;
		}
		
		///<summary>
        ///	根据给出的Sprite参数创建一个GameObect
        ///<summary>
		public static GameObject createImageObject(Sprite sprite, float z = -15f, 
			string layerName = "YX2DGUI", int sortingOrder = 0, float width = -1, float height = -1, bool isZoomRate = false)
		{
			if (sprite == null)
			{
				return null;
			}
			GameObject go = new GameObject();
            SpriteRenderer render = go.AddComponent<SpriteRenderer>();
			render.sprite = sprite;
			render.sortingOrder = sortingOrder;
            // Sets z, layer and the base scale first, so the width and height factors below
            // multiply that base.
            initGameObjectSize(go, z, layerName);
            
            Vector3 scale = go.transform.localScale;
			// -1 leaves an axis alone. With isZoomRate the value is a direct factor; otherwise it
			// is a target size in sprite pixels. Example: width 200 on a 100-pixel sprite rect
			// doubles x.
			if (width != -1)
			{
				float xscale = 1;
				if (isZoomRate)
				{
					xscale = width;
				}
				else
				{
					xscale = width / render.sprite.textureRect.width;
				}
				scale.x *= xscale;
			}
			if (height != -1)
			{
				float yscale = 1;
				if (isZoomRate)
				{
					yscale = height;
				}
				else
				{
					yscale = height / render.sprite.textureRect.height;
				}
				scale.y *= yscale;
			}
			go.transform.localScale = scale;
            return go;
		}
		
		///<summary>
        ///	根据给出的参数创建一个GameObect
        ///<summary>
		public static GameObject createImageObject(string path, Vector2 anchor, string packerPath = null, float[] clip = null, 
			float z = -15f, 
			string layerName = "YX2DGUI", int sortingOrder = 0, float width = -1, float height = -1, bool isZoomRate = false)
		{
			Sprite sprite = createSprite(path, anchor, packerPath, clip);
			if (sprite == null)
			{
				return null;
			}
			GameObject go = createImageObject(sprite, z, layerName, sortingOrder, width, height, isZoomRate);
			return go;
		}
		
		public static GameObject createImageObject(string path, string name, float z = -15f,
			string layerName = "YX2DGUI", int sortingOrder = 0, float width = -1, float height = -1, bool isZoomRate = false)
		{
			Sprite sprite = createSprite(path, name);
			if (sprite == null)
			{
				return null;
			}
			GameObject go = createImageObject(sprite, z, layerName, sortingOrder, width, height, isZoomRate);
			return go;
		}
		
		///<summary>
        ///	根据给出的参数创建一个GameObect
        ///<summary>
		public static GameObject createImageObject(string path)
		{
			// Uses a top-left anchor (0, 1), the default packer, no clip and z -15, so a plain
			// Sprite asset can be loaded directly.
			return createImageObject(path, new Vector2(0, 1), null, null, -15f);//新建图片
		}

		///<summary>
        ///	根据给出的参数初始化一个GameObect
        ///<summary>
		public static void initGameObjectSize(GameObject gos, float z = -9f, string layerName = "YX2DGUI")
		{
	        // The default z here is -9, while the createImageObject overloads pass their own z,
	        // -15 by default.
	        Vector3 vv = gos.transform.position;
	        vv.z = z;
	        gos.transform.position = vv;
	        MathC.setLayer(gos, MathC.getNameToLayer(layerName));
        	// Replaces localScale with the scale TransformSizeFromScreenToWorld gives for a 1×1
        	// size, so any earlier scale is discarded.
        	gos.transform.localScale = YXMeshArray.TransformSizeFromScreenToWorld(null, new Vector2(1, 1), true);
		}
    }
}
