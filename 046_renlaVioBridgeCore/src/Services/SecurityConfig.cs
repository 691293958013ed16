using System;

namespace renlaVio.Bridge.Core.Services
{
    public class SecurityConfig
    {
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
