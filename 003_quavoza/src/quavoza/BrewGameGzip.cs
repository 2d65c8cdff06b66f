/*
 * Loads a whole byte source into memory, optionally inflates it, and then serves sequential reads
 * of bytes, shorts, ints, UTF-8 strings and 2-D tables from it. The first source byte is a flag: 1
 * means the remaining bytes go through GZIP.decode, and any other value means they are used as
 * they are. start must run before any read, because it creates the bis stream that every read goes
 * through. availableLength is decremented alongside each read so the typed readers stop at the end
 * of the payload, and reset rewinds both.
 */
using System;

namespace quavoza
{
	// 支持gzip压缩,压缩完以后并使用BYTELIST的效果


	public class BrewGameGzip
	{
		/// <summary>
		/// The payload reads come from: the bytes after the flag byte, or their inflated form.
		/// </summary>
		public byte[] datas;
		/// <summary>
		/// Collects the raw source while start reads it, then holds the payload that reset restores
		/// datas from.
		/// </summary>
		internal byte[] tempdatas;
		internal int totalLength;	// 当前指针剩余数据总长度
		internal int availableLength;	// 当前指针剩余长度
		internal InputStream bis;

		public BrewGameGzip ()
		{
		}

		public  virtual void start (byte[] mpafileData)
		{
			InputStream inResourceAsStream = new InputStream (mpafileData);
			if (inResourceAsStream != null) {
				byte[] bytedata = new byte[1024];
				int lentemp = 0;
				try {
					while ((lentemp = inResourceAsStream.read (bytedata)) > 0) {
						byte[] tempbyte = bytedata;
						// A short final chunk is trimmed to its real length, so tempdatas ends up
						// holding exactly the source bytes.
						if(lentemp<bytedata.Length){
							tempbyte = new byte[lentemp];
							Array.Copy(bytedata,0,tempbyte,0,lentemp);
						}
						// tempdatas is not cleared first, so a second start on the same instance
						// appends to what an earlier call loaded.
						tempdatas = ArrayOp.updataArray (tempbyte, tempdatas);
					}
				
				} catch (System.IO.IOException e) {
				}
				try {
					if (tempdatas != null) {
						// The flag byte is left out. Example: a source {0, a, b, c, d} leaves
						// datas {a, b, c, d} with 4 bytes available.
						totalLength = availableLength = tempdatas.Length - 1;
						datas = new  byte[totalLength];
						Array.Copy (tempdatas, 1, datas, 0, totalLength);
						// If GZIP.decode throws, the catch below takes the exception and bis is
						// not created.
						if (tempdatas [0] == 1) {
							byte[] gzipdatas = 	GZIP.decode (datas);
							totalLength = availableLength = gzipdatas.Length;
							datas = tempdatas = gzipdatas;
						} else {
							tempdatas = null;
							tempdatas = datas;
						}
						bis = new InputStream (datas);
					}
				} catch (System.Exception e) {
				}
			}

			if (inResourceAsStream != null) {
				try {
					inResourceAsStream.Close ();
				} catch (Exception e) {
				}
			}
		}

		public  virtual void start (string mapfileName, string a1s = null)
		{
			// Works like the byte-array overload, reading from the stream MathS.getStream returns;
			// a null stream leaves nothing loaded.
			InputStream inResourceAsStream = MathS.getStream(mapfileName,a1s);
			if (inResourceAsStream != null) {
				byte[] bytedata = new byte[1024];
				int lentemp = 0;
				try {
					while ((lentemp = inResourceAsStream.read (bytedata)) > 0) {
						byte[] tempbyte = bytedata;
						if(lentemp<bytedata.Length){
							tempbyte = new byte[lentemp];
							Array.Copy(bytedata,0,tempbyte,0,lentemp);
						}
						tempdatas = ArrayOp.updataArray (tempbyte, tempdatas);
					}
					
				} catch (System.IO.IOException e) {
				}
				try {
					if (tempdatas != null) {
						totalLength = availableLength = tempdatas.Length - 1;
						datas = new  byte[totalLength];
						Array.Copy (tempdatas, 1, datas, 0, totalLength);
						if (tempdatas [0] == 1) {
							byte[] gzipdatas = 	GZIP.decode (datas);
							totalLength = availableLength = gzipdatas.Length;
							datas = tempdatas = gzipdatas;
						} else {
							tempdatas = null;
							tempdatas = datas;
						}
						bis = new InputStream (datas);
					}
				} catch (System.Exception e) {
				}
			}

			if (inResourceAsStream != null) {
				try {
					inResourceAsStream.Close ();
				} catch (Exception e) {
				}
			}
		}

