/*
 * Static helpers that treat arrays as value lists: prefix lookup, element-wise comparison of one-
 * to three-level jagged arrays, copying, appending, inserting and concatenating, plus packing two
 * signed 15-bit numbers into one 32-bit word. Whenever a helper adds elements it allocates a new
 * array and returns it, leaving the input untouched, so callers must keep the returned reference.
 * Equality is built in layers: the scalar sameArray overload uses Equals, and the array overloads
 * recurse through it level by level. inArray, inArrayIndex and the repeat=false paths of
 * updataArray and insertArray all search through those overloads.
 */
using System;

namespace quavoza
{
	public class ArrayOp
	{

		public ArrayOp ()
		{
		}

		/**
		 判断字符串是否数组中的元素开头
		   如，判断“abcdafadf”字符串时候等于“ab”开头，ab存在数组中，返回true
		*/
		public static bool inArrayStart (string str, string[] obj)
		{
			bool isOebj = false;
			if (obj != null) {
				for (int i = 0; i < obj.Length; i++) {
					// Prefixes are tried in array order and the first match stops the search; a
					// null or empty obj gives false.
					if (str.StartsWith (obj [i])) {
						isOebj = true;
						break;
					}
				}
			}

			return isOebj;
		}




		/**
	     深复制数组
		*/
		public static T[] clone<T>(T[] array)
		{
			if (array == null) {
				return null;
			}
			T[] newArray = new T[array.Length]; 
			// Only the outer array is new: Array.Copy copies element values, so reference-type
			// elements stay shared with the source. The jagged overloads below get fresh arrays at
			// every level by recursing into this one.
			Array.Copy(array, 0, newArray, 0, newArray.Length);
			return newArray;

		}
		/**
	     深复制数组
		*/
		public static T[][] clone<T>(T[][] array)
		{
			if (array == null) {
				return null;
			}
			T[][] newArray = new T[array.Length][]; 
			for (int i = 0; i < newArray.Length; i++) {
				newArray[i] = ArrayOp.clone(array[i]);
			}
			return newArray;
		}
		/**
	     深复制数组
		*/
		public static T[][][] clone<T>(T[][][] array)
		{
			if (array == null) {
				return null;
			}
			T[][][] newArray = new T[array.Length][][]; 
			for (int i = 0; i < newArray.Length; i++) {
				newArray[i] =ArrayOp.clone(array[i]);
			}
			return newArray;
		}

		/**
		   判断两个对象是否相同，主要如判断Object对象相同性比较方便
		*/
		public static bool sameArray<T> (T scen1, T scen2)
		{
			// Two nulls count as equal here, unlike the array overloads below, which return false
			// as soon as either side is null, so a null row never matches even another null row.
			if (scen1 == null && scen2 == null) {
				return true;
			}
			if (scen1 == null && scen2 != null
				|| scen1 != null && scen2 == null
			) {
				return false;
			}
			// Both sides are non-null here, so T's own Equals decides; arrays passed through this
			// overload match only when they are the same instance.
			return scen1.Equals (scen2);
		}

		/**
		   判断一维数组是否相等
		*/
		public static bool sameArray<T> (T[] sen1, T[] sen2)
		{
			if (sen1 == null || sen2 == null) {
				return false;
			}

			if (sen1.Length != sen2.Length) {
				return false;
			}
			for (int i = 0; i < sen1.Length; i++) {
				if (!sameArray<T>(sen1 [i], sen2 [i])) {
					return false;
				}
			}

			return true;
		}

		/**
		   判断二维数组是否相等
		*/
		public static bool sameArray<T> (T[][] sen1, T[][] sen2)
		{
			if (sen1 == null || sen2 == null) {
				return false;
			}

			if (sen1.Length != sen2.Length) {
				return false;
			}
			for (int i = 0; i < sen1.Length; i++) {
				if (!ArrayOp.sameArray<T>(sen1 [i], sen2 [i])) { 
					return false;
				}
			}
				
			return true;
		}

