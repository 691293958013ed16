using System;
using System.Reflection;

namespace DorriVia
{
    /// <summary>
    /// Creates the objects of the native estimating engine's managed wrappers (business objects,
    /// models) by type name, so that this assembly does not reference them. A wrapper type lives
    /// in the assembly named after its namespace, loaded from the application's folder.
    /// </summary>
    internal static class NativeObjectHelper
    {
        /// <exception cref="System.IO.FileNotFoundException">The wrapper assembly is not there.</exception>
        /// <exception cref="TypeLoadException">The assembly has no such type.</exception>
        /// <exception cref="MissingMethodException">The type has no public parameterless constructor.</exception>
        internal static T CreateBusinessObjectInstance<T>(string typeName) where T : class
        {
            return CreateInstance<T>(typeName);
        }

        internal static T CreateModelsInstance<T>(string typeName) where T : class
        {
            return CreateInstance<T>(typeName);
        }

        private static T CreateInstance<T>(string typeName) where T : class
        {
            if (string.IsNullOrEmpty(typeName)) throw new ArgumentNullException(nameof(typeName));
            int lastDot = typeName.LastIndexOf('.');
            string assemblyName = lastDot > 0 ? typeName.Substring(0, lastDot) : typeName;
            Assembly assembly = Assembly.Load(new AssemblyName(assemblyName));
            Type type = assembly.GetType(typeName, true);
            return (T)Activator.CreateInstance(type);
        }
    }
}
