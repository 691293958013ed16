using System;

namespace DorriVia
{
  internal partial class ValueHelper
  {
    /// <summary>
    /// A stored value, or the type's default when the value is missing (null or DBNull).
    /// </summary>
    internal static T GetDefaultOrValue<T>(object obj)
    {
      return obj == null || obj is DBNull ? default(T) : (T)obj;
    }
  }
}