		/**
		   判断三维数组是否相等
		*/
		public static bool sameArray<T> (T[][][] sen1, T[][][] sen2)
		{
			if (sen1 == null || sen2 == null) {
				return false;
			}

			if (sen1.Length != sen2.Length) {
				return false;
			}
			for (int i = 0; i < sen1.Length; i++) {
				if (!ArrayOp.sameArray<T>(sen1 [i], sen2 [i])) { 
					return false;
				}
			}
				
			return true;
		}




		/* 计算相同的个数 */

		public static int sameArrayTotal<T> (T[] sen1, T[] sen2)
		{
			if (sen1 == null || sen2 == null) {
				return 0;
			}

			if (sen1.Length != sen2.Length) {
				return 0;
			}
			int total=0;
			for (int i = 0; i < sen1.Length; i++) {
				// Counts positions holding equal values; a null argument or different lengths give
				// 0. Example: {1,2,3} and {1,5,3} give 2.
				if (sen1[i].Equals(sen2[i])) {
            			total++;
				}
			}
				
			return total;
		}


		/* 计算相同的个数 */

		public static int[] sameArrayShapeTotal ( int[] sen1, int[] sen2)
		{
			if (sen1 == null || sen2 == null) {
				return null;
			}

			if (sen1.Length != sen2.Length) {
				return null;
			}
			int total=0;

			// start_sen1 and start_sen2 become the index of each array's first nonzero element; an
			// all-zero array keeps 0.
			int start_sen1 = 0, start_sen2 = 0, end_sen1 = 0, end_sen2 = 0;
			for (int i = 0; i < sen1.Length; i++) {
				if (sen1[i] != 0) {
					start_sen1 = i;
					break;
				}
			}
			for (int j = 0; j < sen2.Length; j++) {
				if (sen2[j] != 0) {
					start_sen2 = j;
					break;
				}
			}
			int start1 = start_sen1, start2 = start_sen2;
			// Walks both arrays in step from their own starting points and stops when either
			// reaches its end, so the shorter tail sets the number of comparisons.
			for (; start_sen1 < sen1.Length && start_sen2 < sen2.Length;start_sen1++,start_sen2++) {
				// A pair counts when both values are nonzero, whatever they are, or when they are
				// equal, which includes both being zero.
				if ((sen1[start_sen1] != 0 && sen2[start_sen2] != 0) || sen1[start_sen1] == sen2[start_sen2]) {
					total++;
				}
			}
				
			// Returns {matches, tail length of sen1, tail length of sen2}. Example: sen1
			// {0,3,5,0}, sen2 {0,0,2,7} start at 1 and 2; pairs (3,2) and (5,7) both count, giving
			// {2, 3, 2}.
			return new int[]{total, sen1.Length - start1, sen2.Length - start2};
		}
		/**
		   判断此对象是否再Target对象中
		*/
		public static bool inArray<T> (T integer, T[] array)
		{
			bool isInteger = false;
			if (array != null) {
				for (int i = 0; i < array.Length; i++)
				{
					if (ArrayOp.sameArray<T>(integer,array[i]))
					{
						isInteger = true;
						break;
					}
				}
			}
			return isInteger;
		}

		/**
		   判断此对象是否再Target对象中
		*/
		public static bool inArray<T> (T[] a, T[][] j)
		{
			if (j == null || a == null) {
				return false;
			}
			for (int i = 0; i < j.Length; i++)
			{
				if (sameArray<T>(a, j[i]))
				{
					return true;
				}
			}
			return false;
		}

