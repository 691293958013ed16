/*
 * Typed shortcuts around the generic GetDefaultOrValue, each one fixing the type argument to byte,
 * bool, int, Guid or DateTime, so callers can convert an untyped value without naming the generic.
 */
using System;

namespace DorriVia
{
  internal partial class ValueHelper
  {
    internal static byte GetDefaultOrValueByte(object obj)
    {
      return GetDefaultOrValue<byte>(obj);
    }

    internal static bool GetDefaultOrValueBoolean(object obj)
    {
      return GetDefaultOrValue<bool>(obj);
    }

    internal static int GetDefaultOrValueInt32(object obj)
    {
      return GetDefaultOrValue<int>(obj);
    }

    internal static Guid GetDefaultOrValueGuid(object obj)
    {
      return GetDefaultOrValue<Guid>(obj);
    }

    internal static DateTime GetDefaultOrValueDateTime(object obj)
    {
      return GetDefaultOrValue<DateTime>(obj);
    }
  }
}
