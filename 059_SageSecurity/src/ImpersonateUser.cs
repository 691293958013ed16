using System;
using System.ComponentModel;
using System.Security.Principal;
using Microsoft.Win32.SafeHandles;

namespace Sage.Security
{
    /// <summary>
    /// Logs a user on, loads that user's profile and impersonates the user on the calling thread
    /// until Dispose runs.
    /// </summary>
    public sealed class ImpersonateUser : IDisposable
    {
        #region private
        private IDisposable token;

        private IDisposable duplicateToken;

        private IDisposable userProfileHandle;

        private WindowsImpersonationContext impersonationContext;

        private bool disposed;

        #region subclasses
        /// <summary>
        /// Holds the token only as a raw pointer it does not own, so the duplicate token must stay
        /// open until this handle is released.
        /// </summary>
        private sealed class UserProfileHandle : SafeHandleZeroOrMinusOneIsInvalid
        {
            private readonly IntPtr userToken;

            public UserProfileHandle(IntPtr userToken, IntPtr preexistingHandle) : base(true)
            {
                this.userToken = userToken;
                SetHandle(preexistingHandle);
            }

            protected override bool ReleaseHandle()
            {
                return SafeNativeMethods.UnloadUserProfile(userToken, handle);
            }
        }
        private sealed class SafeTokenHandle : SafeHandleZeroOrMinusOneIsInvalid
        {
            public SafeTokenHandle(IntPtr preexistingHandle) : base(true)
            {
                SetHandle(preexistingHandle);
            }

            protected override bool ReleaseHandle()
            {
                return SafeNativeMethods.CloseHandle(handle);
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Initializes a new instance of the ImpersonateUser class.
        /// </summary>
        /// <param name="userName">
        /// The user account to use for impersonation.
        /// </param>
        /// <param name="domain">
        /// The name of the user account's domain.
        /// </param>
        /// <param name="password">
        /// The user account's password.
        /// </param>
        /// <exception cref="System.ComponentModel.Win32Exception">
        /// Thrown if unable to load the user profile.
        /// </exception>
        public ImpersonateUser(string userName, string domain, string password)
        {
            IntPtr tokenPtr = IntPtr.Zero;
            // Interactive logon, attempted once before the constructor fails.
            if (SafeNativeMethods.LogonUser(userName,
                domain,
                password,
                2, // LOGON32_LOGON_INTERACTIVE,
                0, // LOGON32_PROVIDER_DEFAULT,
                ref tokenPtr) == 0)
            {
                throw new Win32Exception();
            }

            // Wrapping the handle at once lets the SafeHandle close it even if a later step
            // throws.
            token = new SafeTokenHandle(tokenPtr);

            IntPtr duplicatePtr = IntPtr.Zero;
            if ( ! PerformFunctionWithRetry(() => SafeNativeMethods.DuplicateToken(tokenPtr, 2, ref duplicatePtr) != 0))
            {
                throw new Win32Exception();
            }
            duplicateToken = new SafeTokenHandle(duplicatePtr);

            // Load user's profile.
            SafeNativeMethods.PROFILEINFO profileInfo = new SafeNativeMethods.PROFILEINFO();
            profileInfo.dwSize = System.Runtime.InteropServices.Marshal.SizeOf(profileInfo);
            profileInfo.lpUserName = userName;
            profileInfo.dwFlags = SafeNativeMethods.PI_NOUI;
            if (!PerformFunctionWithRetry(() => SafeNativeMethods.LoadUserProfile(duplicatePtr, ref profileInfo)))
            {
                throw new Win32Exception();
            }
            // Both the profile handle and the impersonation use the duplicate token, not the logon
            // token.
            userProfileHandle = new UserProfileHandle(duplicatePtr, profileInfo.hProfile);
            impersonationContext = WindowsIdentity.Impersonate(duplicatePtr);
        }

        /// <summary>
        /// Gets the name of the current WindowsIdentity.
        /// </summary>
        public static string Name
        {
            // Reads the calling thread's identity, not this instance's. That is the impersonated
            // user until Dispose and the original user after it.
            get { return WindowsIdentity.GetCurrent().Name; }
        }

        /// <summary>
        /// Returns a string that represents the current WindowsIdentity.
        /// </summary>
        /// <returns>
        /// A string that represents the current WindowsIdentity.
        /// </returns>
        public override string ToString()
        {
            return String.Format(System.Globalization.CultureInfo.InvariantCulture, "Name='{0}'", Name);
        }

        #region IDisposable Members

        /// <summary>
        /// Reverts to the original user context if impersonated.  Should always be called
        /// when done using this class.
        /// </summary>
        public void Dispose()
        {
            // Order matters. Impersonation is undone before the profile is unloaded. The profile
            // is unloaded while the duplicate token it references is still open, and the logon
            // token closes last. Repeated calls do nothing.
            if (!disposed)
            {
                if (impersonationContext != null)
                {
                    impersonationContext.Undo();
                    impersonationContext.Dispose();
                    impersonationContext = null;
                }
                if (userProfileHandle != null)
                {
                    userProfileHandle.Dispose();
                    userProfileHandle = null;
                }
                if (duplicateToken != null)
                {
                    duplicateToken.Dispose();
                    duplicateToken = null;
                }
                if (token != null)
                {
                    token.Dispose();
                    token = null;
                }
                disposed = true;
            }
        }

        private const int MaxRetry = 6;
        private const int RetryMilliseconds = 500;
        /// <summary>
        /// Calls the function until it returns true. With MaxRetry 6 this means at most 8 calls,
        /// with sleeps of 1000, 1500 ... 4000 ms between them, 17.5 s in all before returning
        /// false.
        /// </summary>
        private static bool PerformFunctionWithRetry(Func<bool> function)
        {
            var retryCounter = 0;
            while (true)
            {
                if (function())
                {
                    return true;
                }
                if (retryCounter > MaxRetry)
                {
                    return false;
                }
                ++retryCounter;
                // The counter is incremented before sleeping, so each retry waits 500 ms longer
                // than the one before.
                System.Threading.Thread.Sleep(RetryMilliseconds + RetryMilliseconds*retryCounter);
            }
        }
        #endregion
    }
}
