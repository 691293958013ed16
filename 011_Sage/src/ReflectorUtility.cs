using System;
using System.Globalization;
using System.Linq;
using System.Reflection; // PropertyInfo
using System.Collections.Generic;

namespace Sage
{
	/// <summary>
	/// Provides a general reflection utility class.
	/// </summary>
	public static class ReflectorUtility
	{
		/// <summary>
		/// Sets the property value.
		/// </summary>
		/// <param name="value">The object to reflect.</param>
		/// <param name="path">The propertyname, or complex path to the property.</param>
		/// <param name="newValue">The new value.</param>
		/// <returns>True on success, false on error</returns>
		public static bool SetPropertyValue(object value, string path, object newValue)
		{
			if (value == null)
			{
				throw new ArgumentNullException("value");
			}

			if (path == null)
			{
				throw new ArgumentNullException("path");
			}

			// Each dot-separated segment is resolved against the runtime type of the current
			// object, not the declared property type.
			Type reflectedType = value.GetType();
			int index = 1;
			object current = value;
			List<string> propertyNames = path.Split(new char[] { '.' }).ToList();
			foreach (string propertyName in propertyNames)
			{
				if (reflectedType != null)
				{
					// Only public properties are searched. A segment that matches none makes
					// properties[0] throw. When several properties share the name, the second one
					// is used.
					List<PropertyInfo> properties = reflectedType.GetProperties().Where(p => p.Name == propertyName).ToList();
					// Ugly hack for nullable properties, returns 2 props, so take the second one.
					PropertyInfo prop = (properties.Count > 1) ? properties[1] : properties[0];
					if (index == propertyNames.Count)
					{
						// This is the last index, set it!
						if (prop.PropertyType == typeof(bool))
						{
							// "yes" and "no" are matched case-insensitively before conversion.
							// Other strings such as "true" go through ChangeType.
							if (newValue?.ToString().ToUpperInvariant() == "YES")
							{
								newValue = true;
							}
							else if (newValue?.ToString().ToUpperInvariant() == "NO")
							{
								newValue = false;
							}
						}
						object conversion = null;
						if (newValue != null)
						{
							// Invariant culture, so "1.5" converts to 1.5 on any system locale.
							conversion = Convert.ChangeType(newValue, prop.PropertyType, CultureInfo.InvariantCulture);
						}

						// verify against a small tolerance
						if (prop.PropertyType == typeof(double))
						{
							if (newValue == null)
							{
								break;
							}
							double currentValue = Convert.ToDouble(prop.GetValue(current), CultureInfo.InvariantCulture);
							if (Math.Abs(currentValue - Convert.ToDouble(conversion, CultureInfo.InvariantCulture)) > 0.0001)
							{
								prop.SetValue(current, conversion);
								return true;
							}
						}
						else if (prop.PropertyType == typeof(decimal))
						{
							if (newValue == null)
							{
								return false;
							}
							decimal currentValue = Convert.ToDecimal(prop.GetValue(current), CultureInfo.InvariantCulture);
							if (Math.Abs(currentValue - Convert.ToDecimal(conversion, CultureInfo.InvariantCulture)) > 0.0001m)
							{
								prop.SetValue(current, conversion);
								return true;
							}
						}
						else if (!Object.Equals(prop.GetValue(current), conversion))
						{
							prop.SetValue(current, conversion);
							return true;
						}

						return false;
					}
					else
					{
						current = prop.GetValue(current, null);
						// A null intermediate object makes the next segment return false.
						reflectedType = (current == null) ? null : current.GetType();
					}
					index++;
				}
				else
				{
					return false;
				}
			}

			return false;
		}

		/// <summary>
		/// Gets the inner-most object's property value.
		/// </summary>
		/// <param name="value">The object to reflect.</param>
		/// <param name="path">The propertyname, or complex path to the property.</param>
		/// <returns>The property value of the object, or null on error.</returns>
		public static object GetPropertyValue(object value, string path)
		{
			if (value == null)
			{
				throw new ArgumentNullException("value");
			}

			if (path == null)
			{
				throw new ArgumentNullException("path");
			}

			Type reflectedType = value.GetType();
			PropertyInfo prop = null;
			int index = 1;
			object current = value;
			List<string> propertyNames = path.Split(new char[] { '.' }).ToList();
			foreach (string propertyName in propertyNames)
			{
				if (reflectedType != null)
				{
					// Unlike SetPropertyValue, this also sees non-public properties and falls back
					// to fields of the same name.
					List<PropertyInfo> properties = reflectedType.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic)
						.Where(p => p.Name == propertyName).ToList();
					if (properties.Count == 0)
					{
						List<FieldInfo> fields = reflectedType.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic)
							.Where(p => p.Name == propertyName).ToList();
						if (fields.Count == 0)
						{
							// Null is returned both for a missing member and for a member whose
							// value is null, so callers cannot tell these cases apart.
							return null;
						}

						// Ugly hack for nullable properties, returns 2 props, so take the second one.
						FieldInfo field = (fields.Count > 1) ? fields[1] : fields[0];
						if (index == propertyNames.Count)
						{
							return field.GetValue(current);
						}
						else
						{
							current = field.GetValue(current);
							reflectedType = (current == null) ? null : current.GetType();
						}
					}
					else
					{
						// Ugly hack for nullable properties, returns 2 props, so take the second one.
						prop = (properties.Count > 1) ? properties[1] : properties[0];
						if (index == propertyNames.Count)
						{
							return prop.GetValue(current);
						}
						else
						{
							current = prop.GetValue(current, null);
							reflectedType = (current == null) ? null : current.GetType();
						}
					}

					index++;
				}
				else
				{
					return null;
				}
			}

			return prop;
		}
	}
}
