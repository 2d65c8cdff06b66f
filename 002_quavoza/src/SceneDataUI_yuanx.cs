/// <summary>The game's screen plug-in: every screen index is built by name from the screen list (slot 281).</summary>
public class SceneDataUI_yuanx : SceneDataUI_Base
{
    public SceneDataUI_yuanx(SceneDataUI sd1) : base(sd1)
    {
    }
}
