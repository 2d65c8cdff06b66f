namespace quavoza
{
    /// <summary>
    /// The link between a Server and its data: initServerDelegate hooks the server's callbacks.
    /// Before a Vector goes to a client, SM_init lets the ServerData fill it for that client
    /// (setData, with the client's type as the send type); a client may join while the
    /// ServerData's people limit (people[1]) is not reached.
    /// </summary>
    public class CommunicationInterface
    {
        public Server server;

        public virtual void initServerDelegate(Server server1)
        {
            server = server1;
            server.SM_init = SM_init;
            server.S_CLIENT_CANCONNECT_SERVER = canConnect;
        }

        public virtual void SM_init(Client cl, int type, Vector datas, int inTimes)
        {
            if (server.serverData != null)
            {
                server.serverData.setData(inTimes, type, datas, cl, cl.ClientType);
            }
        }

        public virtual bool canConnect()
        {
            ServerData sd = server.serverData;
            return sd == null || sd.people == null || sd.userId == null || !sd.isTooManyPeople(false);
        }
    }
}
