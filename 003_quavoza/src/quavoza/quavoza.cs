/*
 * Gives .NET collections a Java-style method set: StringBuffer forwards each call to one
 * StringBuilder, and Vector forwards each call to a synchronized ArrayList. Vector can also hold
 * integer lists, storing them as int[] or int[][] elements and reading them back into List
 * objects. setSerializableData and getSerializableData move the whole contents to and from the
 * public byte array through mvs. Around each mvs call, the mvs sign flag is forced to false and
 * then put back.
 */
namespace quavoza
{

    public class StringBuffer
    {
        /// <summary>
        /// The builder is the only state, and deleteCharAt and insert return this same builder
        /// rather than the wrapper.
        /// </summary>
        internal System.Text.StringBuilder sb;

        public StringBuffer()
        {
            sb = new System.Text.StringBuilder();
        }

        public StringBuffer(string str)
        {
            sb = new System.Text.StringBuilder(str);
        }

        public virtual System.Text.StringBuilder deleteCharAt(int index)
        {
            return sb.Remove(index, 1);
        }

        public virtual System.Text.StringBuilder insert(int offset, string str)
        {
            return sb.Insert(offset, str);
        }

        public override string ToString()
        {
            return sb.ToString();
        }
    }

    [System.Serializable]
    public class Vector : System.ICloneable
    {
        public byte[] allSerializableData;
        /// <summary>
        /// ArrayList.Synchronized locks each single call, but a sequence of calls such as Contains
        /// then Remove is not atomic.
        /// </summary>
        internal System.Collections.ArrayList ve;

        public Vector()
        {
            ve = System.Collections.ArrayList.Synchronized(new System.Collections.ArrayList(0));
        }

        public Vector(int a)
        {
            ve = System.Collections.ArrayList.Synchronized(new System.Collections.ArrayList(a));
        }

        public Vector(int a, int b)
        {
            // The second argument is ignored; only a is used as the initial capacity.
            ve = System.Collections.ArrayList.Synchronized(new System.Collections.ArrayList(a));
        }

        public Vector(object obj)
        {
            ve = System.Collections.ArrayList.Synchronized(new System.Collections.ArrayList(0));
            ve.Add(obj);
        }

        public void setSerializableData()
        {
            // Keep the caller's sign setting, force it to false for saveDatas, then restore it so
            // the flag is unchanged afterwards.
            bool s = mvs.getSign();
            mvs.setSign(false);
            allSerializableData = mvs.saveDatas(this, null);
            mvs.setSign(s);
        }

        public void getSerializableData()
        {
            // A null or zero-length buffer does nothing, and the current elements stay as they
            // are.
            if (allSerializableData != null && allSerializableData.Length > 0)
            {
                bool s = mvs.getSign();
                mvs.setSign(false);
                Vector data = mvs.getDatas(allSerializableData, null);
                mvs.setSign(s);
                // Replaces the contents: clear, copy each decoded element in order, then empty the
                // temporary vector.
                removeAllElements();
                for (int i = 0; i < data.size(); i++)
                    addElement(data.elementAt(i));
                data.removeAllElements();
            }
        }

        public virtual bool isEmpty()
        {
            return (ve.Count == 0);
        }

        public virtual void addElement(object obj)
        {
            ve.Add(obj);
        }

        public virtual int capacity()
        {
            return ve.Capacity;
        }

        public virtual object Clone()
        {
            // Returns a copy of the inner ArrayList, not a Vector.
            return ve.Clone();
        }

        public virtual bool contains(object a)
        {
            return ve.Contains(a);
        }

        public virtual void copyInto(object[] a)
        {
            ve.CopyTo(a);
        }

        public virtual object elementAt(int a)
        {
            // Indexes at or past the end give null, but a negative index still throws from the
            // ArrayList indexer.
            if (a >= ve.Count)
            {
                return null;
            }
            return ve[a];
        }

        public virtual void elementAt(ref System.Collections.Generic.List<int> data,int a)
        {
            if(a >= ve.Count)
                return;
            
            // The element must be an int[] or the cast throws. A null element, such as the one
            // addList stores for an empty list, leaves data untouched.
            int[] ints=(int[])ve[a];
            if (ints == null)
                return;
                
            // data is created only if null and is appended to, never cleared; for example, element
            // {1,2} added to data [5] gives [5,1,2].
            if (data==null)
                data=new System.Collections.Generic.List<int>();
            for (int i=0; i < ints.Length; i++)   
                data.Add(ints[i]);
        }

        public virtual void elementAt(ref System.Collections.Generic.List<System.Collections.Generic.List<int>> data,int a,bool addNull=false)
        {
            if(a >= ve.Count)
                return;

            // The element must be an int[][]; its conversion into data, with addNull, is left to
            // YXSystem.arraycopy.
            int[][] ints=(int[][])ve[a];
            if (ints == null)
                return;

            YXSystem.arraycopy(ints,ref data,addNull);
        }

        public virtual System.Collections.IEnumerator elements()
        {
            return ve.GetEnumerator();
        }

        public virtual object firstElement()
        {
            // Throws on an empty vector, as lastElement does.
            return ve[0];
        }

        public virtual int indexOf(object a)
        {
            return ve.IndexOf(a);
        }

        public virtual int indexOf(object a, int b)
        {
            return ve.IndexOf(a, b);
        }

        public virtual void insertElementAt(object a, int b)
        {
            ve.Insert(b, a);
        }

        public virtual object lastElement()
        {
            return ve[(ve.Count - 1)];
        }

        public virtual int lastIndexOf(object a)
        {
            return ve.LastIndexOf(a);
        }

        public virtual int lastIndexOf(object a, int b)
        {
            return ve.LastIndexOf(a, b);
        }

        public virtual void removeAllElements()
        {
            ve.Clear();
        }

        public virtual bool removeElement(object a)
        {
            // Reports whether a was present; Remove drops only the first equal element.
            bool b = ve.Contains(a);
            ve.Remove(a);
            return b;
        }

        public virtual bool remove(object a)
        {
            return removeElement(a);
        }

        public virtual void removeElementAt(int a)
        {
            ve.RemoveAt(a);
        }

        public virtual void RemoveRange(int index, int count)
        {
            ve.RemoveRange(index, count);
        }

        public virtual void setElementAt(object a, int b)
        {
            ve[b] = a;
        }

        public virtual int size()
        {
            return ve.Count;
        }

        public virtual void trimToSize()
        {
            ve.TrimToSize();
        }

        public virtual void add(object obj)
        {
            ve.Add(obj);
        }

        public virtual void addList(System.Collections.Generic.List<int> data)
        {
            // A null or empty list still takes a slot as a null element, so the positions of later
            // elements do not shift.
            if (data!=null && data.Count>0){
                 add(data.ToArray());
            }else{
                ve.Add(null);
            }
        }
        
        public virtual void addList(System.Collections.Generic.List<System.Collections.Generic.List<int>> data)
        {
            // ints is filled by reference, and whatever arraycopy leaves in it, including null, is
            // appended as one element.
            int[][] ints=null;
            YXSystem.arraycopy(data,ref ints);
            ve.Add(ints);
        }
    }

}
