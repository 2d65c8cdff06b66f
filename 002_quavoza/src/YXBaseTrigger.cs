/// <summary>Moments at which the battle asks its mission triggers to run first.</summary>
public class YXBaseTrigger
{
    public enum TriggerType
    {
        /// <summary>The battle is about to leave the scene (won or lost).</summary>
        ExitScene
    }
}
