/*
 * Encodes bool, byte, short, int and long arrays of one to three levels, plus strings, into
 * self-describing binary records, decodes them back, and packs many records into an indexed image
 * whose entries can be read one at a time. Each record starts with a 4-byte total length, a type
 * code from getTypeIndex and an element width from sizeof_Renamed; nested levels add counts and
 * per-row lengths. saveArrayToByteArray(Vector, ...) writes a sortIndex record, a posIndex record
 * and then the entries, each optionally gzip-compressed. The index-taking loadArrayFromByteArray
 * overloads read those two records first, then seek forward through the entries to decode only the
 * requested keys. The static isSign, lixiang and strType settings are shared by every call, and
 * writer and reader must agree on lixiang and strType.
 */
using ICSharpCode.SharpZipLib.GZip;
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;

namespace quavoza
{
	/// <summary>
	/// 字节流转换工具类
	/// </summary>
	public class YXConversion
	{
		/// <summary>
		/// Process-wide switch used only when decoding: with true, type codes 11, 21 and 31 come
		/// back as sbyte arrays, otherwise as byte arrays. The stored bytes are identical either
		/// way, and changing it affects every later read, including reads of files already written.
		/// </summary>
		private static bool isSign = true;

		/// <summary>
		/// Terminator appended to every string before it is encoded. On decode, modifyutfbytes
		/// strips all trailing zero bytes, so the terminator disappears again, together with any
		/// NUL characters the string itself ended with.
		/// </summary>
		public const string weibiaoji = "\0";

		/// <summary>
		/// Byte-order flag passed as inverse to intToBytes and bytesToInt throughout the record
		/// format. With true the most significant byte comes first, so 258 in four bytes is 00 00
		/// 01 02. Data must be read with the same setting it was written with.
		/// </summary>
		public static bool lixiang = true;

		/// <summary>
		/// Encoding name used by stringToBytes and bytesToString, so strings are decoded correctly
		/// only when they are read back under the same value they were written with.
		/// </summary>
		public static string strType="UTF-8";
		/// <summary>
		/// Marshals structObj into its unmanaged layout through a temporary HGlobal buffer, then
		/// EncoderHeader overwrites the first four bytes with the total size minus four. The struct
		/// must therefore be at least four bytes long, and its first four bytes must be reserved
		/// for that header. Example: a 12-byte struct comes back with 8 in bytes 0 to 3.
		/// </summary>
		public static byte[] saveStructToByteArray(object structObj,int HeaderSize=4)
		{
			//得到结构体的大小
			int rawsize = Marshal.SizeOf(structObj); 
			//创建byte数组
			byte[] rawdatas = new byte[rawsize]; 
			//分配结构体大小的内存空间
			System.IntPtr buffer = Marshal.AllocHGlobal(rawsize); 
			//将结构体拷到分配好的内存空间
			Marshal.StructureToPtr(structObj, buffer, false); 
			//从内存空间拷到byte数组
			Marshal.Copy(buffer, rawdatas, 0, rawsize); 
			//释放内存空间
			Marshal.FreeHGlobal(buffer); 
			//返回byte数组
			EncoderHeader(ref rawdatas);
			return rawdatas; 
		}
		/// <summary>
		/// Reverse of saveStructToByteArray: copies the first Marshal.SizeOf(type) bytes into
		/// unmanaged memory and marshals them into a new boxed instance. Returns null when the
		/// buffer is shorter than the struct. Extra trailing bytes are ignored, and the length
		/// header is not checked.
		/// </summary>
		public static object loadStructFromByteArray(byte[] bytes, Type type)
		{
			//得到结构体的大小
			int size = Marshal.SizeOf(type); 
			if(size>bytes.Length)
			{
				return null;
			}
			//分配结构体大小的内存空间
			System.IntPtr structPtr = Marshal.AllocHGlobal(size); 
			//将byte数组拷到分配好的内存空间
			Marshal.Copy (bytes, 0, structPtr, size);
			//将内存空间转换为目标结构体
			object obj = Marshal.PtrToStructure(structPtr,type); 
			//释放内存空间
			Marshal.FreeHGlobal(structPtr); 
			return obj;
		}

		/// <summary>
		/// Stores bytes.Length - HeaderSize over bytes[0..3] with BitConverter, so this header uses
		/// the machine's native byte order, not the lixiang order used by the record format.
		/// </summary>
		private static void EncoderHeader(ref byte[] bytes,int HeaderSize=4)
		{
			int bodyLen = bytes.Length - HeaderSize;
			byte[] lenH = BitConverter.GetBytes(bodyLen);
			lenH.CopyTo(bytes, 0);
		}

		/// <summary>
		/// 是否有符号记录
		/// </summary>
		public static void setSign(bool isSign1)
		{
			// Setting this changes the element type of every later decode in the process.
			isSign = isSign1;
		}

		/// <summary>
		/// 获得符号记录
		/// </summary>
		public static bool getSign()
		{
			return isSign;
		}

		/// <summary>
		/// 如果不包含res.bar文件,直接去yxvar.dat.byte文件找，如果有，则不需再压入到zip包
		/// </summary>
		/// <param name="index">
		/// 获取静态索引
		/// </param>
		public static System.Object loadArrayFromByteArray(int index)
		{
			// Reads one entry from the default yxvar.dat.bytes data through the two-argument
			// overload.
			return loadArrayFromByteArray(index, yxpublic.getResourcesFolder("Resources/MyBytes/yxvar.dat.bytes", true));
		}

		/// <summary>
		/// 如果不包含res.bar文件,直接去指定文件找，如果有，则不需再压入到zip包
		/// </summary>
		/// <param name="index">
		/// 获取静态索引
		/// </param>
		/// <param name="file">
		/// 文件地址
		/// </param>
		public static System.Object loadArrayFromByteArray(int index, string file)
		{
			// Negative keys are rejected before any file is opened.
			if (index < 0)
			{
				return null;
			}
			// A null file falls back to the same default path as the one-argument overload.
			if (file == null)
			{
				file = yxpublic.getResourcesFolder("Resources/MyBytes/yxvar.dat.bytes", true);
			}
			// The single key is wrapped in an array so the indexed reader can be reused. The sort
			// and position tables it returns through ref are discarded here.
			int[] index1 = {index};
			int[] sortIndex1 = null;
			int[] posIndex1 = null;
			System.Object[] o = loadArrayFromByteArray(index1, file, ref sortIndex1, ref posIndex1);
			// Null means the file and package entry were both missing, an index record had zero
			// length, or an IOException stopped the read before the result array existed. A key
			// that is absent from the file gives a non-null array whose only element is null.
			if (o == null)
			{
				return null;
			}
			return o[0];
		}
		/// <summary>
		/// Decodes the record that starts at skip[0] and leaves skip[0] just past it, so repeated
		/// calls walk records laid end to end. A zero length field is the null marker written under
		/// saveNull: its four bytes are consumed and null is returned. Otherwise the three-argument
		/// overload receives total - 4, the record length without its length field.
		/// </summary>
		public static System.Object loadArrayFromByteArray(byte[] array, int[] skip)
		{
			int total = (int) bytesToInt(array, 4, skip[0], true);
			skip[0] += 4;
			if (total != 0)
			{
				return loadArrayFromByteArray(array, skip, total - 4);
			}
			return null;
		}
		/// <summary>
		/// Performs the same keyed lookup as the file-based reader, but over an in-memory image
		/// such as the one returned by saveArrayToByteArray(Vector, ...). Results are collected
		/// into a Vector in request order. A null index requests keys 0 to posIndex.Length - 1,
		/// which lines up with the entries only when they were saved under consecutive keys from
		/// zero. Returns null when either index record has a zero length.
		/// </summary>
		public static Vector loadArrayFromByteArrayVector(byte[] datas, int[] index, ref int[] sortIndex, ref int[] posIndex)
		{
			InputStream dis = new InputStream(datas);
			Vector rVector=null;
			System.Object[] objs=null;
			sortIndex = null;
			posIndex = null;
			int[] skip1 = new int[1];
			// The image layout is the sortIndex record, then the posIndex record, then the
			// entries. Each record length counts its own four bytes, so clen - 4 body bytes remain
			// to be read after readInt.
			int clen = dis.readInt();
			if (clen != 0) {
				byte[] returns = new byte[clen-4];
				dis.read(returns);
				// The body buffer starts at the record's type byte, which is why the
				// explicit-length decoding form is used with the cursor at 0.
				sortIndex = (int[])loadArrayFromByteArray (returns, skip1, clen - 4);
				clen = dis.readInt ();
				if (clen != 0) {
					
					returns = new byte[clen-4];
					dis.read(returns);
					// The cursor was moved past the sortIndex body and must be reset, because
					// returns is now a different buffer.
					skip1[0]=0;
					posIndex = (int[])loadArrayFromByteArray (returns, skip1, clen - 4);
					if (index == null)
					{
						index=new int[posIndex.Length];
						for(int i=0;i<index.Length;i++)
						{
							index[i]=i;
						}
					}
					// indexsort maps reading order back to the caller's result slot. It starts as
					// the identity.
					int[] indexsort = new int[index.Length];
					for (int i = 0; i < index.Length; i++)
					{
						indexsort[i] = i;
					}
					// Each requested key is looked up linearly in sortIndex. Its position j gives
					// posIndex[j], the entry's offset from the start of the entry area. Keys that
					// are not found keep -1, and their result slots stay null.
					int[] indexpos = new int[index.Length];
					for(int i=0;i<indexpos.Length;i++)
					{
						indexpos[i]=-1;
						for(int j=0;j<sortIndex.Length;j++)
						{
							if(sortIndex[j]==index[i])
							{
								indexpos[i]=posIndex[j];
								break;
							}
						}
					}
					objs = new System.Object[index.Length];
					// The forward-only skips below assume that, after MathC.sort, indexpos is
					// ascending and indexsort[k] names the caller slot whose offset is
					// indexpos[k]. A single request needs no reordering.
					if (index.Length > 1)
					{
						indexsort = MathC.sort(indexsort, indexpos, true);
					}
					int indexs=0;
					// From here on, pos is a skip relative to the current stream position. The
					// first value can be taken as-is because the stream sits at the start of the
					// entry area right after the two index records.
					int pos=indexpos[indexs];
					for(;indexs<index.Length;indexs++)
					{
						if(pos!=-1)
						{
							// Each entry is a 1-byte compression flag, a 4-byte payload length and
							// the payload itself. Flag 1 marks a payload compressed by zipData.
							dis.skip(pos);
							int type=dis.read();
							clen=dis.readInt();
							returns = new byte[clen];
							dis.read(returns);
							if(type==1){
								returns=GZIP.decode(returns);
							}
							skip1[0] = 0;
							// The payload is a complete record that carries its own length, so it
							// is decoded with clen -1 from offset 0 of its own buffer.
							objs[indexsort[indexs]] = loadArrayFromByteArray(returns, skip1, -1);
							if(indexs<index.Length-1)
							{
								// After the read, the stream sits 5 + clen bytes past
								// indexpos[indexs]. Example: entries at 0 and 40, with a 20-byte
								// first payload, leave the stream at 25, so pos = 40 - 0 - 20 - 5
								// = 15 lands on 40. clen is the stored, possibly compressed,
								// length.
								pos=indexpos[indexs+1]-indexpos[indexs]-clen-5;
							}
						}
						else if(indexs<index.Length-1)
						{
							// No entry has been read yet, so the next offset is still absolute.
							pos=indexpos[indexs+1];
						}
					}
				}
				// Missing keys become null elements, so the Vector holds one element per requested
				// key, in the order they were requested.
				if(objs!=null){
					rVector=new Vector();
					for (int i = 0; i < objs.Length; i++)
					{
						rVector.add(objs[i]);
					}
				}
			}
			if (dis != null)
			{
				try
				{
					dis.close();
				}
				catch (System.IO.IOException ioe)
				{
				}
			}
			return rVector;
		}

		/// <summary>
		/// 获得静态的转换库
		/// </summary>
		/// <param name="index">
		/// 获取静态索引
		/// </param>
		/// <param name="file">
		/// 文件名
		/// </param>
		/// <param name="sortIndex">
		/// 排序索引
		/// </param>
		/// <param name="posIndex">
		/// 排序索引对应开始位置,结束位置  第一组:开始结束位置 第二组 ：开始结束位置 ……
		/// </param>
        public static object[] loadArrayFromByteArray(int[] index, string file, ref int[] sortIndex, ref int[] posIndex)
		{
			// A null index returns null at once, and the ref tables keep whatever the caller
			// passed in.
			if (index == null)
			{
				return null;
			}

