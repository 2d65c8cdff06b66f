/*
 * Wraps a non-generic Hashtable held in an internal field; the constructors pass any initial
 * capacity and load factor straight through.
 */
using System.Collections;

namespace com.connection.ralvoNoServer.server{
	public class YXHashMap
	{
		internal Hashtable hashMap;

		public YXHashMap()
		{
			hashMap = new Hashtable();
		}

		public YXHashMap(int initialCapacity)
		{
			hashMap = new Hashtable(initialCapacity);
		}

		public YXHashMap(int initialCapacity, float loadFactor)
		{
			hashMap = new Hashtable(initialCapacity, loadFactor);
		}
	}
}
