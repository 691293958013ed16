/*
 * Dynamic object backed by a dictionary with string keys. Values can be read and set by name,
 * either through dynamic member access or through the string indexer. Every set raises
 * PropertyChanged with the key as the property name, so bindings to that key are updated.
 * GetDynamicMemberNames reports the current keys as member names.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Dynamic;

namespace renlaVio.Bridge.Core.Model
{
    public sealed class BindableDynamicDictionary : DynamicObject, INotifyPropertyChanged
    {
        #region "Private Variablees"
        private readonly Dictionary<string, object> _dictionary;
        #endregion

        #region "Construction"

        public BindableDynamicDictionary()
        {
            _dictionary = new Dictionary<string, object>();
        }

        public BindableDynamicDictionary(IDictionary<string, object> source)
        {
            // Copies the entries into a new dictionary, so later changes to source are not seen
            // here.
            _dictionary = new Dictionary<string, object>(source);
        }
        #endregion

        #region "Public Properties"
        public object this[string key]
        {
            get
            {
                // A missing key returns null instead of throwing, unlike a dynamic member read.
                return _dictionary.ContainsKey(key) ? _dictionary[key] : null;
            }
            set
            {
                _dictionary[key] = value;
                RaisePropertyChanged(key);
            }
        }
        #endregion

        #region "Override methods"
        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            // An unknown name returns false, and the runtime binder then reports the member as
            // missing.
            return _dictionary.TryGetValue(binder.Name, out result);
        }

        public override bool TrySetMember(SetMemberBinder binder, object value)
        {
            _dictionary[binder.Name] = value;
            // Raised on every set, even when the new value equals the old one.
            RaisePropertyChanged(binder.Name);
            return true;
        }

        public override IEnumerable<string> GetDynamicMemberNames()
        {
            return _dictionary.Keys;
        }


        public event PropertyChangedEventHandler PropertyChanged;

        private void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
