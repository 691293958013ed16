/*
 * Declares a string key-value store that saves and looks up values by key.
 */
using System.ComponentModel.Composition;

namespace renlaVio.Bridge.Infrastructure.Settings
{
    public interface ICache
    {
        void Save(string key, string value);
        string Get(string key);
    }
}
