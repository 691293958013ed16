/*
 * Holds the settings for one data source, which is either a server or a local client folder,
 * together with the names of the files to use. The constructor that is called decides which kind
 * it is, and ServerUsed reports that choice. The other constructor's fields are left null. Every
 * field is readonly, so an instance cannot change after it is built.
 */
using System;

namespace renlaVio.Bridge.DataProvider
{
	public class PConnection
    {
        private readonly Boolean _serverUsed;
        private readonly String _clientDataFolder;
        private readonly String _serverName;
        private readonly String _serverDataFolder;
        private readonly String _serverUser;
        private readonly String _serverPassword;
        private readonly String[] _arrFilenames;

        /// <summary>
        /// Server form: sets ServerUsed to true and leaves ClientDataFolder null.
        /// </summary>
        public PConnection(String serverName, String serverUser, String serverPassword, String serverDataFolder, String[] arrFilenames)
        {
            _serverUsed = true;
            _serverName = serverName;
            _serverDataFolder = serverDataFolder;
            _arrFilenames = arrFilenames;
            _serverUser = serverUser;
            _serverPassword = serverPassword;
        }

        /// <summary>
        /// Client form: sets ServerUsed to false and leaves every server field null. Because the
        /// parameter is params, the file names can be listed directly; for example, new
        /// PConnection(folder, "a", "b") stores a two-element array, and listing no names stores an
        /// empty array.
        /// </summary>
        public PConnection(String clientDataFolder, params String[] arrFilenames)
        {
            _serverUsed = false;
            _clientDataFolder = clientDataFolder;
            _arrFilenames = arrFilenames;
        }

        public Boolean ServerUsed
        {
            get { return _serverUsed; }
        }

        public String ServerName
        {
            get { return _serverName; }
        }

        public String ServerDataFolder
        {
            get { return _serverDataFolder; }
        }


        public String ServerUser
        {
            get { return _serverUser; }
        }

        public String ServerPassword
        {
            get { return _serverPassword; }
        }

        public String ClientDataFolder
        {
            get { return _clientDataFolder; }
        }

        /// <summary>
        /// Returns the very array that the constructor received, so changes a caller makes to its
        /// elements show up here.
        /// </summary>
        public String[] ArrFilenames
        {
            get { return _arrFilenames; }
        }
    }
}