			System.Object[] objs = null;
			InputStream dis = null;
			InputStream dis4 = null;
			try
			{
				// A Resources path that ends in yxpublic.hzbytes is cut back to its bare name,
				// because InputStream is given that suffix as a separate argument.
				if(file.StartsWith("Resources/")&&file.EndsWith(yxpublic.hzbytes))
				{
					file=file.Substring(0,file.LastIndexOf(yxpublic.hzbytes));
				}
				dis = new InputStream (file, 0, yxpublic.hzbytes);
				// An empty stream is treated as a missing file, so the lookup falls through to the
				// res.bar package.
				if(dis.available()==0)
				{
					dis.close();
					dis=null;
				}
				if (dis == null)
				{
					//包含压缩文件包
					if(MathS.isExists("Resources/MyBytes/res.bar",null))
					{
						byte[] returns=MathS.getFileFromResPackage("Resources/MyBytes/res.bar",file);
						if(returns!=null){
							dis = new InputStream (returns);
							// dis and dis4 refer to the same stream. dis4 is the one read from
							// below.
							dis4 = dis;
						}
						else{
							return null;
						}
					}
					else
					{
						return null;
					}
				}
				else
				{
					dis4 = dis;
				}
				sortIndex = null;
				posIndex = null;
				int[] skip1 = new int[1];
				// sortIndex and posIndex are returned through ref, so callers also receive the
				// full stored key table, not only the entries they asked for.
				int clen = dis4.readInt();
				if (clen != 0) {
					byte[] returns = new byte[clen-4];
					dis4.read(returns);
					// As in the in-memory reader, the body starts at the type byte and is decoded
					// with the explicit-length form.
					sortIndex = (int[])loadArrayFromByteArray (returns, skip1, clen - 4);
					clen = dis4.readInt ();
					if (clen != 0) {
						
						returns = new byte[clen-4];
						dis4.read(returns);
						// The cursor must be reset because the posIndex body is a new buffer.
						skip1[0]=0;
						posIndex = (int[])loadArrayFromByteArray (returns, skip1, clen - 4);
						int[] indexsort = new int[index.Length];
						for (int i = 0; i < index.Length; i++)
						{
							indexsort[i] = i;
						}
						// A requested key that is absent keeps offset -1 and leaves its result
						// slot null.
						int[] indexpos = new int[index.Length];
						for(int i=0;i<indexpos.Length;i++)
						{
							indexpos[i]=-1;
							for(int j=0;j<sortIndex.Length;j++)
							{
								if(sortIndex[j]==index[i])
								{
									indexpos[i]=posIndex[j];
									break;
								}
							}
						}
						objs = new System.Object[index.Length];
						if (index.Length > 1)
						{
							// Reading entries in ascending offset order lets one forward-only pass
							// over the stream serve every requested key.
							indexsort = MathC.sort(indexsort, indexpos, true);
						}
						int indexs=0;
						int pos=indexpos[indexs];
						for(;indexs<index.Length;indexs++)
						{
							if(pos!=-1)
							{
								// Skips from the current position. The first skip is measured from
								// the end of the posIndex record, which is where posIndex offsets
								// start.
								dis4.skip(pos);
								int type=dis4.read();
								clen=dis4.readInt();
								returns = new byte[clen];
								dis4.read(returns);
								// Compression is chosen separately for each entry at write time,
								// so raw and gzip entries can sit side by side in one file.
								if(type==1){
                                    returns = GZIP.decode(returns);
								}
								skip1[0] = 0;
								// Stored into the caller's slot, not the reading position, so
								// results follow the order of index.
								objs[indexsort[indexs]] = loadArrayFromByteArray(returns, skip1, -1);
								if(indexs<index.Length-1)
								{
									// Moves from the end of this entry to the start of the next:
									// its offset, plus the 5-byte flag and length header, plus
									// clen payload bytes.
									pos=indexpos[indexs+1]-indexpos[indexs]-clen-5;
								}
							}
							else if(indexs<index.Length-1)
							{
								// No entry has been read yet, so the next offset is still absolute.
								pos=indexpos[indexs+1];
							}
						}
					}
				}
			}
			catch (System.IO.IOException ioe)
			{
			}
			// An IOException jumps here, and whatever objs holds at that point, possibly partly
			// filled or still null, is returned.
			if (dis != null)
			{
				try
				{
					dis.close();
				}
				catch (System.IO.IOException ioe)
				{
				}
			}
			if (dis4 != null)
			{
				try
				{
					dis4.close();
				}
				catch (System.IO.IOException ioe)
				{
				}
			}
			return objs;
		}

