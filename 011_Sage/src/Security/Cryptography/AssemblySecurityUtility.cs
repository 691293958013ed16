using System;
using System.Reflection;
using System.Security;

using Sage.Diagnostics;

namespace Sage.Security.Cryptography
{
  /// <summary>
  ///   A utility class for limiting access to a given logical object.
  /// </summary>
  public static class AssemblySecurityUtility
  {
    /// <summary>
    ///   Validate the calling assembly.
    /// </summary>
    /// <exception cref="System.Security.SecurityException">
    ///   Thrown when the calling assembly is not limited to a predefined set assemblies.
    /// </exception>
    public static void ValidateCallingAssembly()
    {
      ValidateAssembly(Assembly.GetCallingAssembly());
    }

    /// <summary>
    ///   Validates the current executable assembly.
    /// </summary>
    /// <exception cref="System.Security.SecurityException">
    ///   Thrown when the entry assembly is not limited to a predefined set
    ///   assemblies.
    /// </exception>
    public static void ValidateCurrentExecutableAssembly()
    {
      // GetEntryAssembly can return null, for example under an unmanaged host. In that case the
      // null check in ValidateAssembly rejects it.
      ValidateAssembly(Assembly.GetEntryAssembly());
    }

    /// <summary>
    /// Validates the assembly.
    /// </summary>
    /// <param name="callingAssembly">The assembly to validate.</param>
    public static void ValidateAssembly(Assembly callingAssembly)
    {
      ArgumentValidator.ValidateNonNullReference(callingAssembly, "callingAssembly", "AssemblySecurityUtility");

      // Only the public keys are compared, as Base64 text. Any assembly signed with the same key
      // as this one passes, whatever its name or version.
      if (Convert.ToBase64String(Assembly.GetExecutingAssembly().GetName().GetPublicKey()) !=
          Convert.ToBase64String(callingAssembly.GetName().GetPublicKey()))
      {
        throw new SecurityException(Strings.IllegalAccessMsg);
      }
    }
  }
}
