/// <summary>The push-message bridge: its behaviour is the script "PushMessage", started with the component.</summary>
public class PushMessage_h : YXBaseUnityScript_h
{
}