		/// <summary>
		/// 数据流数据转换回数组
		/// </summary>
		/// <param name="array">
		/// 数据流数据
		/// </param>
		/// <param name="skip1">
		/// 跳间长度
		/// </param>
		/// <param name="clen">
		/// 采集长度
		/// </param>
		/// <returns>
		/// 对象
		/// </returns>
		public static System.Object loadArrayFromByteArray(byte[] array, int[] skip1, int clen)
		{
			// There are two calling forms. With clen -1, the array holds one whole record whose
			// length is read at offset 0, and skip1[0] must then be 0. Any other clen is the
			// record length minus its 4-byte length field, with skip1[0] already on the type byte.
			// clen2 counts the header bytes inside clen, so clen - clen2 is the number of bytes
			// after the type and width bytes.
			int skip = skip1[0];
			int skip1_0 = skip;
			int clen2 = 0;
			if (clen == -1)
			{
				// A zero length is the null marker. In this form the cursor is not advanced for
				// it.
				clen = (int) bytesToInt(array, 4, 0, lixiang);
				if (clen == 0)
				{
					return null;
				}
				skip1_0 += 4;
				clen2 += 4;
			}
			// The caller's cursor moves past the whole record before decoding, so the next read in
			// the same buffer starts after it. Type 10 corrects this to its packed byte size.
			skip1[0] += clen;
			//类型
			byte type = array[skip1_0];
			skip1_0 += 1;
			//每个长度
			byte sizeof_Renamed = array[skip1_0];
			skip1_0 += 1;
			clen2 += 2;
			switch (type)
			{
					/*基本类型*/
				case 10:
					
				{
					//布尔
					int endc = 0;
					// One-level bools are bit-packed, and the writer stores the bool count plus 6
					// in the length field instead of the byte size. So clen - clen2 is the bool
					// count here, and totalc = ceil(n / 8) is the number of bytes actually
					// present. Example: 11 bools give 11 / 8 = 1, plus endc 1, so totalc = 2.
					if ((clen - clen2) / 8 * 8 < clen - clen2)
					{
						endc = 1;
					}
					//出来的字节数
					int totalc = (clen - clen2) / 8 + endc;
					// Replaces the earlier advance by clen with clen2 + totalc, the real size.
					// Example: 11 bools read with clen -1 have a length field of 17 and clen2 of
					// 6, so the cursor ends 6 + 2 = 8 bytes in.
					skip1[0] += clen2 + totalc - clen;
					bool[] temp = new bool[(clen - clen2)];
					byte sc = unchecked((byte) 0xff);
					byte sc1 = sc;
					bool over = false;
					int tempL = 0;
					for (int i = 0; i < totalc; i++)
					{
						sc1 = array[skip1_0 + i];
						for (int j = 0; j < 8; j++)
						{
                            // Bit j is shifted into bit 31 and shifted back arithmetically,
                            // leaving 0 when the bit is clear, and a clear bit means true.
                            // Example: byte 0xFA reads as true, false, true for j = 0 to 2.
                            if ((sc1 << 31 - j) >> 31 == 0)
							{
								temp[tempL] = true;
							}
							else
							{
								temp[tempL] = false;
							}
							tempL++;
							// Stops at the bool count, so the unused high bits of the last byte,
							// which the writer left set, are not read as extra values.
							if (tempL == (clen - clen2))
							{
								over = true;
								break;
							}
						}
						if (over)
						{
							break;
						}
					}
					return temp;
				}
					
				case 11:
					// isSign only decides the element type of the result. Both branches copy the
					// same bytes.
					if (isSign)
					{
						sbyte[] temp = new sbyte[(clen - clen2)];
						int tempL = 0;
						// skip + clen is the record's end in both calling forms, so exactly clen -
						// clen2 bytes are copied.
						while (skip1_0 < skip + clen)
						{
							temp[tempL] = (sbyte) array[skip1_0];
							skip1_0 += sizeof_Renamed;
							tempL++;
						}
						return temp;
					}
					else
					{
						byte[] temp = new byte[(clen - clen2)];
						int tempL = 0;
						while (skip1_0 < skip + clen)
						{
							temp[tempL] = (byte) array[skip1_0];
							skip1_0 += sizeof_Renamed;
							tempL++;
						}
						return temp;
					}
				case 12:
					//短整形
				{
					// Count is body bytes divided by width. bytesToInt does not sign-extend, so
					// the narrowing cast restores negative values: FF FE reads as 65534, which
					// becomes -2.
					short[] temp = new short[(clen - clen2)/sizeof_Renamed];
					int tempL = 0;
					while (skip1_0 < skip + clen)
					{
						temp[tempL] = (short) bytesToInt(array, sizeof_Renamed, skip1_0, lixiang);
						skip1_0 += sizeof_Renamed;
						tempL++;
					}
					return temp;
				}
				case 13:
					//整形
				{
					// Same pattern with the stored width. FF FF FF FF reads as 4294967295, which
					// the int cast turns into -1.
					int[] temp = new int[(clen - clen2)/sizeof_Renamed];
					int tempL = 0;
					while (skip1_0 < skip + clen)
					{
						temp[tempL] = (int) bytesToInt(array, sizeof_Renamed, skip1_0, lixiang);
						skip1_0 += sizeof_Renamed;
						tempL++;
					}
					return temp;
				}
				case 14:
					//长整形
				{
					long[] temp = new long[(clen - clen2)/sizeof_Renamed];
					int tempL = 0;
					while (skip1_0 < skip + clen)
					{
						temp[tempL] = (long) bytesToInt(array, sizeof_Renamed, skip1_0, lixiang);
						skip1_0 += sizeof_Renamed;
						tempL++;
					}
					return temp;
				}
				// A string is stored as its encoded bytes plus a zero terminator. Trailing zero
				// bytes are trimmed before decoding, so an empty string reads back as null. Type
				// 16 is the code written for AECHAR values and decodes the same way.
				case 15:
					//字符串
				case 16:
					//字符数组
				{
					byte[] temp = new byte[(clen - clen2)];
					int tempL = 0;
					while (skip1_0 < skip + clen)
					{
						temp[tempL] = (byte) array[skip1_0];
						skip1_0 += sizeof_Renamed;
						tempL++;
					}
					String chartstr=null;
					try{
						byte[] bs=modifyutfbytes(temp);
						chartstr=bytesToString(bs);
					}catch(IOException e){
					}
					return chartstr;
				}
				case 20:
					/*二层*/
					//布尔数组
				{
					// Two-level layout after the type and width bytes: a 4-byte total element
					// count, which the rebuild does not need, and a 4-byte row count. Each row
					// then has a 4-byte length followed by its elements.
					int zsize = (int) bytesToInt(array, 4, skip1_0, lixiang);
					skip1_0 += 4;
					int firsthszie = (int) bytesToInt(array, 4, skip1_0, lixiang);
					skip1_0 += 4;
					bool[][] tempA1 = new bool[firsthszie][];
					for (int i = 0; i < firsthszie; i++)
					{
						int hszie = (int) bytesToInt(array, 4, skip1_0, lixiang);
						skip1_0 += 4;
						// Length 0 is written for both null rows and empty rows, and either way
						// the row stays null in the result.
						if (hszie == 0)
						{
							continue;
						}
						tempA1[i] = new bool[hszie ];
						for (int j = 0; j < hszie ; j++)
						{
							// Nested bools are not bit-packed: each one takes one width byte, and
							// only the value 1 reads as true.
							tempA1[i][j] = bytesToInt(array, sizeof_Renamed, skip1_0, lixiang) == 1?true:false;
							skip1_0 += sizeof_Renamed;
						}
					}
					return tempA1;
				}
				case 21:
				{
					int zsize = (int) bytesToInt(array, 4, skip1_0, lixiang);
					skip1_0 += 4;
					int firsthszie = (int) bytesToInt(array, 4, skip1_0, lixiang);
					skip1_0 += 4;
					// Same sbyte or byte choice as the one-level case, made once for the whole
					// array.
					if (isSign)
					{
						sbyte[][] tempA1 = new sbyte[firsthszie][];
						for (int i = 0; i < firsthszie; i++)
						{
							int hszie = (int) bytesToInt(array, 4, skip1_0, lixiang);
							skip1_0 += 4;
							if (hszie == 0)
							{
								continue;
							}
							tempA1[i] = new sbyte[hszie ];
							for (int j = 0; j < hszie ; j++)
							{
								tempA1[i][j] = (sbyte) bytesToInt(array, sizeof_Renamed, skip1_0, lixiang);
								skip1_0 += sizeof_Renamed;
							}
						}
						return tempA1;
					}
					else
					{
						byte[][] tempA1 = new byte[firsthszie][];
						for (int i = 0; i < firsthszie; i++)
						{
							int hszie = (int) bytesToInt(array, 4, skip1_0, lixiang);
							skip1_0 += 4;
							if (hszie == 0)
							{
								continue;
							}
							tempA1[i] = new byte[hszie ];
							for (int j = 0; j < hszie ; j++)
							{
								tempA1[i][j] = (byte) bytesToInt(array, sizeof_Renamed, skip1_0, lixiang);
								skip1_0 += sizeof_Renamed;
							}
						}
						return tempA1;
					}
				}
				case 22:
					//短整形数组
				{
					int zsize = (int) bytesToInt(array, 4, skip1_0, lixiang);
					skip1_0 += 4;
					int firsthszie = (int) bytesToInt(array, 4, skip1_0, lixiang);
					skip1_0 += 4;
					short[][] tempA1 = new short[firsthszie][];
					for (int i = 0; i < firsthszie; i++)
					{
						int hszie = (int) bytesToInt(array, 4, skip1_0, lixiang);
						skip1_0 += 4;
						if (hszie == 0)
						{
							continue;
						}
						tempA1[i] = new short[hszie ];
						for (int j = 0; j < hszie ; j++)
						{
							tempA1[i][j] = (short) bytesToInt(array, sizeof_Renamed, skip1_0, lixiang);
							skip1_0 += sizeof_Renamed;
						}
					}
					return tempA1;
				}
				case 23:
					//整形数组
				{
					int zsize = (int) bytesToInt(array, 4, skip1_0, lixiang);
					skip1_0 += 4;
					int firsthszie = (int) bytesToInt(array, 4, skip1_0, lixiang);
					skip1_0 += 4;
					int[][] tempA1 = new int[firsthszie][];
					for (int i = 0; i < firsthszie; i++)
					{
						int hszie = (int) bytesToInt(array, 4, skip1_0, lixiang);
						skip1_0 += 4;
						if (hszie == 0)
						{
							continue;
						}
						tempA1[i] = new int[hszie ];
						for (int j = 0; j < hszie ; j++)
						{
							tempA1[i][j] = (int) bytesToInt(array, sizeof_Renamed, skip1_0, lixiang);
							skip1_0 += sizeof_Renamed;
						}
					}
					return tempA1;
				}
				case 24:
					//长整形数组
				{
					int zsize = (int) bytesToInt(array, 4, skip1_0, lixiang);
					skip1_0 += 4;
					int firsthszie = (int) bytesToInt(array, 4, skip1_0, lixiang);
					skip1_0 += 4;
					long[][] tempA1 = new long[firsthszie][];
					for (int i = 0; i < firsthszie; i++)
					{
						int hszie = (int) bytesToInt(array, 4, skip1_0, lixiang);
						skip1_0 += 4;
						if (hszie == 0)
						{
							continue;
						}
						tempA1[i] = new long[hszie ];
						for (int j = 0; j < hszie ; j++)
						{
							tempA1[i][j] = (long) bytesToInt(array, sizeof_Renamed, skip1_0, lixiang);
							skip1_0 += sizeof_Renamed;
						}
					}
					return tempA1;
				}
				// String arrays are stored as a byte[][] of terminated strings with the type code
				// rewritten. 26 is the code written for AECHAR2 values. A null string and an empty
				// string both come back as null here.
				case 25:
					//字符串数组
				case 26:
				{
					int zsize = (int) bytesToInt(array, 4, skip1_0, lixiang);
					skip1_0 += 4;
					int firsthszie = (int) bytesToInt(array, 4, skip1_0, lixiang);
					skip1_0 += 4;
					string[] tempA1 = new string[firsthszie];
					for (int i = 0; i < firsthszie; i++)
					{
						int hszie = (int) bytesToInt(array, 4, skip1_0, lixiang);
						skip1_0 += 4;
						if (hszie == 0)
						{
							continue;
						}
						byte[] temp = new byte[hszie ];
						for (int j = 0; j < hszie ; j++)
						{
							temp[j] = (byte) bytesToInt(array, sizeof_Renamed, skip1_0, lixiang);
							skip1_0 += sizeof_Renamed;
						}
						String chartstr=null;
						try{
							byte[] bs=modifyutfbytes(temp);
							chartstr=bytesToString(bs);
						}catch(IOException e){
						}
						tempA1[i] = chartstr;
					}
					return tempA1;
				}
					/*三层*/
				case 30:
					//布尔
				{
					// Three-level header: leaf total, middle-array total, outer length and two
					// derived counters, 4 bytes each. Only the outer length is used to rebuild the
					// shape, because every row and inner array carries its own length.
					int zsize = (int) bytesToInt(array, 4, skip1_0, lixiang);
					skip1_0 += 4;
					int secondhszie = (int) bytesToInt(array, 4, skip1_0, lixiang);
					skip1_0 += 4;
					int firsthszie = (int) bytesToInt(array, 4, skip1_0, lixiang);
					skip1_0 += 4;
					int firstsizeof_Renamed = (int) bytesToInt(array, 4, skip1_0, lixiang);
					skip1_0 += 4;
					int secondsizeof_Renamed = (int) bytesToInt(array, 4, skip1_0, lixiang);
					skip1_0 += 4;
					bool[][][] tempA1 = new bool[firsthszie][][];
					for (int i = 0; i < firsthszie; i++)
					{
						int hszie = (int) bytesToInt(array, 4, skip1_0, lixiang);
						skip1_0 += 4;
						if (hszie == 0)
						{
							continue;
						}
						tempA1[i] = new bool[hszie ][];
						for (int j = 0; j < hszie ; j++)
						{
							int hszie1 = (int) bytesToInt(array, 4, skip1_0, lixiang);
							skip1_0 += 4;
							// Null and empty inner arrays both come back as null.
							if (hszie1 == 0)
							{
								continue;
							}
							tempA1[i][j] = new bool[hszie1 ];
							for (int k = 0; k < tempA1[i][j].Length; k++)
							{
								tempA1[i][j][k] = bytesToInt(array, sizeof_Renamed, skip1_0, lixiang) == 1?true:false;
								skip1_0 += sizeof_Renamed;
							}
						}
					}
					return tempA1;
				}
				case 31:
				{
					int zsize = (int) bytesToInt(array, 4, skip1_0, lixiang);
					skip1_0 += 4;
					int secondhszie = (int) bytesToInt(array, 4, skip1_0, lixiang);
					skip1_0 += 4;
					int firsthszie = (int) bytesToInt(array, 4, skip1_0, lixiang);
					skip1_0 += 4;
					int firstsizeof_Renamed = (int) bytesToInt(array, 4, skip1_0, lixiang);
					skip1_0 += 4;
					int secondsizeof_Renamed = (int) bytesToInt(array, 4, skip1_0, lixiang);
					skip1_0 += 4;
					if (isSign)
					{
						sbyte[][][] tempA1 = new sbyte[firsthszie][][];
						for (int i = 0; i < firsthszie; i++)
						{
							int hszie = (int) bytesToInt(array, 4, skip1_0, lixiang);
							skip1_0 += 4;
							if (hszie == 0)
							{
								continue;
							}
							tempA1[i] = new sbyte[hszie ][];
							for (int j = 0; j < hszie ; j++)
							{
								int hszie1 = (int) bytesToInt(array, 4, skip1_0, lixiang);
								skip1_0 += 4;
								if (hszie1 == 0)
								{
									continue;
								}
								tempA1[i][j] = new sbyte[hszie1 ];
								for (int k = 0; k < tempA1[i][j].Length; k++)
								{
									tempA1[i][j][k] = (sbyte) bytesToInt(array, sizeof_Renamed, skip1_0, lixiang);
									skip1_0 += sizeof_Renamed;
								}
							}
						}
						return tempA1;
					}
					else
					{
						byte[][][] tempA1 = new byte[firsthszie][][];
						for (int i = 0; i < firsthszie; i++)
						{
							int hszie = (int) bytesToInt(array, 4, skip1_0, lixiang);
							skip1_0 += 4;
							if (hszie == 0)
							{
								continue;
							}
							tempA1[i] = new byte[hszie ][];
							for (int j = 0; j < hszie ; j++)
							{
								int hszie1 = (int) bytesToInt(array, 4, skip1_0, lixiang);
								skip1_0 += 4;
								if (hszie1 == 0)
								{
									continue;
								}
								tempA1[i][j] = new byte[hszie1 ];
								for (int k = 0; k < tempA1[i][j].Length; k++)
								{
									tempA1[i][j][k] = (byte) bytesToInt(array, sizeof_Renamed, skip1_0, lixiang);
									skip1_0 += sizeof_Renamed;
								}
							}
						}
						return tempA1;
					}
				}
				case 32:
					//短整形
				{
					int zsize = (int) bytesToInt(array, 4, skip1_0, lixiang);
					skip1_0 += 4;
					int secondhszie = (int) bytesToInt(array, 4, skip1_0, lixiang);
					skip1_0 += 4;
					int firsthszie = (int) bytesToInt(array, 4, skip1_0, lixiang);
					skip1_0 += 4;
					int firstsizeof_Renamed = (int) bytesToInt(array, 4, skip1_0, lixiang);
					skip1_0 += 4;
					int secondsizeof_Renamed = (int) bytesToInt(array, 4, skip1_0, lixiang);
					skip1_0 += 4;
					short[][][] tempA1 = new short[firsthszie][][];
					for (int i = 0; i < firsthszie; i++)
					{
						int hszie = (int) bytesToInt(array, 4, skip1_0, lixiang);
						skip1_0 += 4;
						if (hszie == 0)
						{
							continue;
						}
						tempA1[i] = new short[hszie ][];
						for (int j = 0; j < hszie ; j++)
						{
							int hszie1 = (int) bytesToInt(array, 4, skip1_0, lixiang);
							skip1_0 += 4;
							if (hszie1 == 0)
							{
								continue;
							}
							tempA1[i][j] = new short[hszie1 ];
							for (int k = 0; k < tempA1[i][j].Length; k++)
							{
								tempA1[i][j][k] = (short) bytesToInt(array, sizeof_Renamed, skip1_0, lixiang);
								skip1_0 += sizeof_Renamed;
							}
						}
					}
					return tempA1;
				}
				case 33:
					//整形
				{
					int zsize = (int) bytesToInt(array, 4, skip1_0, lixiang);
					skip1_0 += 4;
					int secondhszie = (int) bytesToInt(array, 4, skip1_0, lixiang);
					skip1_0 += 4;
					int firsthszie = (int) bytesToInt(array, 4, skip1_0, lixiang);
					skip1_0 += 4;
					int firstsizeof_Renamed = (int) bytesToInt(array, 4, skip1_0, lixiang);
					skip1_0 += 4;
					int secondsizeof_Renamed = (int) bytesToInt(array, 4, skip1_0, lixiang);
					skip1_0 += 4;
					int[][][] tempA1 = new int[firsthszie][][];
					for (int i = 0; i < firsthszie; i++)
					{
						int hszie = (int) bytesToInt(array, 4, skip1_0, lixiang);
						skip1_0 += 4;
						if (hszie == 0)
						{
							continue;
						}
						tempA1[i] = new int[hszie ][];
						for (int j = 0; j < hszie ; j++)
						{
							int hszie1 = (int) bytesToInt(array, 4, skip1_0, lixiang);
							skip1_0 += 4;
							if (hszie1 == 0)
							{
								continue;
							}
							tempA1[i][j] = new int[hszie1];
							for (int k = 0; k < tempA1[i][j].Length; k++)
							{
								tempA1[i][j][k] = (int) bytesToInt(array, sizeof_Renamed, skip1_0, lixiang);
								skip1_0 += sizeof_Renamed;
							}
						}
					}
					return tempA1;
				}
				case 34:
					//长整形
				{
					int zsize = (int) bytesToInt(array, 4, skip1_0, lixiang);
					skip1_0 += 4;
					int secondhszie = (int) bytesToInt(array, 4, skip1_0, lixiang);
					skip1_0 += 4;
					int firsthszie = (int) bytesToInt(array, 4, skip1_0, lixiang);
					skip1_0 += 4;
					int firstsizeof_Renamed = (int) bytesToInt(array, 4, skip1_0, lixiang);
					skip1_0 += 4;
					int secondsizeof_Renamed = (int) bytesToInt(array, 4, skip1_0, lixiang);
					skip1_0 += 4;
					long[][][] tempA1 = new long[firsthszie][][];
					for (int i = 0; i < firsthszie; i++)
					{
						int hszie = (int) bytesToInt(array, 4, skip1_0, lixiang);
						skip1_0 += 4;
						if (hszie == 0)
						{
							continue;
						}
						tempA1[i] = new long[hszie ][];
						for (int j = 0; j < hszie ; j++)
						{
							int hszie1 = (int) bytesToInt(array, 4, skip1_0, lixiang);
							skip1_0 += 4;
							if (hszie1 == 0)
							{
								continue;
							}
							tempA1[i][j] = new long[hszie1 ];
							for (int k = 0; k < tempA1[i][j].Length; k++)
							{
								tempA1[i][j][k] = (long) bytesToInt(array, sizeof_Renamed, skip1_0, lixiang);
								skip1_0 += sizeof_Renamed;
							}
						}
					}
					return tempA1;
				}
				case 35:
					//字符串
				{
					// string[][] is stored as a three-level byte record, so the leaf arrays here
					// are the encoded strings, and the result has one level fewer than the record.
					int zsize = (int) bytesToInt(array, 4, skip1_0, lixiang);
					skip1_0 += 4;
					int secondhszie = (int) bytesToInt(array, 4, skip1_0, lixiang);
					skip1_0 += 4;
					int firsthszie = (int) bytesToInt(array, 4, skip1_0, lixiang);
					skip1_0 += 4;
					int firstsizeof_Renamed = (int) bytesToInt(array, 4, skip1_0, lixiang);
					skip1_0 += 4;
					int secondsizeof_Renamed = (int) bytesToInt(array, 4, skip1_0, lixiang);
					skip1_0 += 4;
					string[][] tempA1 = new string[firsthszie][];
					for (int i = 0; i < firsthszie; i++)
					{
						int hszie = (int) bytesToInt(array, 4, skip1_0, lixiang);
						skip1_0 += 4;
						if (hszie == 0)
						{
							continue;
						}
						tempA1[i] = new string[hszie];
						for (int j = 0; j < hszie ; j++)
						{
							int hszie1 = (int) bytesToInt(array, 4, skip1_0, lixiang);
							skip1_0 += 4;
							if (hszie1 == 0)
							{
								continue;
							}
							byte[] temp = new byte[hszie1 ];
							for (int k = 0; k < temp.Length; k++)
							{
								temp[k] = (byte) bytesToInt(array, sizeof_Renamed, skip1_0, lixiang);
								skip1_0 += sizeof_Renamed;
							}
							String chartstr=null;
							try{
								byte[] bs=modifyutfbytes(temp);
								chartstr=bytesToString(bs);
							}catch(IOException e){
							}
							tempA1[i][j] = chartstr;
						}
					}
					return tempA1;
				}
			}
			// Type codes without a case above decode to null.
			return null;

		}

