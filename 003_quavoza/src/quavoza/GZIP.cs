/*
 * Inflates an in-memory gzip member into a byte array sized from the trailer's length field.
 * decode checks the magic bytes and method, skips the optional header fields named by the flag
 * byte, and then decodes DEFLATE blocks (stored, fixed Huffman or dynamic Huffman) until one
 * carries the final bit. readBits and readCode share one bit cursor kept in static fields, which
 * decode resets on entry, so one decode must finish before another starts. Huffman tables are flat
 * int arrays built by createHuffmanTree and walked one bit at a time by readCode.
 */
using System;


namespace quavoza
{
	public class GZIP
	{

		// GZIP header FLG bits (see RFC 1952)
		private static  int FTEXT_MASK = 0x01;

		private static  int FHCRC_MASK = 0x02;

		private static  int FEXTRA_MASK = 0x04;

		private static  int FNAME_MASK = 0x08;

		private static  int FCOMMENT_MASK = 0x10;

		// DEFLATE block type (see RFC 1951)
		private static  int BTYPE_NONE = 0x00;

		private static  int BTYPE_FIXED = 0x01;

		private static  int BTYPE_DYNAMIC = 0x02;

		private static  int BTYPE_RESERVED = 0x03;

		// Huffman tree parameters
		private static  int MAX_BITS = 16;

		private static  int MAX_CODE_LITERALS = 287;

		private static  int MAX_CODE_DISTANCES = 31;

		private static  int MAX_CODE_LENGTHS = 18;

		private static  int EOB_CODE = 256;

		// Indices used during decoding
		private static  int gzipIndex = 0;

		/// <summary>
		/// The byte currently being consumed bit by bit.
		/// </summary>
		private static  int gzipByte = 0;

		/// <summary>
		/// Bits of gzipByte already used, 0 to 7; at 0 the next read loads a fresh byte from
		/// gzipIndex.
		/// </summary>
		private static  int gzipBit = 0;


		public GZIP ()
		{
		}

		/// <summary>
		/// This table and LENGTH_VALUES are indexed by length symbol minus 257: a length is the
		/// base value plus that many extra bits.
		/// </summary>
		private static readonly int[] LENGTH_EXTRA_BITS = {
			0, 0, 0, 0, 0, 0, 0, 0,
			1, 1, 1, 1, 2, 2, 2, 2,
			3, 3, 3, 3, 4, 4, 4, 4,
			5, 5, 5, 5, 0, 99, 99
		};

		private static readonly int[] LENGTH_VALUES = {
			3, 4, 5, 6, 7, 8, 9, 10,
			11, 13, 15, 17, 19, 23, 27, 31,
			35, 43, 51, 59, 67, 83, 99, 115,
			131, 163, 195, 227, 258, 0, 0
		};

		private static readonly int[] DISTANCE_EXTRA_BITS = {
			0, 0, 0, 0, 1, 1, 2, 2,
			3, 3, 4, 4, 5, 5, 6, 6,
			7, 7, 8, 8, 9, 9, 10, 10,
			11, 11, 12, 12, 13, 13
		};

		private static readonly int[] DISTANCE_VALUES = {
			1, 2, 3, 4, 5, 7, 9, 13,
			17, 25, 33, 49, 65, 97, 129, 193,
			257, 385, 513, 769, 1025, 1537, 2049, 3073,
			4097, 6145, 8193, 12289, 16385, 24577
		};

		/// <summary>
		/// The order in which 3-bit code-length-code lengths appear in a dynamic block header.
		/// </summary>
		private static readonly int[] DYNAMIC_LENGTH_ORDER = {
			16, 17, 18, 0, 8, 7, 9, 6, 10, 5,
			11, 4, 12, 3, 13, 2, 14, 1, 15
		};


