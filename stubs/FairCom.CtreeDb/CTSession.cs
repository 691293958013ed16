// Stand-in for the FairCom c-tree API's CTSession and CTException (FairCom.CtreeDb): a local, server-less session.
using System;
using System.Collections.Generic;

namespace FairCom.CtreeDb
{
    public class CTSession : IDisposable
    {
        private readonly List<CTTable> _openTables = new List<CTTable>();

        public CTSession(SESSION_TYPE type)
        {
        }

        internal bool Active { get; private set; }

        /// <summary>Network, buffer and app-mode settings have nothing to tune in a local file store.</summary>
        public void SetParam(SESSION_PARAM param, int value)
        {
        }

        /// <summary>Only the local (empty server name) logon exists here; there is no c-tree server to reach.</summary>
        public void Logon(string serverName, string user, string password)
        {
            if (!string.IsNullOrEmpty(serverName))
                throw new CTException(CTException.NO_SERVER, "Could not connect to c-tree server " + serverName);
            Active = true;
        }

        public void Logout()
        {
            foreach (var table in _openTables.ToArray())
                table.Close();
            Active = false;
        }

        public void Dispose()
        {
            Logout();
        }

        internal void CheckActive()
        {
            if (!Active)
                throw new CTException(CTException.NO_LOGON, "Session is not logged on");
        }

        internal void Opened(CTTable table) => _openTables.Add(table);

        internal void Closed(CTTable table) => _openTables.Remove(table);
    }

    /// <summary>The message ends in "(Err = n)", which is what callers look for.</summary>
    public class CTException : Exception
    {
        internal const int KDUP_ERR = 2, FNOP_ERR = 12, DCRAT_ERR = 17, FULL_ERR = 39, DLOK_ERR = 42, ICUR_ERR = 100, NO_SERVER = 133, BAD_FIELD = 4002, NO_LOGON = 4006;

        public CTException(int error, string text) : base(text + " (Err = " + error + ")")
        {
        }
    }
}