		/// <summary>
		/// Returns a copy of returns1 cut after its last nonzero byte. An empty or all-zero array
		/// yields null, which the string paths pass on as a null string. Example: 41 42 00 00
		/// becomes 41 42.
		/// </summary>
		private static byte[] modifyutfbytes(byte[] returns1){
			if(returns1==null)
			{
				return null;
			}
			byte[] returns=null;
			//取掉多余空格
			for (int i = returns1.Length - 1; i > -1; i--)
			{
				if (returns1[i] != 0)
				{
					returns=new byte[i+1];
					YXSystem.arraycopy(returns1,0,returns,0,(i+1));
					break;
				}
			}
			return returns;
		}

		/// <summary>
		///  将整型转为byte数组
		/// </summary>
		/// <param name="returnBytes">
		/// byte数组
		/// </param>
		/// <param name="integer">
		/// 数值
		/// </param>
		/// <param name="skip">
		/// 起始位置
		/// </param>
		/// <param name="totalByte">
		/// 截数
		/// </param>
		/// <param name="inverse">
		/// 是否反向转
		/// </param>
		public static void intToBytes(byte[] returnBytes, long integer, int totalByte, int skip, bool inverse)
		{
			// Writes the low totalByte bytes of integer into returnBytes from skip onward, and
			// inverse puts the most significant byte first. Widths above 8 stop after 8 bytes.
			// Example: 0x1234 with totalByte 2 writes 12 34 when inverse is true and 34 12 when it
			// is false. totalByte below 1 writes nothing.
			if (totalByte < 1)
			{
				return;
			}
			long totalByteBase = 0xff;
			int i, temp;
			int len = 0;
			for (i = 0; i < totalByte; i++)
			{
				if (i < 8)
				{
					temp = inverse?(totalByte - 1 - i):i;
					len = 8 * temp;
					// Masks out byte number temp of the value and shifts it down into the low
					// byte.
					returnBytes[i + skip] = (byte) ((integer & (totalByteBase << len)) >> len);
				}
				else
				{
					break;
				}
			}
		}
		/// <summary>
		///  将整型转为byte数组
		/// </summary>
		/// <param name="integer">
		/// 数值
		/// </param>
		/// <param name="skip">
		/// 起始位置
		/// </param>
		/// <param name="totalByte">
		/// 截数
		/// </param>
		/// <param name="inverse">
		/// 是否反向转
		/// </param>
		/// <returns>
		///   返回一个byte数组
		/// </returns>
		public static byte[] intToBytes(long integer, int totalByte, int skip, bool inverse)
		{
			// Same packing into a new array of totalByte bytes. Returns null for totalByte below
			// 1.
			if (totalByte < 1)
			{
				return null;
			}
			byte[] returnBytes = new byte[totalByte];
			long totalByteBase = 0xff;
			int i, temp;
			int len = 0;
			for (i = 0; i < totalByte; i++)
			{
				if (i < 8)
				{
					temp = inverse?(totalByte - 1 - i):i;
					len = 8 * temp;
					returnBytes[i + skip] = (byte) ((integer & (totalByteBase << len)) >> len);
				}
				else
				{
					break;
				}
			}
			return returnBytes;
		}

		/// <summary>
		///  将byte数组转为整型
		/// </summary>
		/// <param name="bytesInteger">
		/// byte数组
		/// </param>
		/// <param name="bytesIntegerTotal">
		/// 截数
		/// </param>
		/// <param name="skip">
		/// 起始位置
		/// </param>
		/// <param name="inverse">
		/// 是否反向转
		/// </param>
		/// <returns>
		///   返回一个整型
		/// </returns>
		public static long bytesToInt(byte[] bytesInteger, int bytesIntegerTotal, int skip, bool inverse)
		{
			// Assembles bytesIntegerTotal bytes from skip onward into a long. With inverse, the
			// last byte is the least significant, matching intToBytes. No sign extension is done,
			// so widths under 8 give a non-negative result and callers narrow it back. Example: 00
			// 00 01 02 gives 258.
			long integer = 0;
			for (int i = 0; i < bytesIntegerTotal; i++)
			{
				long integerTemp = (long) 0;
				integerTemp |= bytesInteger[(inverse ? (bytesIntegerTotal - i - 1) : i) + skip] & (long) 0xff;
				integer |= integerTemp << (int) (i * 0x8);
			}
			return integer;
		}
		#region Marshal.SizeOf TypeOf不存在AS3中，用此方法代替
		/// <summary>
		/// 获得类的大小
		/// <param name="obj">
		/// 数组或者对象
		/// </param>
		/// </summary>
		public static byte sizeof_Renamed(System.Object obj)
		{
			// Element width in bytes for the record's width field, at any nesting level: bool and
			// byte 1, short 2, int 4, long 8. Any other type falls back to 4, but the string
			// writers convert strings to byte arrays before asking, so they get 1.
			if (obj is long[] || obj is long[][] || obj is long[][][])
			{
				return 0x8;
			}
			else if (obj is bool[] || obj is bool[][] || obj is bool[][][])
			{
				return 0x1;
			}
			else if (obj is byte[] || obj is byte[][] || obj is byte[][][])
			{
				return 0x1;
			}
			else if (obj is char[] || obj is char[][] || obj is char[][][])
			{
				return 0x1;
			}
			else if (obj is short[] || obj is short[][] || obj is short[][][])
			{
				return 0x2;
			}
			else if (obj is int[] || obj is int[][] || obj is int[][][])
			{
				return 0x4;
			}
			return 0x4;
		}

		/// <summary>
		/// 获得类型在数组中的标识
		/// <param name="array">
		/// 数组
		/// </param>
		/// </summary>
		public static int getTypeIndex(System.Object array)
		{
			// Type code stored in byte 4 of each record. The tens digit is the nesting level and
			// the units digit the element kind: 0 bool, 1 byte, 2 short, 3 int, 4 long, 5 string.
			// A string counts as one level and string[][] as three, because strings are stored as
			// byte arrays. Any other type returns 0.
			if (array is bool[])
			{
				return 10;
			}
			if (array is byte[])
			{
				return 11;
			}
			if (array is short[])
			{
				return 12;
			}
			if (array is int[])
			{
				return 13;
			}
			if (array is long[])
			{
				return 14;
			}
			if (array is string)
			{
				return 15;
			}
			if (array is bool[][])
			{
				return 20;
			}
			if (array is byte[][])
			{
				return 21;
			}
			if (array is short[][])
			{
				return 22;
			}
			if (array is int[][])
			{
				return 23;
			}
			if (array is long[][])
			{
				return 24;
			}
			if (array is string[])
			{
				return 25;
			}
			if (array is bool[][][])
			{
				return 30;
			}
			if (array is byte[][][])
			{
				return 31;
			}
			if (array is short[][][])
			{
				return 32;
			}
			if (array is int[][][])
			{
				return 33;
			}
			if (array is long[][][])
			{
				return 34;
			}
			if (array is string[][])
			{
				return 35;
			}
			return 0;
		}
		#endregion

		/// <summary>
		/// 把对象转化为静态二进制索引文件
		/// </summary>
		/// <param name="filePath">
		/// 生成的文件名及文件路经
		/// </param>
		/// <param name="vec">
		/// 对象集
		/// </param>
		/// <param name="indexs">
		/// 对象集索引
		/// </param>
		public static void saveArrayToFile(string filePath, Vector vec, int[] indexs, ref int[] sortIndex, ref int[] posIndex)
		{
			// Builds the whole indexed image in memory, then writes it to filePath in one write.
			// sortIndex and posIndex come back through ref as in saveArrayToByteArray.
			byte[] bos = saveArrayToByteArray(vec, indexs, ref sortIndex, ref posIndex);
			OutputStream dos = new OutputStream(filePath);
			dos.write(bos);
			dos.close();
		}

		/// <summary>
		///  把对象转化为静态二进制索引文件
		/// </summary>
		/// <param name="vec">
		/// 对象集
		/// </param>
		/// <param name="indexs">
		/// 对象集索引
		/// </param>
		/// <returns>
		///   静态二进制索引文件
		/// </returns>
		public static byte[] saveArrayToByteArray(Vector vec, int[] indexs, ref int[] sortIndex, ref int[] posIndex)
		{
			// bos collects the entries and bosh the final image. The index tables can only be
			// written once every entry's offset is known, so the entries are buffered first and
			// copied in behind the two table records at the end.
			OutputStream bos = new OutputStream();
			OutputStream bosh = new OutputStream();
			posIndex = null;
			sortIndex = null;
			for (int i = 0; i < vec.size(); i++)
			{
				// indexs supplies the stored key for each element. When it is shorter than the
				// Vector, the remaining elements are left out. With null, element i is stored
				// under key i.
				if (indexs != null && i >= indexs.Length)
				{
					break;
				}
				bos = saveArrayToByteArray(bos, vec.elementAt(i), indexs==null?i:indexs[i], ref sortIndex, ref posIndex);
			}
			try
			{
				// Both tables are written as ordinary int[] records with lengths, which is what
				// the readers' two initial readInt calls consume. An empty Vector leaves them
				// null, so each becomes a 4-byte zero marker and the readers return null.
				bosh.write(saveArrayToByteArray(sortIndex, true));
				bosh.write(saveArrayToByteArray(posIndex, true));
				// posIndex offsets are relative to this entry area, so they stay valid after the
				// table records are placed in front of it.
				bosh.write(bos.toByteArray());
			}
			catch (System.IO.IOException ioe)
			{
			}
			byte[] rbyte = bosh.toByteArray();
			try
			{
				bos.close();
			}
			catch (System.IO.IOException ioe)
			{
			}
			try
			{
				bosh.close();
			}
			catch (System.IO.IOException ioe)
			{
			}
			return rbyte;
		}