		public static bool inArray<T> (T[][] a, T[][][] j)
		{
			if (j == null || a == null) {
				return false;
			}
			for (int i = 0; i < j.Length; i++)
			{
				if (sameArray<T>(a, j[i]))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Unlike the generic overloads this compares with == on object, which is reference
		/// identity: only the same instance matches, so a separately boxed equal value is not
		/// found.
		/// </summary>
		public static bool inArray(object obj,System.Collections.ArrayList vec)
		{
			if(obj == null || vec ==null)
			{
				return false;
			}
			int i=0;
			for (i = 0;i < vec.Count;i++)
			{
				if(obj == vec[i] )
				{
					break;
				}
			}
			return i!= vec.Count;
		}
		/**
		获取此对象在Target对象中的位置
		@param a
              对象
		@param j
		      队列数组
		*/

		public static int inArrayIndex<T> (T a, T[] j)
		{
			if ( j == null) {
				return -1;
			}
			for (int i = 0; i < j.Length; i++)
			{
				// Returns the first matching position or -1; a null a matches the first null
				// element, because the scalar sameArray treats two nulls as equal.
				if (sameArray<T>(a, j[i]))
				{
					return i;
				}
			}
			return -1;
		}

		/**
		获取此对象在Target对象中的位置
		@param a
              对象
		@param j
		      队列数组
		*/
		public static int inArrayIndex<T> (T[] a, T[][] j)
		{
			if (j == null || a == null) {
				return -1;
			}
			for (int i = 0; i < j.Length; i++)
			{
				if (sameArray<T>(a, j[i]))
				{
					return i;
				}
			}
			return -1;
		}

		public static int inArrayIndex<T> (T[][] a, T[][][] j)
		{
			if (j == null || a == null) {
				return -1;
			}
			for (int i = 0; i < j.Length; i++)
			{
				if (sameArray<T>(a, j[i]))
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// Searches date for the run zd, trying start positions from start up to but not including
		/// end (-1 means date.Length), and returns the index just past the match, not its start.
		/// Example: date {1,2,3,4}, zd {2,3} matches at 1, so 3 is returned. Only the start
		/// position is bounded by end; the match may run beyond it, but not beyond date.
		/// </summary>
		public static int inArrayIndex<T> (T[] date, T[] zd, int start = 0, int end = -1)
		{
			if (date == null || zd == null) {
				return -1;
			}
			if (end == -1) {
				end = date.Length;
			}
			for (int i1 = start; i1 < end; i1++)
			{
				if (date[i1].Equals(zd[0])) {
					int i2 = 1;
					for (;i2 < zd.Length; i2++)
					{
						if (i1 + i2 >= date.Length || !date[i1+i2].Equals(zd[i2])) {
							break;
						}
					}
					if (i2 == zd.Length) {
						return i1 + zd.Length;
					}
				}
			}
			return -1;
		}

	
		/**
		   数组追加对象
		*/
		public static T[] updataArray<T>(T integer,T[] array,bool repeat = true)
		{
			// With repeat false, an element already present by sameArray returns the input array
			// itself, unchanged.
			if (!repeat && ArrayOp.inArray<T>(integer, array)) {
				return array;
			}
			if (array == null) {
				array = new T[1];
				array[0] = integer;
				return array;
			}
			// Copies into an array one longer. Example: {7,8} with 9 gives a new {7,8,9}.
			T[] a_=new T[array.Length + 1];  
			Array.Copy(array,0,a_,0,array.Length);
			array = null;
			a_[a_.Length - 1] = integer;
			array = a_;
			return array;
		}
		public static T[][] updataArray<T>(T[] integer,T[][] array,bool repeat = true)
		{
			if (!repeat && ArrayOp.inArray<T>(integer, array)) {
				return array;
			}
			if (array == null) {
				array = new T[1][];
				array[0] = integer;
				return array;
			}
			T[][] a_=new T[array.Length + 1][];  
			Array.Copy(array,0,a_,0,array.Length);
			array = null;
			a_[a_.Length - 1] = integer;
			array = a_;
			return array;
		}
		public static T[][][] updataArray<T>(T[][] integer,T[][][] array,bool repeat = true)
		{
			if (!repeat && ArrayOp.inArray<T>(integer, array)) {
				return array;
			}
			if (array == null) {
				array = new T[1][][];
				array[0] = integer;
				return array;
			}
			T[][][] a_=new T[array.Length + 1][][];  
			Array.Copy(array,0,a_,0,array.Length);
			array = null;
			a_[a_.Length - 1] = integer;
			array = a_;
			return array;
		}

		/**
		 添加数组元素*/
		public static T[][] insertArray<T>(T[] arrayObj, T[][] arrayObjs, bool repeat, int index)
		{
			if (!repeat && ArrayOp.inArray<T>(arrayObj, arrayObjs)) {
				return arrayObjs;
			}
			if (arrayObjs == null) {
				arrayObjs = new T[1][];
				arrayObjs[0] = arrayObj;
				return arrayObjs;
			}

			// An index past the end is clamped, so the element is appended. Example: {a,b,c} with
			// x at index 1 gives {a,x,b,c}; at index 9, {a,b,c,x}.
			if (index > arrayObjs.Length) {
				index = arrayObjs.Length;
			}
			T[][] newsarrayObjs = new T[arrayObjs.Length + 1][];
			Array.Copy(arrayObjs, 0, newsarrayObjs, 0, index);
			newsarrayObjs[index] = arrayObj;
			Array.Copy(arrayObjs, index, newsarrayObjs, index + 1, arrayObjs.Length - index);

			arrayObjs = null;
			arrayObjs = newsarrayObjs;

			return arrayObjs;
		}

		/**
		 添加数组元素*/
		public static T[] insertArray<T>(T arrayObj, T[] arrayObjs, bool repeat, int index)
		{
			if (!repeat && ArrayOp.inArray<T>(arrayObj, arrayObjs)) {
				return arrayObjs;
			}
			if (arrayObjs == null) {
				arrayObjs = new T[1];
				arrayObjs[0] = arrayObj;
				return arrayObjs;
			}

			if (index > arrayObjs.Length) {
				index = arrayObjs.Length;
			}
			T[] newsarrayObjs = new T[arrayObjs.Length + 1];
			Array.Copy(arrayObjs, 0, newsarrayObjs, 0, index);
			newsarrayObjs[index] = arrayObj;
			Array.Copy(arrayObjs, index, newsarrayObjs, index + 1, arrayObjs.Length - index);

			arrayObjs = null;
			arrayObjs = newsarrayObjs;

			return arrayObjs;
		}
			
		/**
		   数组追加数组
		*/
		public static T[] updataArray<T>(T[] arrayObj,T[] arrayObjs)
		{
			// Concatenates arrayObjs first and arrayObj after it, so the first parameter is the
			// one appended. A null arrayObjs yields a fresh copy of arrayObj, a null arrayObj
			// returns arrayObjs itself, and both null give null.
			if (arrayObjs == null) {
				if (arrayObj != null) {
					T[] newarrayObjs = new T[arrayObj.Length];
					Array.Copy(arrayObj, 0, newarrayObjs, 0, newarrayObjs.Length);
					return newarrayObjs;
				} else {
					return null;
				}
			}
			if (arrayObj != null) {
				T[] newsarrayObjs = new T[arrayObjs.Length + arrayObj.Length];
				Array.Copy (arrayObjs, 0, newsarrayObjs, 0, arrayObjs.Length);
				Array.Copy (arrayObj, 0, newsarrayObjs, arrayObjs.Length, arrayObj.Length);
				return newsarrayObjs;
			}
			return arrayObjs;
		}
		/**
		   对应解压文件
		*/
		public static int[] getsavesu15(uint abc)
		{
			// Reads two sign-and-magnitude numbers: bit 31 is the first sign, bits 16-30 its
			// magnitude, bit 15 the second sign, bits 0-14 its magnitude. Each left shift drops
			// the higher bits, and the uint right shift brings in zeros.
			int f1 = abc >> 31 == 0 ? (int)((abc << 1) >> 17) : -(int)((abc << 1) >> 17);
			int f2 = (abc << 16) >> 31==0 ? (int)((abc << 17) >> 17) : -(int)((abc << 17) >> 17);
			return new int[]{f1, f2};
		}

		public static int setsavesu15_0z(int a1,int a2)
		{
			// Packs the layout the two decoders read; each magnitude must fit in 15 bits, or it
			// spills into the neighbouring field. Example: a1 = -3, a2 = 5 gives 0x80030005, a
			// negative int that, cast to uint, decodes back to {-3, 5}.
			int f1 = (a1<0?1:0)<<31 | Math.Abs(a1)<<16 | (a2<0?1:0)<<15 | Math.Abs(a2);
			return f1;
		}

		public static int[] getsavesu15_0z(uint abc)
		{
			int f1 = abc >> 31 == 0 ? (int)((abc << 1) >> 17) : -(int)((abc << 1) >> 17);
			int f2 = (abc << 16) >> 31==0 ? (int)((abc << 17) >> 17) : -(int)((abc << 17) >> 17);
			return new int[]{f1, f2};
		}
	}
}
