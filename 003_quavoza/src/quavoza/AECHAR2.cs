/*
 * Holds a string array; the constructor keeps the caller's array reference.
 */
namespace quavoza
{
    public class AECHAR2 
    {

        public string[] str;
        public AECHAR2(string[] str1)
        {
            str =  str1;
        }
    }
}