		/// <summary>
		///  把集合转换并存入ByteArray中
		/// </summary>
		/// <param name="bos">
		/// 原始ByteArray
		/// </param>
		/// <param name="obj">
		/// 集合对象
		/// </param>
		/// <returns>
		///   把集合转换并存入后的ByteArray
		/// </returns>
		public static OutputStream saveArrayToByteArray(OutputStream bos, System.Object obj, int index, ref int[] sortIndex, ref int[] posIndex)
		{
			// Appends one entry for obj to bos under key index, then records its start offset and
			// key in posIndex and sortIndex.
			if (bos == null)
			{
				bos = new OutputStream();
			}
			// sp is the entry's offset within bos, taken before anything is written for it.
			int sp = bos.toByteArray().Length;
			try
			{
				byte[] temp = saveArrayToByteArray(obj, true);
				byte[] returns1=zipData(temp);
				int type=0;
				// The gzip form is kept only when it is strictly smaller. Otherwise, for example
				// with short records whose gzip header and trailer outweigh any saving, the entry
				// stays raw with flag 0.
				if(returns1.Length<temp.Length)
				{
					type=1;
					temp=returns1;
				}
				//1个字节保存压缩类型
				bos.write(type);
				//4个字节保存总长度
				bos.write(intToBytes(temp.Length, 4, 0, lixiang));
				// Entry layout is the flag byte, a 4-byte payload length in lixiang order, then
				// the payload. The readers move to the next entry by exactly these 5 + length
				// bytes.
				bos.write(temp);

				// Both tables must grow together, because the readers look up sortIndex[j] and use
				// posIndex[j].
				posIndex=ArrayOp.updataArray(sp,posIndex,true);
				sortIndex = ArrayOp.updataArray(index, sortIndex,true);
			}
			catch (System.IO.IOException ioe)
			{
			}
			return bos;
		}

		/// <summary>
		///  GZip压缩数据
		/// </summary>
		public static byte[] zipData(byte[] buffer)
		{
			// Gzips buffer entirely in memory with SharpZipLib. Closing the GZipOutputStream
			// writes the gzip trailer, so ToArray must come after Close. MemoryStream.ToArray
			// still works on a closed stream.
			MemoryStream ms = new MemoryStream();
			GZipOutputStream gzip = new GZipOutputStream(ms);
			gzip.Write(buffer, 0, buffer.Length);
			gzip.Close();
			byte[] data = ms.ToArray();
			ms.Close();
			return data;
		}

		/// <summary>
		///  把对象转化为二进制
		/// </summary>
		/// <param name="obj">
		/// 对象
		/// </param>
		/// <returns>
		///   对象二进制
		/// </returns>
		public static byte[] saveArrayToByteArray(System.Object obj, bool saveNull)
		{
			// Dispatches on the runtime type to the typed writer. Those writers are always called
			// with saveNull true, so saveNull only matters when nothing matches. Null and
			// unsupported types, such as float[], sbyte[] or char[], become the 4-byte zero null
			// marker, or null when saveNull is false.
			byte[] bytes = null;
			if (obj is bool[])
			{
				bytes = saveArrayToByteArray((bool[]) obj, true);
			}
			else if (obj is bool[][])
			{
				bytes = saveArrayToByteArray((bool[][]) obj, true);
			}
			else if (obj is bool[][][])
			{
				bytes = saveArrayToByteArray((bool[][][]) obj, true);
			}
			else if (obj is byte[])
			{
				bytes = saveArrayToByteArray((byte[]) obj, true);
			}
			else if (obj is byte[][])
			{
				bytes = saveArrayToByteArray((byte[][]) obj, true);
			}
			else if (obj is byte[][][])
			{
				bytes = saveArrayToByteArray((byte[][][]) obj, true);
			}
			else if (obj is short[])
			{
				bytes = saveArrayToByteArray((short[]) obj, true);
			}
			else if (obj is short[][])
			{
				bytes = saveArrayToByteArray((short[][]) obj, true);
			}
			else if (obj is short[][][])
			{
				bytes = saveArrayToByteArray((short[][][]) obj, true);
			}
			else if (obj is int[])
			{
				bytes = saveArrayToByteArray((int[]) obj, true);
			}
			else if (obj is int[][])
			{
				bytes = saveArrayToByteArray((int[][]) obj, true);
			}
			else if (obj is int[][][])
			{
				bytes = saveArrayToByteArray((int[][][]) obj, true);
			}
			else if (obj is long[])
			{
				bytes = saveArrayToByteArray((long[]) obj, true);
			}
			else if (obj is long[][])
			{
				bytes = saveArrayToByteArray((long[][]) obj, true);
			}
			else if (obj is long[][][])
			{
				bytes = saveArrayToByteArray((long[][][]) obj, true);
			}
			else if (obj is string)
			{
				bytes = saveArrayToByteArray(((string) obj), true, -1);
			}
			else if (obj is string[])
			{
				bytes = saveArrayToByteArray(((string[]) obj), true, -1);
			}
			else if (obj is string[][])
			{
				bytes = saveArrayToByteArray(((string[][]) obj), true);
			}
			else if (obj is AECHAR)
			{
				AECHAR tchar = (AECHAR) obj;
				// AECHAR and AECHAR2 reuse the string writers with the type byte forced to 16 and
				// 26. The decoder handles these codes in its string and string-array cases.
				bytes = saveArrayToByteArray(tchar.str, true, 16);
			}
			else if (obj is AECHAR2)
			{
				AECHAR2 tchar = (AECHAR2) obj;
				bytes = saveArrayToByteArray(tchar.str, true, 26);
			}
			if (bytes == null && saveNull)
			{
				bytes = intToBytes(0, 4, 0, lixiang);
			}
			return bytes;
		}

