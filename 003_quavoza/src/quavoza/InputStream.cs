/*
 * Wraps a byte source (a memory stream, a byte or sbyte array, a local file, a Unity Resources
 * asset or a WWW download) in a BinaryReader, and decodes big-endian integers, length-prefixed
 * UTF-8 strings, fixed-point floats and Unity value types from it. The path constructor picks a
 * folder type from the path prefix and resolves the path through yxpublic.getPath. It then either
 * opens the data at once or, for StreamingAssets and http sources, only records the path so that
 * the start coroutine can later download it and rebuild the reader from the bytes. All typed reads
 * share one reader position, so callers must read fields in exactly the order they were written.
 * Static helpers read whole files, send form posts and gets, and split file names from paths.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Text;
using System;
using System.Net.Sockets;
using ICSharpCode.SharpZipLib.GZip;
using System.Collections.Generic;


namespace quavoza
{
    public class InputStream
    {
        /// <summary>
        /// Set to false only while a WWW load started automatically by the path constructor is
        /// pending; start sets it back to true once the downloaded bytes are loaded.
        /// </summary>
        public  bool isCreateed = true;

        //-----------------------------------------------
     

        public MemoryStream m_Stream = null;
        /// <summary>
        /// init creates this without a byte order mark and with throwOnInvalidBytes set, so
        /// malformed UTF-8 makes GetString throw instead of inserting replacement characters.
        /// </summary>
        public UTF8Encoding utf8;

        /// <summary>
        /// Eight-byte scratch buffer shared by readShort, readInt and readLong, sized for the
        /// longest fixed-size read.
        /// </summary>
        private byte[] utfctemp;
        public BinaryReader reader = null;
        /// <summary>
        /// Both lengths are set to the stream length whenever a reader is made; available()
        /// recomputes availableLength from the current position.
        /// </summary>
        private long totalLength;
        private long availableLength;

            
        /// <summary>
        /// True only for StreamingAssets and http sources; start and startwww do nothing unless it
        /// is set, and wwwfilePath holds the resolved path they download.
        /// </summary>
        public bool iswwwReadFile = false;
        private string wwwfilePath;//www读取文件时的路径

        /// <summary>
        /// Holds the finished request from startwww so getwww can return it.
        /// </summary>
        private  WWW wwwtemp;

        //读字节进来
        public InputStream(MemoryStream m_Stream1)
        {
            // init runs first so readUTF and the integer readers have their encoding and scratch
            // buffer.
            init();
            m_Stream = m_Stream1;
            reader = new BinaryReader(m_Stream);
			// Length covers the whole stream regardless of its current position, so available() is
			// the figure that accounts for bytes already consumed.
			availableLength=totalLength = reader.BaseStream.Length;

        }


            /// <summary>
            /// 尽量不用
            /// </summary>
            /// <param name="buffer"></param>
        public InputStream(byte[] buffer)
        {

            InputStream1(buffer);
        }

        public InputStream(sbyte[] buffer)
        {

            // The signed bytes are converted by yxpublic.sbyteToByte, then set up the same way as
            // the byte array constructor.
            byte[] tem = yxpublic.sbyteToByte(buffer);
            InputStream1(tem);
        }
            /// <summary>
            /// 读取客户端的文件
            /// </summary>
            /// <param name="fileName"></param>
            /// <param name="useWWW">非0 为使用www读取文件</param>
            /// <param name="extendsName">文件扩展名 如果为null，则auto</param>
        public InputStream(string fileName, int useWWW = 0, string extendsName=null)
        {
           
            // The prefix picks the folder type; a path that matches none of the four prefixes
            // falls through to MORE_FILE.
            if (fileName.StartsWith("http://"))
            {
                InputStream1(fileName, (int)yxpublic.FolderType.URL_FILE, 0, extendsName);
            }
            else if (fileName.StartsWith("Resources/"))
            {
                InputStream1(fileName, (int)yxpublic.FolderType.Resources_FILE, 0, extendsName);
            }
            else if (fileName.StartsWith("persistentDataPath/"))
            {
                InputStream1(fileName, (int)yxpublic.FolderType.RW_FILE, 0, extendsName);
            }
            else if(fileName.StartsWith("StreamingAssets/"))
            {
                if (yxpublic.isPcPlatform())
                {
                    // On PC, StreamingAssets is read from disk as RRO_FILE unless useWWW is
                    // nonzero; useWWW 2 also starts the download at once. Other platforms always
                    // treat it as a WWW source with useWWW 0, so the caller must run start itself.
                    int folderType = useWWW != 0 ? (int)yxpublic.FolderType.STREAMING_FILE : (int)yxpublic.FolderType.RRO_FILE;
                    InputStream1(fileName, folderType, useWWW, extendsName);
                }
                else
                {
                    InputStream1(fileName, (int)yxpublic.FolderType.STREAMING_FILE, 0, extendsName);
                }
            }
            else
            {
                InputStream1(fileName, (int)yxpublic.FolderType.MORE_FILE, 0, extendsName);
            }
           
          
        }

            /// <param name="fileName"></param>
            /// <param name="FolderType"></param>
            /// <param name="useWWW"></param>
            /// <param name="extendsName1">文件扩展名 如果为null，则auto</param>
        private void InputStream1(string fileName,int FolderType,int useWWW = 0, string extendsName1 = null)
        {
           
            string path = yxpublic.getPath(fileName, (int)FolderType, true, useWWW);
            if (FolderType== (int)yxpublic.FolderType.Resources_FILE)//从资源文件读取，只能读取bundles app  引起环境异步所以我们不从这里读
            {
                
                string ext = getFileName(fileName);
                int index = ext.LastIndexOf(".");
                string extdd = null;
                // Without an explicit extension the file name's suffix is used, so
                // "cfg/item.bytes" gives ".bytes". An explicit extension is accepted only when it
                // equals yxpublic.hzbytes. If neither applies, nothing is loaded and reader stays
                // null.
                if (extendsName1 == null && index != -1)//根据后缀读取
                {
                    extdd = ext.Substring(index);
                }
                else if (extendsName1 != null && extendsName1.Equals(yxpublic.hzbytes))
                {
                    extdd = extendsName1;
                }
                if (extdd != null)
                {                  
                    object o= yxpublic.Resources_Load(path, extdd, typeof(TextAsset), false);                    
                    // Resources_Load may return raw bytes or a TextAsset; either way the bytes go
                    // into a fresh memory stream, and a null asset leaves reader null.
                    if (o is byte[])
                    {                      
                        InputStream1((byte[])o);
                    }
                    else
                    {
                        TextAsset tt = (TextAsset)o;
                        if (tt != null && tt.bytes != null)
                        {
                            InputStream1(tt.bytes);
                        }
                    }
                }
            }
            else if (FolderType == (int)yxpublic.FolderType.STREAMING_FILE|| FolderType == (int)yxpublic.FolderType.URL_FILE)
            {
                iswwwReadFile = true;
                wwwfilePath = path;
               
                // With useWWW 2 the download runs immediately on YXCanvas.canvas. For any other
                // value only the path is stored, and the caller must run start or startwww.
                if (useWWW == 2)
                {
                    isCreateed = false;
                    YXCanvas.canvas.StartCoroutine(start(false, 0));
                }
            }
            else
            {
                init();
           
                try
                {
					if (File.Exists(path))
					{

						// FileShare.ReadWrite allows opening a file that another handle is
						// writing; reader owns the FileStream and Close releases it.
						FileStream f = File.Open(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);

					    reader = new BinaryReader(f);
						availableLength=totalLength = reader.BaseStream.Length;
					}
					else
					{
						// A missing file gives zero lengths but leaves reader null, so available()
						// reports 0.
						availableLength=totalLength = 0;
					}

                
                }
                catch(System.IO.FileNotFoundException)
                {
					availableLength=totalLength = 0;                 
					
                }
             
            }
         
       
        }


        /// <summary>
        ///www读取 
        /// </summary>
        /// <param name="fromCache">是否从缓冲中读取</param>
        /// <param name="version">缓冲版本 使用于 WWW.LoadFromCacheOrDownload(url,version</param>
        /// <returns></returns>
        public IEnumerator start(bool fromCache, int version,bool[] state=null, AssetBundle[] abs = null)
        {
            //如果是文件，www 能读取
            if (iswwwReadFile)
            {
                
          
                WWW www;
            
                // fromCache uses LoadFromCacheOrDownload keyed by version; otherwise a plain
                // request is made for wwwfilePath.
                if (!fromCache)
                {
                    www = new WWW(wwwfilePath);
             
                }
                else
                {
                    www= WWW.LoadFromCacheOrDownload(wwwfilePath,version); 
               
                }
                yield return www;
                try
                {
                    // When the caller passes an array, abs[0] receives the asset bundle; any
                    // exception from this is ignored so the byte load still proceeds.
                    if (abs != null&& abs.Length>0)
                    {
                        abs[0] = www.assetBundle;
                    }
      
      
                }
                catch (System.Exception)
                {
                }

                // The downloaded bytes replace m_Stream and reader through InputStream1, so reads
                // must wait until state[0] or isCreateed is true.
                byte[] bytes = www.bytes;
                if (bytes != null)
                {
                    //初始化数据
                    InputStream1(bytes);
                    
                }
                // state[0] is set even when bytes was null, so it signals completion, not success.
                if (state!=null)
                {
                    state[0]=true;
                }
                isCreateed = true;
            }
        }
        /// <summary>
        /// 只有无回调时提供给其他读取
        /// </summary>
        /// <param name="fromCache"></param>
        /// <param name="version"></param>
        /// <returns></returns>
        public IEnumerator startwww(bool fromCache, int version)
        {
            //如果是文件，www 能读取
            if (iswwwReadFile)
            {
                

                WWW www;
           
                if (!fromCache)
                {
                    www = new WWW(wwwfilePath);
    
                }
                else
                {
                    www = WWW.LoadFromCacheOrDownload(wwwfilePath, version);

                
                }
                yield return www;
                // Unlike start, this leaves reader untouched; the result is reachable only through
                // getwww, which returns null until the coroutine finishes.
                wwwtemp = www;
            }
        }
        /// <summary>
        /// 只有无回调时提供给其他读取
        /// </summary>
        /// <returns></returns>
        public WWW getwww()
        {
            return wwwtemp;
        }

        private   void InputStream1(byte[] tt)
        {
                  
            // init also renews the encoding and scratch buffer for each new byte source.
            init();  
            m_Stream =new MemoryStream(tt);          
            reader = new BinaryReader(m_Stream);
			availableLength=totalLength=reader.BaseStream.Length;
                      
        }

        private void init()
        {
            utf8 = new UTF8Encoding(false, true);
            utfctemp = new byte[8];
        }

        public string readUTF()
        {

            // Strings are a two-byte big-endian length followed by that many UTF-8 bytes. Because
            // the length is a short, prefixes above 32767 come out negative and ReadBytes throws
            // on a negative count. Invalid UTF-8 is caught and yields null.
            short v =this.readShort();
            string result=null;
            byte[] buf=reader.ReadBytes(v);
            try
            {
                
                result = (utf8.GetString(buf, 0, buf.Length));
            }
            catch (System.Exception)
            {
            }

            return result;

        }
        	public string readUTF(byte[] utf)
		{
			
			
			// Decodes a caller-supplied buffer with the same strict encoding but without a catch,
			// so malformed bytes throw here.
			string 	result = (utf8.GetString(utf, 0, utf.Length));
			
			
			return result;
		}


        public short readShort()
        {
            reader.Read(utfctemp, 0, 2);
            // Two bytes are combined big-endian and cast down; FF FF gives 65535, which the cast
            // to short turns into -1.
            long tt=bytesToLong(utfctemp, 2, true);
            return  (short)tt;
        }

        public bool readBoolean()
        {
            // Only a byte equal to 1 reads as true; 0 and every other value read as false.
            return reader.ReadByte() == 1;
        }

        public int readInt()
        {
            reader.Read(utfctemp, 0, 4);
            // Four bytes big-endian: 00 00 01 00 gives 256, and the cast to int restores the sign
            // of values whose top bit is set.
            long tt=bytesToLong(utfctemp, 4, true);
            return (int)tt;
        }

        public long readLong()
        {
            // All eight bytes fill the long, so the high bit of the first byte becomes the sign
            // directly.
            reader.Read(utfctemp, 0, 8);
            long tt= bytesToLong(utfctemp, 8, true);
            return tt;
         
        }

        public float readFloat()
        {
            // Floats are stored as fixed point, an eight-byte value divided by 10000, so 12345
            // reads as 1.2345.
            float f = readLong() / 10000f;
            return f;
        }

        public Vector2 readVector2()
        {
            // C# evaluates arguments left to right, so components are consumed in stream order x,
            // y, z; the other vector and color readers rely on the same rule.
            Vector2 tt = new Vector2(readFloat(), readFloat());
            return tt;
        }
        public Vector3 readVector3()
        {
            Vector3 tt = new Vector3(readFloat(), readFloat(), readFloat());
            return tt;
        }

        public Vector4 readVector4()
        {
            Vector4 tt = new Vector4(readFloat(), readFloat(), readFloat(), readFloat());
            return tt;
        }

        public Color readColor()
        {
            Color tt = new Color(readFloat(), readFloat(), readFloat(), readFloat());

            return tt;
        }

        public  Quaternion readQuaternion()
        {
            // The stream holds three Euler angles in degrees, not four quaternion components.
            Quaternion quat = Quaternion.identity;
            quat.eulerAngles = readVector3();
            return quat;
        }
        public Matrix4x4 readMatrix4x4()
        {
            // Sixteen floats in row order: m00 to m03 first, then rows 1, 2 and 3.
            Matrix4x4 tt = Matrix4x4.identity;
            tt.m00 = readFloat();
            tt.m01 = readFloat();
            tt.m02 = readFloat();
            tt.m03 = readFloat();
            tt.m10 = readFloat();
            tt.m11 = readFloat();
            tt.m12 = readFloat();
            tt.m13 = readFloat();
            tt.m20 = readFloat();
            tt.m21 = readFloat();
            tt.m22 = readFloat();
            tt.m23 = readFloat();
            tt.m30 = readFloat();
            tt.m31 = readFloat();
            tt.m32 = readFloat();
            tt.m33 = readFloat();
            return tt;
        }

        public Bounds readBounds()
        {
            // Fifteen floats are always consumed in this order. Unity's Bounds setters recompute
            // related fields, so the later max, min and size assignments reshape the box set by
            // center and extents.
            Bounds tt = new Bounds();
            tt.center = readVector3();
            tt.extents = readVector3();
            tt.max = readVector3();
            tt.min = readVector3();
            tt.size = readVector3();
            return tt;
        }

        /// <param name="prefabName">输出prefab名称</param>
        /// <param name="assembly">scripts</param>
        /// <returns></returns>
        public GameObject readGameObject(ref string prefabName, System.Reflection.Assembly[] assembly)
        {
            // A record starts with the prefab path, which is also returned through prefabName.
            prefabName = readUTF();
            GameObject go = null;

            // Only in the editor is the prefab at prefabName instantiated through yxpublic;
            // elsewhere, or if loading fails, an empty GameObject stands in.
            if (yxpublic.isUnityEditor())
            {
                UnityEngine.Object prefab = (UnityEngine.Object)yxpublic.LoadMainAssetAtPath(prefabName);
                if (prefab != null)
                {
                    UnityEngine.Object target = yxpublic.InstantiatePrefab(prefab);
                    go = (GameObject)target;
                }

                if (go == null)
                    go = new GameObject();
            }
            else
            {
                go = new GameObject();
            }
     
            // A flag, then a count, then that many component type names.
            bool haveChild=readBoolean();
			if(haveChild)
			{
				int childCount=	readInt();
				for (int i = 0; i < childCount; i++)
				{
                    string name = readUTF();
				
					// Names are resolved against the given assemblies; unresolved names are
					// skipped, and a component already present, for example from the prefab, is
					// not added again.
					Type type =  MathS.GetType(name,assembly);
					
					if(type!=null)
					{
						Component tt=go.GetComponent(type);
				
					 	if(tt==null)
					 	{
						
						
							go.AddComponent(type);
						
				 	 	}
					
					}
				}
			}
            // The remaining fields follow in fixed order: name, tag, layer, static flag, position,
            // Euler rotation and scale. Unity throws if the tag is not defined in the project.
            go.name = readUTF();
            go.tag = readUTF();
            go.layer = readInt();
            go.isStatic = readBoolean();
            go.transform.position = readVector3();
            // Rotation uses the same three-angle layout as readQuaternion.
            go.transform.rotation = Quaternion.Euler(readVector3());
            go.transform.localScale = readVector3();
        
            return go;
        }

        public byte readByte()
        {
            return reader.ReadByte();
        }
        public int read(byte[] bytes)
        {
            // Returns the count actually read, which can be less than bytes.Length near the end.
            return reader.Read(bytes, 0, bytes.Length);
        }

        public static byte[] readFile(string path)
        {
            if (File.Exists(path))
            {

                // Opens the file from position 0, so the array holds the whole file; a missing
                // file returns null.
                FileStream f = File.Open(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                BinaryReader r =new BinaryReader(f);
                long availableLength = r.BaseStream.Length- r.BaseStream.Position;
                byte[] temp = new byte[availableLength];
                r.Read(temp, 0, temp.Length);
                if (r != null)
                {
                    r.Close();
                }
                return temp;
            

            }
            else
            {
                return null;
            }
        }
        public int read(byte[] bytes, int offset, int length)
        {
            // offset is skipped in the stream, not used as an index into bytes; data always lands
            // from bytes[0], so length must not exceed bytes.Length.
            skip(offset);
            return reader.Read(bytes, 0, length);
        }
        public int read()
        {
            // Returns 0 to 255; ReadByte throws EndOfStreamException at the end rather than
            // returning -1.
            return reader.ReadByte();
        }

           //字节数组转long
         public static long bytesToLong(byte[] bytesInteger, int bytesIntegerTotal, bool inverse)
        {

            // With inverse true the first byte is most significant: for 01 02 with a total of 2,
            // i=0 takes bytes[1]=0x02 at shift 0 and i=1 takes bytes[0]=0x01 at shift 8, giving
            // 258. With inverse false the first byte is least significant. The 0xFF mask keeps
            // each byte unsigned.
            long longs = 0;
            for (int i = 0; i < bytesIntegerTotal; i++)
            {
                long temp = 0;
                temp |= (bytesInteger[inverse ? (bytesIntegerTotal - 1 - i) : i] & 0xFF);
                longs |= (temp << (i * 8));
            }

            return longs;
        }

        public long available()
        {
            
             if(reader==null)
            {
                return 0;
            }

            // Remaining bytes are measured from the current position, so the value shrinks as
            // reads advance.
            availableLength = reader.BaseStream.Length- reader.BaseStream.Position;
            return availableLength;
        }

        public long total()
        {
            // Whole stream length, independent of how much has been read.
            return reader.BaseStream.Length;
        }

        public void Close()
        {
           
            // Closing the BinaryReader also closes its base stream; m_Stream is then closed for
            // the memory-stream sources.
            if(reader!=null)
            {
                
                reader.Close();
            
            }
            if ( m_Stream!=null)
            {
                
                 m_Stream.Close();
            }
        }
        public void close()
        {
            Close();
        }

        		/// <summary> 
		/// 跳跃过几个字节
		/// </summary>
		/// <param name="skips">跳动个数</param>
		/// <returns> 已经消耗的数量</returns> 
		/// <exception cref="System.Exception"> </exception>  
		public long skip(int skips)
		{
			// The consumed count comes from available() before and after, so skipping 5 with 3
			// bytes left returns 3, because ReadBytes stops at the end of the stream.
			if (skips == 0)
			{
				return 0;
			}
		
		
			long p =  available();
			reader.ReadBytes(skips);
			p -= available();
			return p;
		
		}
		
		/// <summary> 
		/// 获取buf
		/// </summary>
		/// <param name="skips">跳跃个数</param>
		/// <returns> 目标字节数组</returns> 
		/// <exception cref="System.Exception"> </exception>  
		public  byte[] getBytes(int skips=0)
		{
			
			if (skips != 0)
			{
				skip(skips);
			}

			// Sized to the bytes remaining after the optional skip; returns an empty array when
			// nothing is left.
			byte[] b = new byte[available()];
			if (b!=null&& b.Length>0)
			{
				
				read(b);
			}
			return b;
		}

        public static void post(MonoBehaviour mb,string url, string[][] table )
        {
            Dictionary<string, string> post = new Dictionary<string, string>();
            // Each row gives the key at [0] and the value at [1]; a duplicate key makes
            // Dictionary.Add throw before any request starts.
            for (int i = 0; i < table.Length; i++)
            {
                post.Add(table[i][0], table[i][1]);
            }
            mb.StartCoroutine(POST(url,post));
        }

        public   static IEnumerator POST(string url, Dictionary<string, string> post)
        {
            WWWForm form = new WWWForm();
            foreach (KeyValuePair<string, string> post_arg in post)
            {
                form.AddField(post_arg.Key, post_arg.Value);
            }
            // A WWW built with a form sends a POST; the outcome is only logged.
            WWW www = new WWW(url, form);
            yield return www;
            if (www.error != null)
            {
                Debuger.Log("error is :" + www.error, Debuger.USER.caixiong);
            }
            else
            {
                Debuger.Log("request ok : " + www.text, Debuger.USER.caixiong);

            }
        }

        public   static IEnumerator GET(string url)
        {
            // The response is only logged, never returned to the caller.
            WWW www = new WWW(url);
            yield return www;
            if (www.error != null)
            {
                Debuger.Log("error is :" + www.error, Debuger.USER.caixiong);
            }
            else
            {
                Debuger.Log("request ok : " + www.text, Debuger.USER.caixiong);

            }
        }


        public  static string getFileName(string filePath)
        {
            if (filePath == null)
            {
                return null;
            }

          
            // Whichever separator comes later wins, so "a/b\\c.txt" gives "c.txt"; with no
            // separator the index is -1, Substring starts at 0 and the path is returned whole.
            int index = filePath.LastIndexOf("/");
            int index2 = filePath.LastIndexOf("\\");
           
            index = Math.Max(index, index2);
            string filename=null;
            if (index == -1)
            {
                filename = filePath.Substring(index + 1, filePath.Length- (index + 1));
            }
            else
            {
                filename = filePath.Substring(index + 1, filePath.Length - (index + 1));
            }
            return filename;
        }

    }
}
