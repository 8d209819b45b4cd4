using System.Collections.Generic;

namespace com.bribevex.Common
{
    /// <summary>
    /// The server list, from Config/ServerListConfig.json (an array of servers).
    /// </summary>
    public class ServerListConfig
    {
        public class ServerInfo
        {
            public int Id;
        }

        private readonly List<ServerInfo> _servers = new List<ServerInfo>();

        public ServerListConfig()
        {
            JsonUtil.PopulateConfig("ServerListConfig", _servers);
        }

        public bool ExistId(int id)
        {
            return _servers.Exists(server => server.Id == id);
        }

        /// <summary>
        /// The first server of the list, or null for an empty list.
        /// </summary>
        public ServerInfo GetFirstServer()
        {
            return _servers.Count > 0 ? _servers[0] : null;
        }
    }
}