		/// <summary>
		/// Encodes array plus the terminator with strType, stores the bytes as a byte[] record,
		/// then overwrites the type byte. Type -1 gives 15 from getTypeIndex, and any other value
		/// is written as given. Example: "AB" in UTF-8 gives 00 00 00 09, 15, 01, 41 42 00.
		/// </summary>
		public static byte[] saveArrayToByteArray(string array, bool saveNull, int type)
		{
			if (array == null)
			{
				if (!saveNull)
				{
					return null;
				}
				else
				{
					//空指针保存空标识
					byte[] temp = intToBytes(0, 4, 0, lixiang);
					return temp;
				}
			}
			byte[] bytes = null;
			string tempstr = array;
			tempstr += weibiaoji;
			byte[] temp5 = stringToBytes(tempstr);
			bytes = saveArrayToByteArray(temp5, saveNull); //总大小,标识,结果
			if(type!=-1)
			{
				bytes[4]=(byte)type;
			}else{
				bytes[4] = (byte) getTypeIndex(tempstr);
			}
			return bytes;
		}
		/// <summary>
		/// One-level record: a 4-byte total length that includes itself, the type byte, the width
		/// byte, then each element in width bytes. The short[], int[] and long[] writers share this
		/// layout.
		/// </summary>
		public static byte[] saveArrayToByteArray(byte[] array, bool saveNull)
		{
			if (array == null)
			{
				if (!saveNull)
				{
					return null;
				}
				else
				{
					//空指针保存空标识
					byte[] temp = intToBytes(0, 4, 0, lixiang);
					return temp;
				}
			}
			// The local shadows the method of the same name, hence the class-qualified call.
			byte sizeof_Renamed = YXConversion.sizeof_Renamed(array);
			int totalsize = array.Length * sizeof_Renamed;
			byte[] bytes = new byte[totalsize + 2 + 4];
			byte[] temp2 = intToBytes(bytes.Length, 4, 0, lixiang);
			YXSystem.arraycopy(temp2, 0, bytes, 0, 4);
			bytes[4] = (byte) getTypeIndex(array);
			bytes[5] = (byte) sizeof_Renamed;
			int sizetemp = 0;
			int i = 0;
			while (sizetemp < totalsize)
			{
				byte[] byte2 = new byte[sizeof_Renamed];
				byte2 = intToBytes(array[i], sizeof_Renamed, 0, lixiang);
				YXSystem.arraycopy(byte2, 0, bytes, sizetemp + 2 + 4, sizeof_Renamed);
				sizetemp += sizeof_Renamed;
				i++;
			}
			return bytes;
		}
		/// <summary>
		/// Example: {1, 256} gives a 14-byte record: 00 00 00 0E, 13, 04, 00 00 00 01, 00 00 01 00.
		/// Negative values keep their low width bytes in two's complement.
		/// </summary>
		public static byte[] saveArrayToByteArray(int[] array, bool saveNull)
		{
			if (array == null)
			{
				if (!saveNull)
				{
					return null;
				}
				else
				{
					//空指针保存空标识
					byte[] temp = intToBytes(0, 4, 0, lixiang);
					return temp;
				}
			}
			byte sizeof_Renamed = YXConversion.sizeof_Renamed(array);
			int totalsize = array.Length * sizeof_Renamed;
			byte[] bytes = new byte[totalsize + 2 + 4];
			byte[] temp2 = intToBytes(bytes.Length, 4, 0, lixiang);
			YXSystem.arraycopy(temp2, 0, bytes, 0, 4);
			bytes[4] = (byte) getTypeIndex(array);
			bytes[5] = (byte) sizeof_Renamed;
			int sizetemp = 0;
			int i = 0;
			while (sizetemp < totalsize)
			{
				byte[] byte2 = new byte[sizeof_Renamed];
				byte2 = intToBytes(array[i], sizeof_Renamed, 0, lixiang);
				YXSystem.arraycopy(byte2, 0, bytes, sizetemp + 2 + 4, sizeof_Renamed);
				sizetemp += sizeof_Renamed;
				i++;
			}
			return bytes;
		}
		/// <summary>
		/// Width 8, so each value is written in full and reads back without narrowing.
		/// </summary>
		public static byte[] saveArrayToByteArray(long[] array, bool saveNull)
		{
			if (array == null)
			{
				if (!saveNull)
				{
					return null;
				}
				else
				{
					//空指针保存空标识
					byte[] temp = intToBytes(0, 4, 0, lixiang);
					return temp;
				}
			}
			byte sizeof_Renamed = YXConversion.sizeof_Renamed(array);
			int totalsize = array.Length * sizeof_Renamed;
			byte[] bytes = new byte[totalsize + 2 + 4];
			byte[] temp2 = intToBytes(bytes.Length, 4, 0, lixiang);
			YXSystem.arraycopy(temp2, 0, bytes, 0, 4);
			bytes[4] = (byte) getTypeIndex(array);
			bytes[5] = (byte) sizeof_Renamed;
			int sizetemp = 0;
			int i = 0;
			while (sizetemp < totalsize)
			{
				byte[] byte2 = new byte[sizeof_Renamed];
				byte2 = intToBytes(array[i], sizeof_Renamed, 0, lixiang);
				YXSystem.arraycopy(byte2, 0, bytes, sizetemp + 2 + 4, sizeof_Renamed);
				sizetemp += sizeof_Renamed;
				i++;
			}
			return bytes;
		}
		/// <summary>
		/// Two-level record with a 14-byte header (length, type, width, total element count at 6,
		/// row count at 10). Each row follows as a 4-byte length and its elements, and a null row
		/// is written as length 0 with no elements.
		/// </summary>
		public static byte[] saveArrayToByteArray(long[][] array, bool saveNull)
		{
			if (array == null)
			{
				if (!saveNull)
				{
					return null;
				}
				else
				{
					//空指针保存空标识
					byte[] temp = intToBytes(0, 4, 0, lixiang);
					return temp;
				}
			}
			byte sizeof_Renamed = YXConversion.sizeof_Renamed(array);
			int totalsize = 0;
			int firsthszie = 0;
			int secondhszie = 0;
			firsthszie += array.Length;
			for (int i = 0; i < array.Length; i++)
			{
				totalsize += 4;
				if (array[i] != null)
				{
					totalsize += array[i].Length * sizeof_Renamed;
					secondhszie += array[i].Length;
				}
			}
			// 14 = 4 length + 1 type + 1 width + 4 element total + 4 row count.
			int bodysize = 14;
			byte[] bytes = new byte[totalsize+ bodysize];
			byte[] temp1 = intToBytes(bytes.Length, 4, 0, lixiang);
			YXSystem.arraycopy(temp1, 0,bytes, 0, 4);
			bytes[4] = (byte) getTypeIndex(array);
			bytes[5] = (byte) sizeof_Renamed;
			temp1 = intToBytes(secondhszie, 4, 0, lixiang);
			YXSystem.arraycopy(temp1, 0, bytes, 6, 4);
			temp1 = intToBytes(firsthszie, 4, 0, lixiang);
			YXSystem.arraycopy(temp1, 0, bytes,10, 4);
			int sizetemp = 0;
			for (int i = 0; i < array.Length; i++)
			{
				int hszie = 0;
				if (array[i] != null)
				{
					hszie = array[i].Length;
				}
				byte[] byte2 = new byte[4];
				byte2 = intToBytes(hszie, 4, 0, lixiang);
				YXSystem.arraycopy(byte2, 0, bytes,sizetemp + bodysize, 4);
				sizetemp += 4;
				if (hszie == 0)
				{
					continue;
				}
				for (int j = 0; j < array[i].Length; j++)
				{
					byte2 = intToBytes(array[i][j], sizeof_Renamed, 0, lixiang);
					YXSystem.arraycopy(byte2, 0, bytes, sizetemp + bodysize, sizeof_Renamed);
					sizetemp += sizeof_Renamed;
				}
			}
			return bytes;
		}
		/// <summary>
		/// Example: {{1, 2}, null} gives totalsize 4 + 8 + 4 = 16 and a 30-byte record whose header
		/// holds element total 2 and row count 2.
		/// </summary>
		public static byte[] saveArrayToByteArray(int[][] array, bool saveNull)
		{
			if (array == null)
			{
				if (!saveNull)
				{
					return null;
				}
				else
				{
					//空指针保存空标识
					byte[] temp = intToBytes(0, 4, 0, lixiang);
					return temp;
				}
			}
			byte sizeof_Renamed = YXConversion.sizeof_Renamed(array);
			int totalsize = 0;
			int firsthszie = 0;
			int secondhszie = 0;
			firsthszie += array.Length;
			for (int i = 0; i < array.Length; i++)
			{
				totalsize += 4;
				if (array[i] != null)
				{
					totalsize += array[i].Length * sizeof_Renamed;
					secondhszie += array[i].Length;
				}
			}
			int bodysize = 14;
			byte[] bytes = new byte[totalsize+ bodysize];
			byte[] temp1 = intToBytes(bytes.Length, 4, 0, lixiang);
			YXSystem.arraycopy(temp1, 0,bytes, 0, 4);
			bytes[4] = (byte) getTypeIndex(array);
			bytes[5] = (byte) sizeof_Renamed;
			temp1 = intToBytes(secondhszie, 4, 0, lixiang);
			YXSystem.arraycopy(temp1, 0, bytes, 6, 4);
			temp1 = intToBytes(firsthszie, 4, 0, lixiang);
			YXSystem.arraycopy(temp1, 0, bytes,10, 4);
			int sizetemp = 0;
			for (int i = 0; i < array.Length; i++)
			{
				int hszie = 0;
				if (array[i] != null)
				{
					hszie = array[i].Length;
				}
				byte[] byte2 = new byte[4];
				byte2 = intToBytes(hszie, 4, 0, lixiang);
				YXSystem.arraycopy(byte2, 0, bytes,sizetemp + bodysize, 4);
				sizetemp += 4;
				if (hszie == 0)
				{
					continue;
				}
				for (int j = 0; j < array[i].Length; j++)
				{
					byte2 = intToBytes(array[i][j], sizeof_Renamed, 0, lixiang);
					YXSystem.arraycopy(byte2, 0, bytes, sizetemp + bodysize, sizeof_Renamed);
					sizetemp += sizeof_Renamed;
				}
			}
			return bytes;
		}
		/// <summary>
		/// Three-level record with a 26-byte header: length, type and width, then at 6, 10, 14, 18
		/// and 22 the leaf total, the middle-array total, the outer length, the outer length plus
		/// the middle-array total, and the outer length. Then each outer row has a 4-byte count,
		/// and each middle array a 4-byte count followed by its leaves.
		/// </summary>
		public static byte[] saveArrayToByteArray(int[][][] array, bool saveNull)
		{
			if (array == null)
			{
				if (!saveNull)
				{
					return null;
				}
				else
				{
					//空指针保存空标识
					byte[] temp = intToBytes(0, 4, 0, lixiang);
					return temp;
				}
			}
			byte sizeof_Renamed = YXConversion.sizeof_Renamed(array);
			int totalsize = 0;
			int firsthszie = array.Length;
			int secondhszie = 0;
			int threehszie = 0;
			int firstsizeof_Renamed = 0;
			int secondsizeof_Renamed = 0;
			// Both derived counters start at the outer length. The loop below adds the
			// middle-array total to firstsizeof_Renamed only.
			for (int i = 0; i < array.Length; i++)
			{
				firstsizeof_Renamed ++;
				secondsizeof_Renamed ++;
			}
			for (int i = 0; i < array.Length; i++)
			{
				totalsize += 4;
				if (array[i] != null)
				{
					for (int j = 0; j < array[i].Length; j++)
					{
						totalsize += 4;
						firstsizeof_Renamed ++;
						secondhszie ++;
						if (array[i][j] != null)
						{
							totalsize += array[i][j].Length * sizeof_Renamed;
							threehszie += array[i][j].Length;
						}
					}
				}
			}
			// 26 = 4 length + 1 type + 1 width + five 4-byte counters. Example: {{{7, 8}}} gives
			// totalsize 4 + 4 + 8 = 16 and a 42-byte record with header counters 2, 1, 1, 2, 1,
			// followed by 1, 2, 7 and 8 as 4-byte values.
			int bodysize = 26;
			byte[] bytes = new byte[totalsize+ bodysize];
			byte[] temp1 = intToBytes(bytes.Length, 4, 0, lixiang);
			YXSystem.arraycopy(temp1, 0,bytes, 0, 4);
			bytes[4] = (byte) getTypeIndex(array);
			bytes[5] = (byte) sizeof_Renamed;
			temp1 = intToBytes(threehszie, 4, 0, lixiang);
			YXSystem.arraycopy(temp1, 0, bytes, 6, 4);
			temp1 = intToBytes(secondhszie, 4, 0, lixiang);
			YXSystem.arraycopy(temp1, 0, bytes,10, 4);
			temp1 = intToBytes(firsthszie, 4, 0, lixiang);
			YXSystem.arraycopy(temp1, 0, bytes,14, 4);
			temp1 = intToBytes(firstsizeof_Renamed, 4, 0, lixiang);
			YXSystem.arraycopy(temp1, 0, bytes,18, 4);
			temp1 = intToBytes(secondsizeof_Renamed, 4, 0, lixiang);
			YXSystem.arraycopy(temp1, 0, bytes,22, 4);
			int sizetemp = 0;
			for (int i = 0; i < array.Length; i++)
			{
				int hszie = 0;
				if (array[i] != null)
				{
					hszie = array[i].Length;
				}
				byte[] byte2 = new byte[4];
				byte2 = intToBytes(hszie, 4, 0, lixiang);
				YXSystem.arraycopy(byte2, 0, bytes,sizetemp + bodysize, 4);
				sizetemp += 4;
				if (hszie == 0)
				{
					continue;
				}
				for (int j = 0; j < array[i].Length; j++)
				{
					int hszie1 = 0;
					if (array[i][j] != null)
					{
						hszie1 = array[i][j].Length;
					}
					byte2 = intToBytes(hszie1, 4, 0, lixiang);
					YXSystem.arraycopy(byte2, 0, bytes,sizetemp + bodysize, 4);
					sizetemp += 4;
					if (hszie1 == 0)
					{
						continue;
					}
					for (int k = 0; k < array[i][j].Length; k++)
					{
						byte2 = intToBytes(array[i][j][k], sizeof_Renamed, 0, lixiang);
						YXSystem.arraycopy(byte2, 0, bytes, sizetemp + bodysize, sizeof_Renamed);
						sizetemp += sizeof_Renamed;
					}
				}
			}
			return bytes;
		}
		/// <summary>
		/// Same layout as the int[][][] writer, with 2-byte leaves.
		/// </summary>
		public static byte[] saveArrayToByteArray(short[][][] array, bool saveNull)
		{
			if (array == null)
			{
				if (!saveNull)
				{
					return null;
				}
				else
				{
					//空指针保存空标识
					byte[] temp = intToBytes(0, 4, 0, lixiang);
					return temp;
				}
			}
			byte sizeof_Renamed = YXConversion.sizeof_Renamed(array);
			int totalsize = 0;
			int firsthszie = array.Length;
			int secondhszie = 0;
			int threehszie = 0;
			int firstsizeof_Renamed = 0;
			int secondsizeof_Renamed = 0;
			for (int i = 0; i < array.Length; i++)
			{
				firstsizeof_Renamed ++;
				secondsizeof_Renamed ++;
			}
			for (int i = 0; i < array.Length; i++)
			{
				totalsize += 4;
				if (array[i] != null)
				{
					for (int j = 0; j < array[i].Length; j++)
					{
						totalsize += 4;
						firstsizeof_Renamed ++;
						secondhszie ++;
						if (array[i][j] != null)
						{
							totalsize += array[i][j].Length * sizeof_Renamed;
							threehszie += array[i][j].Length;
						}
					}
				}
			}
			int bodysize = 26;
			byte[] bytes = new byte[totalsize+ bodysize];
			byte[] temp1 = intToBytes(bytes.Length, 4, 0, lixiang);
			YXSystem.arraycopy(temp1, 0,bytes, 0, 4);
			bytes[4] = (byte) getTypeIndex(array);
			bytes[5] = (byte) sizeof_Renamed;
			temp1 = intToBytes(threehszie, 4, 0, lixiang);
			YXSystem.arraycopy(temp1, 0, bytes, 6, 4);
			temp1 = intToBytes(secondhszie, 4, 0, lixiang);
			YXSystem.arraycopy(temp1, 0, bytes,10, 4);
			temp1 = intToBytes(firsthszie, 4, 0, lixiang);
			YXSystem.arraycopy(temp1, 0, bytes,14, 4);
			temp1 = intToBytes(firstsizeof_Renamed, 4, 0, lixiang);
			YXSystem.arraycopy(temp1, 0, bytes,18, 4);
			temp1 = intToBytes(secondsizeof_Renamed, 4, 0, lixiang);
			YXSystem.arraycopy(temp1, 0, bytes,22, 4);
			int sizetemp = 0;
			for (int i = 0; i < array.Length; i++)
			{
				int hszie = 0;
				if (array[i] != null)
				{
					hszie = array[i].Length;
				}
				byte[] byte2 = new byte[4];
				byte2 = intToBytes(hszie, 4, 0, lixiang);
				YXSystem.arraycopy(byte2, 0, bytes,sizetemp + bodysize, 4);
				sizetemp += 4;
				if (hszie == 0)
				{
					continue;
				}
				for (int j = 0; j < array[i].Length; j++)
				{
					int hszie1 = 0;
					if (array[i][j] != null)
					{
						hszie1 = array[i][j].Length;
					}
					byte2 = intToBytes(hszie1, 4, 0, lixiang);
					YXSystem.arraycopy(byte2, 0, bytes,sizetemp + bodysize, 4);
					sizetemp += 4;
					if (hszie1 == 0)
					{
						continue;
					}
					for (int k = 0; k < array[i][j].Length; k++)
					{
						byte2 = intToBytes(array[i][j][k], sizeof_Renamed, 0, lixiang);
						YXSystem.arraycopy(byte2, 0, bytes, sizetemp + bodysize, sizeof_Renamed);
						sizetemp += sizeof_Renamed;
					}
				}
			}
			return bytes;
		}
		/// <summary>
		/// Same layout, with 8-byte leaves.
		/// </summary>
		public static byte[] saveArrayToByteArray(long[][][] array, bool saveNull)
		{
			if (array == null)
			{
				if (!saveNull)
				{
					return null;
				}
				else
				{
					//空指针保存空标识
					byte[] temp = intToBytes(0, 4, 0, lixiang);
					return temp;
				}
			}
			byte sizeof_Renamed = YXConversion.sizeof_Renamed(array);
			int totalsize = 0;
			int firsthszie = array.Length;
			int secondhszie = 0;
			int threehszie = 0;
			int firstsizeof_Renamed = 0;
			int secondsizeof_Renamed = 0;
			for (int i = 0; i < array.Length; i++)
			{
				firstsizeof_Renamed ++;
				secondsizeof_Renamed ++;
			}
			for (int i = 0; i < array.Length; i++)
			{
				totalsize += 4;
				if (array[i] != null)
				{
					for (int j = 0; j < array[i].Length; j++)
					{
						totalsize += 4;
						firstsizeof_Renamed ++;
						secondhszie ++;
						if (array[i][j] != null)
						{
							totalsize += array[i][j].Length * sizeof_Renamed;
							threehszie += array[i][j].Length;
						}
					}
				}
			}
			int bodysize = 26;
			byte[] bytes = new byte[totalsize+ bodysize];
			byte[] temp1 = intToBytes(bytes.Length, 4, 0, lixiang);
			YXSystem.arraycopy(temp1, 0,bytes, 0, 4);
			bytes[4] = (byte) getTypeIndex(array);
			bytes[5] = (byte) sizeof_Renamed;
			temp1 = intToBytes(threehszie, 4, 0, lixiang);
			YXSystem.arraycopy(temp1, 0, bytes, 6, 4);
			temp1 = intToBytes(secondhszie, 4, 0, lixiang);
			YXSystem.arraycopy(temp1, 0, bytes,10, 4);
			temp1 = intToBytes(firsthszie, 4, 0, lixiang);
			YXSystem.arraycopy(temp1, 0, bytes,14, 4);
			temp1 = intToBytes(firstsizeof_Renamed, 4, 0, lixiang);
			YXSystem.arraycopy(temp1, 0, bytes,18, 4);
			temp1 = intToBytes(secondsizeof_Renamed, 4, 0, lixiang);
			YXSystem.arraycopy(temp1, 0, bytes,22, 4);
			int sizetemp = 0;
			for (int i = 0; i < array.Length; i++)
			{
				int hszie = 0;
				if (array[i] != null)
				{
					hszie = array[i].Length;
				}
				byte[] byte2 = new byte[4];
				byte2 = intToBytes(hszie, 4, 0, lixiang);
				YXSystem.arraycopy(byte2, 0, bytes,sizetemp + bodysize, 4);
				sizetemp += 4;
				if (hszie == 0)
				{
					continue;
				}
				for (int j = 0; j < array[i].Length; j++)
				{
					int hszie1 = 0;
					if (array[i][j] != null)
					{
						hszie1 = array[i][j].Length;
					}
					byte2 = intToBytes(hszie1, 4, 0, lixiang);
					YXSystem.arraycopy(byte2, 0, bytes,sizetemp + bodysize, 4);
					sizetemp += 4;
					if (hszie1 == 0)
					{
						continue;
					}
					for (int k = 0; k < array[i][j].Length; k++)
					{
						byte2 = intToBytes(array[i][j][k], sizeof_Renamed, 0, lixiang);
						YXSystem.arraycopy(byte2, 0, bytes, sizetemp + bodysize, sizeof_Renamed);
						sizetemp += sizeof_Renamed;
					}
				}
			}
			return bytes;
		}
		/// <summary>
		/// Turns each string into terminated encoded bytes, writes the result as a byte[][][]
		/// record and relabels it 35.
		/// </summary>
		public static byte[] saveArrayToByteArray(string[][] array1, bool saveNull)
		{
			if (array1 == null)
			{
				if (!saveNull)
				{
					return null;
				}
				else
				{
					//空指针保存空标识
					byte[] temp = intToBytes(0, 4, 0, lixiang);
					return temp;
				}
			}
			// Mirrors the input's shape. Null rows and null strings stay null and end up written
			// as zero lengths.
			byte[][][] array = new byte[array1.Length][][];
			byte[] temp4 = null;
			for (int i = 0; i < array1.Length; i++)
			{
				if (array1[i] == null)
				{
					continue;
				}
				array[i] = new byte[array1[i].Length][];
				for (int j = 0; j < array1[i].Length; j++)
				{
					if (array1[i][j] == null)
					{
						continue;
					}
					string tempstr = array1[i][j];
					tempstr += weibiaoji;
					array[i][j] = stringToBytes(tempstr);
				}
			}
			temp4 = saveArrayToByteArray(array, saveNull); //总大小,标识,结果
			// Overwriting the type byte is the only difference from a plain byte[][][] record.
			temp4[4] = 35;
			return temp4;
		}