		public static byte[] decode (byte[] gzip)
		{
			//  判断是否有合法的GZip压缩文件
			gzipBit = gzipByte = gzipIndex = 0;



			// readBits assembles bytes low byte first, so the magic bytes 0x1f, 0x8b read as
			// 0x8b1f; the next byte must be 8, the deflate method.
			if (readBits (gzip, 16) != 0x8b1f
			    || readBits (gzip, 	8) != 8)
			{
				throw new System.IO.IOException ("Invalid GZIP format");
			}
			// 忽略的信息
			int flag = readBits (gzip, 8);
			// Skips the 4-byte time and the two one-byte fields after it. Moving gzipIndex
			// directly is valid only while gzipBit is 0, as it is after whole-byte reads.
			gzipIndex += 6;

			// 掠过额外地信息
			if ((flag & FEXTRA_MASK) != 0)
			{
				gzipIndex += readBits (gzip, 16);
			}

			// 掠过文件名称等信息的字符串...有的话
			if ((flag & FNAME_MASK) != 0)
			{
				// FNAME and FCOMMENT are zero-terminated, and the loop stops just past the
				// terminator.
				while (gzip [gzipIndex++] != 0)
					;
			}

			if ((flag & FCOMMENT_MASK) != 0)
			{
				while (gzip [gzipIndex++] != 0)
					;
			}

			// 掠过CRC校验位
			if ((flag & FHCRC_MASK) != 0)
			{
				gzipIndex += 2;
			}


			// 解压GZip数据部分
			int i = gzipIndex;
			// The last four bytes hold the uncompressed size, low half first; the output is
			// allocated to exactly that size, and the cursor then goes back to the first block.
			gzipIndex = gzip.Length - 4; // 倒数四位

			byte[] outdata_0 = new byte[readBits (gzip, 16) | (readBits (gzip, 16) << 16)];
			int count = 0;
			gzipIndex = i;
			// 预分配并声明有用的变量
			int n;
			int t;
			do
			{
				// Each block starts with a final-block bit and a 2-bit block type.
				n = readBits (gzip, 1);
				t = readBits (gzip, 2);

				if (t == BTYPE_NONE)
				{
					// Stored block: the rest of the current byte is dropped to reach a byte
					// boundary, then a 2-byte length and its 2-byte complement precede the bytes
					// copied as they are.
					gzipBit = 0; // 转到一个字边界

					int len = readBits (gzip, 16);
					int ilen = readBits (gzip, 16);
					System.Array.Copy (gzip, gzipIndex, outdata_0, count, len);
					gzipIndex += len;
					count += len;
				}
				else
				{
					// Build the decoding tables
					int[] literalTree, distanceTree;
					if (t == BTYPE_DYNAMIC)
					{
						int literals = readBits (gzip, 5) + 257;
						int distances = readBits (gzip, 5) + 1;
						int codeLengths = readBits (gzip, 4) + 4;



						// Lengths not given in the header stay 0, so those code-length symbols get
						// no code.
						byte[] codeLengthsLength_ = new byte[19];

						for (int j_ = 0; j_ < codeLengths; j_++)
						{
							codeLengthsLength_ [DYNAMIC_LENGTH_ORDER [j_]] = (byte)readBits (gzip, 3);
						}
						int[] codeLengthsTree_ = createHuffmanTree (codeLengthsLength_, MAX_CODE_LENGTHS);

						// Literal/length and distance code lengths form one sequence, so a run may
						// cross from one set into the other.
						byte[] allLengths_ = decodeCodeLengths (gzip, 	codeLengthsTree_, literals + distances);
						byte[] litLengths_ = new byte[literals];
						byte[] distLengths_ = new byte[distances];
						System.Array.Copy (allLengths_, 0, litLengths_, 0, literals);
						System.Array.Copy (allLengths_, literals, distLengths_, 0, distances);

						// maxCode is the highest symbol number, hence count - 1.
						literalTree =  createHuffmanTree (litLengths_, literals - 1);

						distanceTree =  createHuffmanTree (distLengths_, distances - 1);

					}
					else
					{
						// fill literal length codes
						byte[] literalLengths_ = new byte[288];
						// Fixed code lengths: 8 bits for 0-143, 9 for 144-255, 7 for 256-279, 8
						// for 280-287, and 5 for every distance code.
						for (int i_ = 0; i_ < 144; i_++)
						{
							literalLengths_ [i_] = 8;
						}

						for (int i_ = 144; i_ < 256; i_++)
						{
							literalLengths_ [i_] = 9;
						}

						for (int i_ = 256; i_ < 280; i_++)
						{
							literalLengths_ [i_] = 7;
						}

						for (int i_ = 280; i_ < 288; i_++)
						{
							literalLengths_ [i_] = 8;
						}

						literalTree = createHuffmanTree (literalLengths_, MAX_CODE_LITERALS);

						// fill distance lengths
						byte[] distanceLengths = new byte[32];
						for (int i_ = 0; i_ < distanceLengths.Length; i_++)
						{
							distanceLengths [i_] = 5;
						}
						distanceTree = createHuffmanTree (distanceLengths, MAX_CODE_DISTANCES);
					}

					// Decode the data
					int symbol = 0, extraBits = 0, offset = 0, len = 0, distance = 0;
					// Symbols below 256 are literal bytes, 256 ends the block, and higher ones
					// start a length/distance pair.
					while ((symbol = readCode (gzip, literalTree))/*readCode()返回该位对应的字符值 */ != EOB_CODE)
					{
						if (symbol > EOB_CODE)
						{
							// Decode the length field.
							symbol -= 257;
							// Example: symbol 266 gives index 9, base 13 plus 1 extra bit, so a
							// length of 13 or 14; distance symbol 4 gives base 5 plus 1 extra bit,
							// so 5 or 6.
							len = LENGTH_VALUES [symbol];
							if ((extraBits = LENGTH_EXTRA_BITS [symbol]) > 0)
							{
								len += readBits (gzip, extraBits);
							}
							// Decode the distance field.
							symbol = readCode (gzip, distanceTree);
							distance = DISTANCE_VALUES [symbol];
							if ((extraBits = DISTANCE_EXTRA_BITS [symbol]) > 0)
							{
								distance += readBits (gzip, 	extraBits);
							}
							// Copy the block
							offset = count - distance;
							// When the length exceeds the distance, source and destination
							// overlap, so copying goes in chunks that are already written, each
							// twice the last. Example: count 10, distance 1, len 5 copies 1 byte
							// to 10, 2 bytes to 11-12, then 2 bytes to 13-14, all from offset 9,
							// so that byte repeats five times.
							while (len > distance)
							{
								System.Array.Copy (outdata_0, offset, outdata_0, 	count, distance);
								count += distance;
								len -= distance;
								distance <<= 1;
							}
							System.Array.Copy (outdata_0, offset, outdata_0, count, len);
							count += len;
						}
						else
						{
							// Literal character
							outdata_0 [count++] = (byte)symbol;
						}
					}
				}
			} while (n == 0);


			// 返回解压以后的数据....
			return outdata_0;
		}