		public  virtual void end ()
		{
			if (bis != null) {
				try {
					bis.Close ();
				} catch (System.IO.IOException e) {
				}
			}
		}
		/// <summary>
		/// Closes bis and opens a new stream over the payload, so reading restarts at its first
		/// byte with totalLength available.
		/// </summary>
		public virtual void reset ()
		{
			datas = tempdatas;
			availableLength = totalLength;
			end ();
			bis = new InputStream (datas);
		}
		// 接下来是一些读取数据的函数
		public virtual int AvailableLength {
			get {
				return availableLength;
			}
		}

		public int getAvailableLength ()
		{
			return availableLength;
		}

		public virtual string readUTF ()
		{
			// At least 4 bytes must remain before the 2-byte length prefix is read; if fewer than
			// len bytes follow, null is returned with the prefix already consumed. Decoding throws
			// on invalid UTF-8.
			if (availableLength-4 < 0) {
				return null;
			}
			int len = readShort ();
			if (availableLength-len < 0) {

				return null;
			}
			byte[] tempByte = new byte[len];
			read (tempByte, 0, len);
			System.Text.UTF8Encoding utf8 = new System.Text.UTF8Encoding(false, true);
			return  utf8.GetString (tempByte, 0, tempByte.Length);
		}



		// 读取字节
		public virtual int read (byte[] t, int off, int len)
		{
			// off is a count of stream bytes skipped first, not an offset into t; bytes are always
			// stored from t[0].
			skip (off);
			// -1 means everything that remains; a larger len is cut to what remains and, in the
			// loop, to t.Length. The result is -1 when nothing can be read, otherwise the number
			// of bytes stored.
			if (len == -1) {
				len = availableLength;
			} else {
				if (len > availableLength) {
					len = availableLength;
				}
			}
			int count = len;
			if (count <= 0) {
				return -1;
			}
			if (t.Length < len)
				count = t.Length;
			int i = 0;
			for (; i < len && i < t.Length; i++) {
				if (availableLength <= 0) {
					break;
				}
				t [i] = (byte)read ();
			}
			if (availableLength < 0)
				availableLength = 0;
			return i;
		}

		public virtual int skip (int skips)
		{
			if (skips == 0) {
				return 0;
			}
			if (skips >= availableLength) {
				bis.skip (availableLength);
				int temp = availableLength;
				availableLength = 0;
				return temp;
			} else {
				
				bis.skip (skips);
				availableLength -= skips;
				return skips;
			}
		}

		public virtual int read ()
		{
			// At the end this returns 0, not -1, so a zero byte and end of data look the same;
			// readInt and readShort likewise return 0 without consuming.
			if (availableLength <= 0) {
				return 0;
			}
			int i = bis.read ();
			availableLength--;
			return i;
		}

		public virtual int readInt ()
		{
			if (availableLength-4 < 0) {
				return 0;
			}
			int ts = bis.readInt ();
			availableLength -= 4;
			return ts;
		}

		public virtual short readShort ()
		{
			if (availableLength-2 < 0) {
				return 0;
			}
			short ts = bis.readShort ();
			availableLength -= 2;
			return ts;
		}

		public virtual short[][] readData16 (int mapTotalRow,int mapTotalLine)
		{
			// One leading byte is read before the table, then mapTotalRow rows of mapTotalLine
			// values each, row by row.
			int type = read ();
			if (type != -1) {
				short[][] data = new short[mapTotalRow][];
				for (int i = 0; i < mapTotalRow; i++) {
					data [i] = new short[mapTotalLine];
				}
				short[][] layer = data;
				for (int y = 0; y < mapTotalRow; y++) {
					for (int x = 0; x < mapTotalLine; x++) {
						layer [y] [x] =readShort();
					}
				}
				return layer;
			} else {
				return null;
			}
		}

		public virtual sbyte[][] readData8 (int mapTotalRow,int mapTotalLine)
		{

			int type = read ();
			if (type != -1) {

				sbyte[][] data = new sbyte[mapTotalRow][];
				for (int i = 0; i < mapTotalRow; i++) {
					data [i] = new sbyte[mapTotalLine];
				}
				sbyte[][] layer = data;
				for (int y = 0; y < mapTotalRow; y++) {
					for (int x = 0; x < mapTotalLine; x++) {
						// The byte is reinterpreted as signed, so a read value of 255 becomes -1.
						layer [y] [x] = (sbyte)read();
					}
				}
				return layer;
			} else {
				return null;
			}
		}


	}
}
