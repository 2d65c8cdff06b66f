namespace quavoza
{
    /// <summary>The engine's short log call; forwards to Debuger.Log.</summary>
    public static class Log
    {
        public static void p(object message)
        {
            Debuger.Log(message);
        }
    }
}
