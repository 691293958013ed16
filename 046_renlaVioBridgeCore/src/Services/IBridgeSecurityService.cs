/*
 * Declares the bridge security contract: checks whether an admin is set up, reads and saves the
 * stored and per-user SecurityConfig, handles password encryption, and reports the current user's
 * lock status.
 */
namespace renlaVio.Bridge.Core.Services
{
    public interface IBridgeSecurityService
    {
        bool IsSecurityAdminSetup();
        SecurityConfig GetSecurityConfig();

        void SaveSecurityConfig(SecurityConfig config);
        void SaveCurrentUserSecurityConfig(SecurityConfig config);
        SecurityConfig GetCurrentUserSecurityConfig();

        string EncryptSecurityPassword(string data);
        string Decrypt(string data);
        /// <summary>
        /// Takes an encrypted string and returns a whole SecurityConfig, whereas Decrypt returns
        /// plain text.
        /// </summary>
        SecurityConfig DecryptSecurityPassword(string encryptedPasswordInfoString);

        bool IsAssignmentHistoryLockedForCurrentUser();

        CurrentUserSecurityStatus GetCurrentUserSecurityStatus();

        string GenerateTemporaryPassword(string password);
    }
}
