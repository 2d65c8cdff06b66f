// Stand-in for the interface assembly shared with the "TestModel" DLL that Test2.cs loads from bytes, not that DLL:
// the game's TestModel.Class1 implements it and Test2 compiles against it.
namespace Model.IO
{
    public interface IClass1
    {
        string HelloWord();
    }
}