		// 读取比特位。。。
		private static int readBits (byte[] gzip, 	int n)
		{
			// Returns the next n bits, least significant first: the unused high bits of the
			// current byte come first, and further bytes are ORed in above them. Example: at a
			// byte boundary over 0b10110101, readBits(3) returns 0b101 and leaves gzipBit at 3,
			// and a following readBits(2) returns 0b10.
			int b;
			if (gzipBit == 0)
			{
				b = (int)(gzip [gzipIndex++] & 0xff);
				gzipByte = b;
			}
			else
			{
				b = 	gzipByte >> (gzipBit);
			}
			int value = b;
			for (int shift = 8 - gzipBit; shift < n; shift += 8)
			{
				gzipByte = (	gzip [gzipIndex++] & 0xff);
				value |= gzipByte << (shift & 0x1f);
			}

			// When a read ends exactly on a byte boundary gzipBit wraps to 0, and the next call
			// loads a new byte.
			gzipBit = (gzipBit + n) & 7;
			return value & ((1 << n) - 1);
		}

		// 子节点的值
		private static int readCode (byte[] gzip, 	int[] tree)
		{

			// An internal node packs its 0-child index in the upper 16 bits and its 1-child in the
			// lower 16; a leaf has the sign bit set and the symbol in the low bits, so the walk
			// stops once the value turns negative.
			int treeType = tree [0];

			while (treeType >= 0)
			{

				if (gzipBit == 0)
				{
					gzipByte = (int)(gzip [gzipIndex++] & 0xff);
				}
				treeType = ((gzipByte & (1 << gzipBit)) == 0 ? 	tree [	treeType >> 16] : 	tree [treeType & 0xffff]);
				gzipBit = (gzipBit + 1) & 7;
			}
			//walk：左子树标记为0，右子树标记为1

			return treeType & 0xffff;
		}




