/*
 * The constructor accepts a SceneData and ignores it, and the class holds no state.
 */
using quavoza;
namespace quavoza
{
    public class SelectUITest
    {
        public SelectUITest(global::SceneData sd)
        { 
        }
    }
}
