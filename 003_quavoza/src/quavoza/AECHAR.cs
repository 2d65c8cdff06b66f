/*
 * Wraps one string in a reference type through a public field.
 */
namespace quavoza
{
    public class AECHAR 
    {

        public string str;
        public AECHAR(string str1)
        {
            str = str1;
        }
    }
}