		// 解析码值的长度...
		private static byte[] decodeCodeLengths (byte[] gzip, 	int[] lengthTree, int count)
		{
			// Expands run-length coded lengths: 0-15 are lengths, 16 repeats the previous length
			// 3-6 times, 17 writes 3-10 zeros and 18 writes 11-138 zeros. Example: 18 with extra
			// bits 5 writes 16 zeros.
			byte[] code = new byte[count];
			int index_ = 0;
			int prevCode = 0;
			for (; index_ < count; ) {
				int nextCode = readCode (gzip, lengthTree);
				if (nextCode >= 16) {

					int length_ = 0;
					if (nextCode == 16) {
						length_ = 3 + readBits (gzip, 2);
						nextCode = prevCode;
					} else {
						if (nextCode == 17) {
							length_ = 3 + readBits (gzip, 3);
						} else {
							length_ = 11 + readBits (gzip, 7);
						}
						// After a run of zeros the previous length is 0, which a following 16
						// repeats.
						nextCode = 0;
					}
					while (length_-- > 0) {
						code [index_++] = (byte)nextCode;
					}
				} else {
					code [index_++] = (byte)nextCode;
				}
				prevCode = nextCode;
			}
			return code;
		}


		/// <summary>
		/// Builds canonical codes for bits[0..maxCode]: the codes of each length are consecutive,
		/// assigned in symbol order and placed after all shorter codes, and length 0 leaves a
		/// symbol out. Example: lengths {2, 1, 3, 3} give codes 10, 0, 110, 111.
		/// </summary>
		private static int[] createHuffmanTree (byte[] bits, int maxCode)
		{	

			int[] tempBits = new int[MAX_BITS + 1];
			for (int i_ = 0; i_ < bits.Length; i_++)
			{
				tempBits [bits [i_]]++;
			}
			int code = 0;
			// Zero lengths were counted by the loop but must take no code space, so their count is
			// cleared.
			tempBits [0] = 0;
			int[] nextCode = new int[MAX_BITS + 1];
			for (int i_ = 1; i_ <= MAX_BITS; i_++)
			{
				// The first code of each length is the previous first code plus the number of
				// codes one bit shorter, shifted left one bit.
				nextCode [i_] = code = (code + tempBits [i_ - 1]) << 1;
			}
			// Room for the 2n - 1 nodes of a full tree over n = maxCode + 1 symbols, plus spare
			// slots; node 0 is the root and new nodes come from lastpos upward.
			int[] tree = new int[(maxCode << 1) + MAX_BITS/*扩充足够数组长度*/];
			int lastpos = 1;
			for (int i_ = 0; i_ <= maxCode; i_++)
			{
				int curBits = bits [i_];
				if (curBits != 0)
				{
					code = nextCode [curBits]++;
					int node = 0;
					// The code is inserted most significant bit first, creating children where
					// none exist yet; after the last bit the reached node is overwritten with the
					// leaf marker.
					for (int i_2 = curBits - 1; i_2 >= 0; i_2--)
					{	
						int bit = code & (1 << i_2);

						//只有左节点或右节点，那么节点值等于左节点或右节点。
						//如果左右节点都有，则节点值为左右子节点。
						//左节点：节点值 = 0；右节点 = 1；
						if (bit == 0)
						{
							int successor = tree [node] >> 16;
							if (successor == 0)
							{
								tree [node] |= lastpos << 16;
								node = lastpos++;
							}
							else
							{
								node = successor; // bit = 0、
							}
						}
						else
						{
							int successor = tree [node] & 0xffff;
							if (successor == 0)
							{
								tree [node] |= lastpos;
								node = lastpos++;
							}
							else
							{
								node = successor; // bit =  1
							}
						}
					}
					//如果该节点为最后一个节点
					tree [node] = (int)(0x80000000 | i_);
				}
			}
			return tree;
		}

	}
}