		/// <summary>
		/// 字符串转为byte数组
		/// </summary>
		public static byte[] stringToBytes(string str)
		{
			byte[] bytes = Encoding.GetEncoding(strType).GetBytes(str);
			return bytes;
		}

		/// <summary>
		/// Trims trailing zero bytes and decodes the rest with strType. Returns null when nothing
		/// remains.
		/// </summary>
		public static string bytesToString(byte[] returns){
			byte[] rs=modifyutfbytes(returns);
			if(rs==null)
			{
				return null;
			}
			return Encoding.GetEncoding(strType).GetString (rs);
		}

		/// <summary>
		/// UTF8Byte数组转为字符串
		/// </summary>
		public static string UTF8ByteArrayToString(byte[] characters)
		{
			// Always UTF-8, whatever strType holds, and without any terminator handling.
			UTF8Encoding encoding = new UTF8Encoding();
			string constructedString = encoding.GetString(characters);
			return (constructedString);
		}

		/// <summary>
		/// 字符串转为UTF8Byte数组
		/// </summary>
		public static byte[] StringToUTF8ByteArray(string pXmlString)
		{
			UTF8Encoding encoding = new UTF8Encoding();
			byte[] byteArray = encoding.GetBytes(pXmlString);
			return byteArray;
		}
		/// <summary>
		/// Same three-level layout, with 1-byte leaves. string[][] values are written through this
		/// writer as well.
		/// </summary>
		public static byte[] saveArrayToByteArray(byte[][][] array, bool saveNull)
		{
			if (array == null)
			{
				if (!saveNull)
				{
					return null;
				}
				else
				{
					//空指针保存空标识
					byte[] temp = intToBytes(0, 4, 0, lixiang);
					return temp;
				}
			}
			byte sizeof_Renamed = YXConversion.sizeof_Renamed(array);
			int totalsize = 0;
			int firsthszie = array.Length;
			int secondhszie = 0;
			int threehszie = 0;
			int firstsizeof_Renamed = 0;
			int secondsizeof_Renamed = 0;
			for (int i = 0; i < array.Length; i++)
			{
				firstsizeof_Renamed ++;
				secondsizeof_Renamed ++;
			}
			for (int i = 0; i < array.Length; i++)
			{
				totalsize += 4;
				if (array[i] != null)
				{
					for (int j = 0; j < array[i].Length; j++)
					{
						totalsize += 4;
						firstsizeof_Renamed ++;
						secondhszie ++;
						if (array[i][j] != null)
						{
							totalsize += array[i][j].Length * sizeof_Renamed;
							threehszie += array[i][j].Length;
						}
					}
				}
			}
			int bodysize = 26;
			byte[] bytes = new byte[totalsize+ bodysize];
			byte[] temp1 = intToBytes(bytes.Length, 4, 0, lixiang);
			YXSystem.arraycopy(temp1, 0,bytes, 0, 4);
			bytes[4] = (byte) getTypeIndex(array);
			bytes[5] = (byte) sizeof_Renamed;
			temp1 = intToBytes(threehszie, 4, 0, lixiang);
			YXSystem.arraycopy(temp1, 0, bytes, 6, 4);
			temp1 = intToBytes(secondhszie, 4, 0, lixiang);
			YXSystem.arraycopy(temp1, 0, bytes,10, 4);
			temp1 = intToBytes(firsthszie, 4, 0, lixiang);
			YXSystem.arraycopy(temp1, 0, bytes,14, 4);
			temp1 = intToBytes(firstsizeof_Renamed, 4, 0, lixiang);
			YXSystem.arraycopy(temp1, 0, bytes,18, 4);
			temp1 = intToBytes(secondsizeof_Renamed, 4, 0, lixiang);
			YXSystem.arraycopy(temp1, 0, bytes,22, 4);
			int sizetemp = 0;
			for (int i = 0; i < array.Length; i++)
			{
				int hszie = 0;
				if (array[i] != null)
				{
					hszie = array[i].Length;
				}
				byte[] byte2 = new byte[4];
				byte2 = intToBytes(hszie, 4, 0, lixiang);
				YXSystem.arraycopy(byte2, 0, bytes,sizetemp + bodysize, 4);
				sizetemp += 4;
				if (hszie == 0)
				{
					continue;
				}
				for (int j = 0; j < array[i].Length; j++)
				{
					int hszie1 = 0;
					if (array[i][j] != null)
					{
						hszie1 = array[i][j].Length;
					}
					byte2 = intToBytes(hszie1, 4, 0, lixiang);
					YXSystem.arraycopy(byte2, 0, bytes,sizetemp + bodysize, 4);
					sizetemp += 4;
					if (hszie1 == 0)
					{
						continue;
					}
					for (int k = 0; k < array[i][j].Length; k++)
					{
						byte2 = intToBytes(array[i][j][k], sizeof_Renamed, 0, lixiang);
						YXSystem.arraycopy(byte2, 0, bytes, sizetemp + bodysize, sizeof_Renamed);
						sizetemp += sizeof_Renamed;
					}
				}
			}
			return bytes;
		}
		/// <summary>
		/// Same three-level layout. Each bool takes one byte holding 1 or 0, unlike the bit-packed
		/// one-level form.
		/// </summary>
		public static byte[] saveArrayToByteArray(bool[][][] array, bool saveNull)
		{
			if (array == null)
			{
				if (!saveNull)
				{
					return null;
				}
				else
				{
					//空指针保存空标识
					byte[] temp = intToBytes(0, 4, 0, lixiang);
					return temp;
				}
			}
			byte sizeof_Renamed = YXConversion.sizeof_Renamed(array);
			int totalsize = 0;
			int firsthszie = array.Length;
			int secondhszie = 0;
			int threehszie = 0;
			int firstsizeof_Renamed = 0;
			int secondsizeof_Renamed = 0;
			for (int i = 0; i < array.Length; i++)
			{
				firstsizeof_Renamed ++;
				secondsizeof_Renamed ++;
			}
			for (int i = 0; i < array.Length; i++)
			{
				totalsize += 4;
				if (array[i] != null)
				{
					for (int j = 0; j < array[i].Length; j++)
					{
						totalsize += 4;
						firstsizeof_Renamed ++;
						secondhszie ++;
						if (array[i][j] != null)
						{
							totalsize += array[i][j].Length * sizeof_Renamed;
							threehszie += array[i][j].Length;
						}
					}
				}
			}
			int bodysize = 26;
			byte[] bytes = new byte[totalsize+ bodysize];
			byte[] temp1 = intToBytes(bytes.Length, 4, 0, lixiang);
			YXSystem.arraycopy(temp1, 0,bytes, 0, 4);
			bytes[4] = (byte) getTypeIndex(array);
			bytes[5] = (byte) sizeof_Renamed;
			temp1 = intToBytes(threehszie, 4, 0, lixiang);
			YXSystem.arraycopy(temp1, 0, bytes, 6, 4);
			temp1 = intToBytes(secondhszie, 4, 0, lixiang);
			YXSystem.arraycopy(temp1, 0, bytes,10, 4);
			temp1 = intToBytes(firsthszie, 4, 0, lixiang);
			YXSystem.arraycopy(temp1, 0, bytes,14, 4);
			temp1 = intToBytes(firstsizeof_Renamed, 4, 0, lixiang);
			YXSystem.arraycopy(temp1, 0, bytes,18, 4);
			temp1 = intToBytes(secondsizeof_Renamed, 4, 0, lixiang);
			YXSystem.arraycopy(temp1, 0, bytes,22, 4);
			int sizetemp = 0;
			for (int i = 0; i < array.Length; i++)
			{
				int hszie = 0;
				if (array[i] != null)
				{
					hszie = array[i].Length;
				}
				byte[] byte2 = new byte[4];
				byte2 = intToBytes(hszie, 4, 0, lixiang);
				YXSystem.arraycopy(byte2, 0, bytes,sizetemp + bodysize, 4);
				sizetemp += 4;
				if (hszie == 0)
				{
					continue;
				}
				for (int j = 0; j < array[i].Length; j++)
				{
					int hszie1 = 0;
					if (array[i][j] != null)
					{
						hszie1 = array[i][j].Length;
					}
					byte2 = intToBytes(hszie1, 4, 0, lixiang);
					YXSystem.arraycopy(byte2, 0, bytes,sizetemp + bodysize, 4);
					sizetemp += 4;
					if (hszie1 == 0)
					{
						continue;
					}
					for (int k = 0; k < array[i][j].Length; k++)
					{
						byte2 = intToBytes((array[i][j][k] ? 1 : 0), sizeof_Renamed, 0, lixiang);
						YXSystem.arraycopy(byte2, 0, bytes, sizetemp + bodysize, sizeof_Renamed);
						sizetemp += sizeof_Renamed;
					}
				}
			}
			return bytes;
		}
		/// <summary>
		/// Same two-level layout as long[][], with 2-byte elements.
		/// </summary>
		public static byte[] saveArrayToByteArray(short[][] array, bool saveNull)
		{
			if (array == null)
			{
				if (!saveNull)
				{
					return null;
				}
				else
				{
					//空指针保存空标识
					byte[] temp = intToBytes(0, 4, 0, lixiang);
					return temp;
				}
			}
			byte sizeof_Renamed = YXConversion.sizeof_Renamed(array);
			int totalsize = 0;
			int firsthszie = 0;
			int secondhszie = 0;
			firsthszie += array.Length;
			for (int i = 0; i < array.Length; i++)
			{
				totalsize += 4;
				if (array[i] != null)
				{
					totalsize += array[i].Length * sizeof_Renamed;
					secondhszie += array[i].Length;
				}
			}
			int bodysize = 14;
			byte[] bytes = new byte[totalsize+ bodysize];
			byte[] temp1 = intToBytes(bytes.Length, 4, 0, lixiang);
			YXSystem.arraycopy(temp1, 0,bytes, 0, 4);
			bytes[4] = (byte) getTypeIndex(array);
			bytes[5] = (byte) sizeof_Renamed;
			temp1 = intToBytes(secondhszie, 4, 0, lixiang);
			YXSystem.arraycopy(temp1, 0, bytes, 6, 4);
			temp1 = intToBytes(firsthszie, 4, 0, lixiang);
			YXSystem.arraycopy(temp1, 0, bytes,10, 4);
			int sizetemp = 0;
			for (int i = 0; i < array.Length; i++)
			{
				int hszie = 0;
				if (array[i] != null)
				{
					hszie = array[i].Length;
				}
				byte[] byte2 = new byte[4];
				byte2 = intToBytes(hszie, 4, 0, lixiang);
				YXSystem.arraycopy(byte2, 0, bytes,sizetemp + bodysize, 4);
				sizetemp += 4;
				if (hszie == 0)
				{
					continue;
				}
				for (int j = 0; j < array[i].Length; j++)
				{
					byte2 = intToBytes(array[i][j], sizeof_Renamed, 0, lixiang);
					YXSystem.arraycopy(byte2, 0, bytes, sizetemp + bodysize, sizeof_Renamed);
					sizetemp += sizeof_Renamed;
				}
			}
			return bytes;
		}
		/// <summary>
		/// Same two-level layout, with 1-byte elements. string[] values are written through this
		/// writer.
		/// </summary>
		public static byte[] saveArrayToByteArray(byte[][] array, bool saveNull)
		{
			if (array == null)
			{
				if (!saveNull)
				{
					return null;
				}
				else
				{
					//空指针保存空标识
					byte[] temp = intToBytes(0, 4, 0, lixiang);
					return temp;
				}
			}
			byte sizeof_Renamed = YXConversion.sizeof_Renamed(array);
			int totalsize = 0;
			int firsthszie = 0;
			int secondhszie = 0;
			firsthszie += array.Length;
			for (int i = 0; i < array.Length; i++)
			{
				totalsize += 4;
				if (array[i] != null)
				{
					totalsize += array[i].Length * sizeof_Renamed;
					secondhszie += array[i].Length;
				}
			}
			int bodysize = 14;
			byte[] bytes = new byte[totalsize+ bodysize];
			byte[] temp1 = intToBytes(bytes.Length, 4, 0, lixiang);
			YXSystem.arraycopy(temp1, 0,bytes, 0, 4);
			bytes[4] = (byte) getTypeIndex(array);
			bytes[5] = (byte) sizeof_Renamed;
			temp1 = intToBytes(secondhszie, 4, 0, lixiang);
			YXSystem.arraycopy(temp1, 0, bytes, 6, 4);
			temp1 = intToBytes(firsthszie, 4, 0, lixiang);
			YXSystem.arraycopy(temp1, 0, bytes,10, 4);
			int sizetemp = 0;
			for (int i = 0; i < array.Length; i++)
			{
				int hszie = 0;
				if (array[i] != null)
				{
					hszie = array[i].Length;
				}
				byte[] byte2 = new byte[4];
				byte2 = intToBytes(hszie, 4, 0, lixiang);
				YXSystem.arraycopy(byte2, 0, bytes,sizetemp + bodysize, 4);
				sizetemp += 4;
				if (hszie == 0)
				{
					continue;
				}
				for (int j = 0; j < array[i].Length; j++)
				{
					byte2 = intToBytes(array[i][j], sizeof_Renamed, 0, lixiang);
					YXSystem.arraycopy(byte2, 0, bytes, sizetemp + bodysize, sizeof_Renamed);
					sizetemp += sizeof_Renamed;
				}
			}
			return bytes;
		}
		/// <summary>
		/// Two-level layout with one byte per bool: 1 for true, 0 for false.
		/// </summary>
		public static byte[] saveArrayToByteArray(bool[][] array, bool saveNull)
		{
			if (array == null)
			{
				if (!saveNull)
				{
					return null;
				}
				else
				{
					//空指针保存空标识
					byte[] temp = intToBytes(0, 4, 0, lixiang);
					return temp;
				}
			}
			byte sizeof_Renamed = YXConversion.sizeof_Renamed(array);
			int totalsize = 0;
			int firsthszie = 0;
			int secondhszie = 0;
			firsthszie += array.Length;
			for (int i = 0; i < array.Length; i++)
			{
				totalsize += 4;
				if (array[i] != null)
				{
					totalsize += array[i].Length * sizeof_Renamed;
					secondhszie += array[i].Length;
				}
			}
			int bodysize = 14;
			byte[] bytes = new byte[totalsize+ bodysize];
			byte[] temp1 = intToBytes(bytes.Length, 4, 0, lixiang);
			YXSystem.arraycopy(temp1, 0,bytes, 0, 4);
			bytes[4] = (byte) getTypeIndex(array);
			bytes[5] = (byte) sizeof_Renamed;
			temp1 = intToBytes(secondhszie, 4, 0, lixiang);
			YXSystem.arraycopy(temp1, 0, bytes, 6, 4);
			temp1 = intToBytes(firsthszie, 4, 0, lixiang);
			YXSystem.arraycopy(temp1, 0, bytes,10, 4);
			int sizetemp = 0;
			for (int i = 0; i < array.Length; i++)
			{
				int hszie = 0;
				if (array[i] != null)
				{
					hszie = array[i].Length;
				}
				byte[] byte2 = new byte[4];
				byte2 = intToBytes(hszie, 4, 0, lixiang);
				YXSystem.arraycopy(byte2, 0, bytes,sizetemp + bodysize, 4);
				sizetemp += 4;
				if (hszie == 0)
				{
					continue;
				}
				for (int j = 0; j < array[i].Length; j++)
				{
					byte2 = intToBytes((array[i][j] ? 1 : 0), sizeof_Renamed, 0, lixiang);
					YXSystem.arraycopy(byte2, 0, bytes, sizetemp + bodysize, sizeof_Renamed);
					sizetemp += sizeof_Renamed;
				}
			}
			return bytes;
		}
		/// <summary>
		/// Each non-null string becomes terminated encoded bytes in a byte[][] record. The type
		/// byte then becomes type, or 25 when type is -1.
		/// </summary>
		public static byte[] saveArrayToByteArray(string[] array, bool saveNull, int type)
		{
			if (array == null)
			{
				if (!saveNull)
				{
					return null;
				}
				else
				{
					//空指针保存空标识
					byte[] temp = intToBytes(0, 4, 0, lixiang);
					return temp;
				}
			}
			byte[][] array1 = new byte[array.Length][];
			byte[] temp4 = null;
			for (int i = 0; i < array.Length; i++)
			{
				if (array[i] == null)
				{
					continue;
				}
				string tempstr = array[i];
				tempstr += weibiaoji;
				array1[i] = stringToBytes(tempstr);
			}
			temp4 = saveArrayToByteArray(array1, saveNull); //总大小,标识,结果
			if(type!=-1)
			{
				temp4[4] = (byte) type;
			}else{
				temp4[4] = 25;
			}
			return temp4;
		}
		/// <summary>
		/// Example: {-2} gives 00 00 00 08, 12, 02, FF FE.
		/// </summary>
		public static byte[] saveArrayToByteArray(short[] array, bool saveNull)
		{
			if (array == null)
			{
				if (!saveNull)
				{
					return null;
				}
				else
				{
					//空指针保存空标识
					byte[] temp = intToBytes(0, 4, 0, lixiang);
					return temp;
				}
			}
			byte sizeof_Renamed = YXConversion.sizeof_Renamed(array);
			int totalsize = array.Length * sizeof_Renamed;
			byte[] bytes = new byte[totalsize + 2 + 4];
			byte[] temp2 = intToBytes(bytes.Length, 4, 0, lixiang);
			YXSystem.arraycopy(temp2, 0, bytes, 0, 4);
			bytes[4] = (byte) getTypeIndex(array);
			bytes[5] = (byte) sizeof_Renamed;
			int sizetemp = 0;
			int i = 0;
			while (sizetemp < totalsize)
			{
				byte[] byte2 = new byte[sizeof_Renamed];
				byte2 = intToBytes(array[i], sizeof_Renamed, 0, lixiang);
				YXSystem.arraycopy(byte2, 0, bytes, sizetemp + 2 + 4, sizeof_Renamed);
				sizetemp += sizeof_Renamed;
				i++;
			}
			return bytes;
		}
		/// <summary>
		/// Bit-packs a one-level bool array eight to a byte, lowest bit first. Each byte starts as
		/// 0xFF, and a true value clears its bit, so false bits and unused bits stay set.
		/// </summary>
		public static byte[] saveArrayToByteArray(bool[] array, bool saveNull)
		{
			if (array == null)
			{
				if (!saveNull)
				{
					return null;
				}
				else
				{
					//空指针保存空标识
					byte[] temp = intToBytes(0, 4, 0, lixiang);
					return temp;
				}
			}
			byte sizeof_Renamed = YXConversion.sizeof_Renamed(array);
			int endc = 0;
			// endc rounds the byte count up, so 11 bools take 2 bytes.
			if (array.Length / 8 * 8 < array.Length)
			{
				endc = 1;
			}
			int totalsize = (array.Length / 8+endc) * sizeof_Renamed;
			byte[] bytes = new byte[totalsize + 2 + 4];
			// The length field counts bools, not bytes: 11 bools store 17 although the record is 8
			// bytes long. Decoding case 10 relies on this to recover the count.
			byte[] temp2 = intToBytes(array.Length + 2 + 4, 4, 0, lixiang);
			YXSystem.arraycopy(temp2, 0, bytes, 0, 4);
			bytes[4] = (byte) getTypeIndex(array);
			bytes[5] = (byte) sizeof_Renamed;
			byte sc = unchecked((byte) 0xff);
			byte sc1 = sc;
			int now = 0;
			int start=0;
			for (int j = 0; j < array.Length; j++)
			{
				// A full byte is flushed before the ninth value of each group is handled, and the
				// current byte is flushed after the last value, so a partial last byte keeps its
				// unused high bits set.
				if (now == 8) {
					bytes [start + 2 + 4] = (byte)sc1;
					start++;
					sc1 = sc;
					now = 0;
				}
				// A true value clears bit now: the bits above are shifted out and back, the bits
				// below are kept by the unsigned mask shift, and the two parts are OR-ed together.
				// Example: true, false, true turns 0xFF into 0xFE and then 0xFA.
				if (array [j] == true) {
					if (now == 0) {
						sc1 = (byte)(sc1 >> 1 << 1);
					} else {
						sc1 = (byte)((sc1 >> now + 1 << now + 1) | (int)((uint)(sc1 << (32 - now)) >> (32 - now)));
					}
				}
				now ++;
				if (j == array.Length - 1) {
					bytes [start + 2 + 4] = (byte)sc1;
					start++;
				} 
			}
			return bytes;
		}

