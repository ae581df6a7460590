// Stand-in for System.IO.IsolatedStorage.IsolatedStorageSettings of Windows Phone: the application
// settings dictionary, kept in memory for the life of the process. Only the members that src/Data
// calls.
using System.Collections.Generic;

namespace System.IO.IsolatedStorage
{
    public sealed class IsolatedStorageSettings
    {
        private static readonly IsolatedStorageSettings Application = new IsolatedStorageSettings();
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        private IsolatedStorageSettings()
        {
        }

        public static IsolatedStorageSettings ApplicationSettings
        {
            get { return Application; }
        }

        public object this[string key]
        {
            get { return _values[key]; }
            set { _values[key] = value; }
        }

        public bool TryGetValue<T>(string key, out T value)
        {
            object stored;
            if (_values.TryGetValue(key, out stored))
            {
                value = (T) stored;
                return true;
            }
            value = default(T);
            return false;
        }
    }
}
