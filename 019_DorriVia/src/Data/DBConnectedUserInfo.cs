/*
 * Describes one connected database user by login, host, program and process id strings, and is
 * hidden from editor completion by EditorBrowsable.
 */
using System;
using System.ComponentModel;

namespace DorriVia.Data {
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class DBConnectedUserInfo {
        /// <summary>
        /// Each setter turns null into String.Empty and every field starts empty, so none of these
        /// getters returns null.
        /// </summary>
        public string LoginName {get {return loginName;} set {loginName = value ?? String.Empty;}}
        public string HostName {get {return hostName;} set {hostName = value ?? String.Empty;}}
        public string ProgramName {get {return programName;} set {programName = value ?? String.Empty;}}
        internal string ProcessId {get {return processId;} set {processId = value ?? String.Empty;}}

        private string loginName = String.Empty;
        private string hostName = String.Empty;
        private string programName = String.Empty;
        private string processId = String.Empty;
    }
}
