/*
 * Walks a dot-separated member path such as "A.B.C" by reflection, taking the value of each named
 * member and using that value's runtime type to look up the next name. SetPropertyValue writes
 * only the last property, and only when the new value differs, and reports whether it wrote.
 * GetPropertyValue reads the last member, also searches non-public members, and falls back to
 * fields. Both stop with false or null when an intermediate value is null.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace DorriVia
{
  /// <summary>
  /// Utilities to conveniently obtain property values considering possible private types at each level.
  /// </summary>
  public static class ReflectorUtility
  {
    /// <summary>
    /// Sets the property value.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <param name="path">The path.</param>
    /// <param name="newValue">The new value.</param>
    public static bool SetPropertyValue(object value, string path, object newValue)
    {
      if (value == null)
      {
        throw new ArgumentNullException(nameof(value));
      }

      if (path == null)
      {
        throw new ArgumentNullException(nameof(path));
      }

      Type valueType = value.GetType();
      // pathPosition is 1-based, so it equals pathParts.Count exactly at the final segment, the
      // only one that is written.
      int pathPosition = 1;
      object theValue = value;
      List<string> pathParts = path.Split('.').ToList();
      foreach (string propertyName in pathParts)
      {
        if (valueType != null)
        {
          // Only public properties are searched here, unlike GetPropertyValue; when more than one
          // property has this name, the second one found is used.
          List<PropertyInfo> properties = valueType.GetProperties().Where(p => p.Name == propertyName).ToList();
          PropertyInfo property = properties.Count > 1 ? properties[1] : properties[0];

          if (pathPosition == pathParts.Count)
          {
            // Special rule is Boolean conversion for Yes/No option
            if (property.PropertyType == typeof(bool))
            {
              // "Yes" or "No" in any case becomes a bool before conversion; other strings go to
              // Convert.ChangeType, which accepts "True" or "False".
              if (newValue?.ToString().ToUpperInvariant() == "YES")
              {
                newValue = true;
              }
              else if (newValue?.ToString().ToUpperInvariant() == "NO")
              {
                newValue = false;
              }
            }

            object realValue = null;
            // A null newValue skips conversion and leaves realValue null.
            if (newValue != null)
            {
              realValue = Convert.ChangeType(newValue, property.PropertyType, CultureInfo.InvariantCulture);
            }

            // Values count as changed only when they differ by more than 0.0001: current 1.23456
            // and new "1.23458" differ by 0.00002, so nothing is set and false is returned. A null
            // newValue returns false without touching the property.
            if (property.PropertyType == typeof(double))
            {
              if (newValue == null)
              {
                return false;
              }
              else if (Math.Abs(System.Convert.ToDouble(property.GetValue(theValue), CultureInfo.InvariantCulture) -
                                 System.Convert.ToDouble(realValue, CultureInfo.InvariantCulture)) > 0.0001)
              {
                property.SetValue(theValue, realValue);
                return true;
              }
            }
            else if (property.PropertyType == typeof(decimal))
            {
              // Same 0.0001 tolerance as for double.
              if (newValue == null)
              {
                return false;
              }
              else if (Math.Abs(System.Convert.ToDecimal(property.GetValue(theValue), CultureInfo.InvariantCulture) -
                                System.Convert.ToDecimal(realValue, CultureInfo.InvariantCulture)) > 0.0001M)
              {
                property.SetValue(theValue, realValue);
                return true;
              }
            }
            else if (!Equals(property.GetValue(theValue), realValue))
            {
              // Every other type is compared with Equals, so assigning the current value returns
              // false without calling the setter.
              property.SetValue(theValue, realValue);
              return true;
            }

            return false;
          }

          // A null intermediate value makes valueType null, so the next segment ends the walk with
          // false.
          theValue = property.GetValue(theValue, null);
          valueType = theValue?.GetType();
          pathPosition++;
        }
        else
        {
          return false;
        }
      }

      return false;
    }

    /// <summary>
    /// Gets the property value.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <param name="path">The path.</param>
    public static object GetPropertyValue(object value, string path)
    {
      if (value == null)
      {
        throw new ArgumentNullException(nameof(value));
      }

      if (path == null)
      {
        throw new ArgumentNullException(nameof(path));
      }

      Type valueType = value.GetType();
      PropertyInfo property = null;
      int pathPosition = 1;
      object theValue = value;
      List<string> pathParts = path.Split('.').ToList();
      foreach (var propertyName in pathParts)
      {
        if (valueType != null)
        {
          // Names must match exactly, including case; if no property matches, fields with that
          // name are tried, and with neither the result is null.
          List<PropertyInfo> properties = valueType.GetProperties(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).Where(p => p.Name == propertyName).ToList();
          if (properties.Count == 0)
          {
            // try fields
            List<FieldInfo> fields = valueType.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).Where(p => p.Name == propertyName).ToList();
            if (fields.Count == 0)
            {
              return null;
            }
            else
            {
              FieldInfo field = fields.Count > 1 ? fields[1] : fields[0];
              if (pathPosition == pathParts.Count)
              {
                return field.GetValue(theValue);
              }
              else
              {
                theValue = field.GetValue(theValue);
                valueType = theValue?.GetType();
              }
            }
          }
          else
          {
            property = properties.Count > 1 ? properties[1] : properties[0];

            if (pathPosition == pathParts.Count)
            {
              return property.GetValue(theValue);
            }

            theValue = property.GetValue(theValue, null);
            valueType = theValue?.GetType();
          }

          pathPosition++;
        }
        else
        {
          return null;
        }
      }

      return property;
    }
  }
}