		/// <summary>
		///  向量转换为整型数组
		/// </summary>
		/// <param name="temp">
		/// 向量数组
		/// </param>
		/// <returns>
		///   整型数组
		/// </returns>
		public static long[] vector2ToIntArray(Vector2[] temp)
		{
			// Fixed point with four decimals, x and y interleaved. The cast truncates toward zero,
			// so 1.23456 becomes 12345 and -0.00005 becomes 0.
			long[] res = new long[temp.Length * 2];
			for (int i = 0, j = 0; i < temp.Length; i++, j += 2)
			{
				res[j] = (long) (temp[i].x * 10000);
				res[j + 1] = (long) (temp[i].y * 10000);
			}
			return res;
		}

		/// <summary>
		///  整形数组换转为向量数组
		/// </summary>
		/// <param name="temp">
		/// 整形数组
		/// </param>
		/// <returns>
		///   向量数组
		/// </returns>
		public static Vector2[] intArrayToVector2(long[] temp)
		{
			// Reverses vector2ToIntArray by dividing each pair by 10000, so 12345 becomes 1.2345.
			// An odd final element is ignored.
			Vector2[] res = new Vector2[temp.Length / 2];
			for (int i = 0, j = 0; i < res.Length; i++, j += 2)
			{
				res[i].x = temp[j] / 10000.0f;
				res[i].y = temp[j + 1] / 10000.0f;
			}
			return res;
		}

		/// <summary>
		///  浮点型数组转换为整形数组
		/// </summary>
		/// <param name="temp">
		/// 浮点型数组
		/// </param>
		/// <returns>
		///   整形数组
		/// </returns>
		public static long[] floatArrayToIntArray(float[] temp)
		{
			// Same scale of 10000 with truncation: 0.5f becomes 5000 and 0.00009f becomes 0.
			long[] res = new long[temp.Length];
			for (int i = 0; i < temp.Length; i++)
			{
				res[i] = (long) (temp[i] * 10000.0f);
			}
			return res;
		}

		/// <summary>
		///  整形数组转为浮点数组
		/// </summary>
		/// <param name="temp">
		/// 整形数组
		/// </param>
		/// <returns>
		///   浮点数组
		/// </returns>
		public static float[] intArrayToFloatArray(long[] temp)
		{
			// Divides by 10000. Float precision limits the result, so very large values lose their
			// low digits.
			float[] res = new float[temp.Length];
			for (int i = 0; i < res.Length; i++)
			{
				res[i] = temp[i] / 10000.0f;
			}
			return res;
		}
	}

}
