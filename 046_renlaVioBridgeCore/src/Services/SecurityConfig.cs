/*
 * Holds one security record as parsed by DecryptSecurityPassword and written by the save methods
 * of BridgeSecurityService. Only TypeId is set by a constructor, so the other properties keep
 * their defaults: null strings, false flags and DateTime.MinValue.
 */
using System;

namespace renlaVio.Bridge.Core.Services
{
    public class SecurityConfig
    {
        /// <summary>A plain user account (type 1), as a decrypted empty password gives.</summary>
        public SecurityConfig() : this(1)
        {
        }

        public SecurityConfig(int typeID)
        {
            TypeId = typeID;
        }
        public int TypeId { get; set; }

        public string SiteID { get; set; }

        public string Password { get; set; }

        public Boolean ProtectHistory { get; set; }

        public Boolean IsTemporaryPassword { get; set; }

        public DateTime ExpiryDateTime { get; set; }
    }
}
