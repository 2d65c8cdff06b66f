/*
 * Each of the four static methods passes its argument unchanged to Log.p, so all four log the same
 * way.
 */
namespace quavoza
{
    public class lg
    {
        public static void hy(object obj)
        {
            Log.p(obj);
        }
        public static void gm(object obj)
        {
            Log.p(obj);
        }
        public static void lt(object obj)
        {
            Log.p(obj);
        }
        public static void yx(object obj)
        {
            Log.p(obj);

        }

    }


   

}
