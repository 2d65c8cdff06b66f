/// <summary>The plane demo's explosion: its behaviour is the script "PlaneExplosion".</summary>
public class PlaneExplosion_h : YXBaseUnityScript_h
{
    public void explosion()
    {
        callScript("explosion");
    }
}
