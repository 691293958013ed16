/*
 * Stores one key and value preference for a user on a bridge, with change notification on each
 * property through ModelBase. StreamIn turns notification off while it fills the fields from an
 * RStrmIn reader, so a load raises no events. Keywords from the old schema are still recognised on
 * read. StreamOut writes the four strings in the order of the current keyword schema.
 */
using renlaVio.Bridge.DataProvider;
using renlaVio.Domain;

namespace renlaVio.Bridge.Core.Model
{
    /// <summary>
    /// Holds Bridge Preference information for a Bridge User.
    /// </summary>
    public class BridgePreference : ModelBase, IRStreamable
    {
        /// <summary>
        /// All four are plain strings with no checks; null or empty values are stored as given.
        /// </summary>
        private string _bridgeId;
        private string _userId;
        private string _preferenceKey;
        private string _preferenceValue;

        /// <summary>
        /// Gets or sets the Bridge Id.
        /// </summary>
        /// <value>The Bridge Id.</value>
        public string BridgeId
        {
            get { return _bridgeId; }
            set
            {
                _bridgeId = value;
                OnPropertyChanged("BridgeId");
            }
        }

        /// <summary>
        /// Gets or sets the User Id.
        /// </summary>
        /// <value>The User Id.</value>
        public string UserId
        {
            get { return _userId; }
            set
            {
                _userId = value;
                OnPropertyChanged("UserId");
            }
        }

        /// <summary>
        /// Gets or sets the Preference Key.
        /// </summary>
        /// <value>The Preference Key.</value>
        public string PreferenceKey
        {
            get { return _preferenceKey; }
            set
            {
                _preferenceKey = value;
                OnPropertyChanged("PreferenceKey");
            }
        }

        /// <summary>
        /// Gets or sets the Preference Value.
        /// </summary>
        /// <value>The Preference Value.</value>
        public string PreferenceValue
        {
            get { return _preferenceValue; }
            set
            {
                _preferenceValue = value;
                OnPropertyChanged("PreferenceValue");
            }
        }

        /// <summary>
        /// Streams the in.
        /// </summary>
        /// <param name="reader">The reader.</param>
        public void StreamIn(RStrmIn reader)
        {
            // Suppressed so the setters below raise no change events during the load.
            NotifyOnPropertyChange = false;

            while (reader.MoveNext())
            {
                // The current schema is tried first; -1 means no match there, so the old keyword
                // array is tried next.
                var propertyId = reader.GetPropertyId(ModelSchema.BridgePreferenceKeywordArray);
                if (propertyId == -1)
                {
                    propertyId = reader.GetPropertyId(ModelSchema.BridgePreferenceKeywordArrayOld);
                }

                // Properties with no case here are left untouched.
                switch (propertyId)
                {
                    case (int)BridgePreferenceProperty.BridgeId:
                        BridgeId = reader.ReadString();
                        break;
                    case (int)BridgePreferenceProperty.PreferenceKey:
                        PreferenceKey = reader.ReadString();
                        break;
                    case (int)BridgePreferenceProperty.UserId:
                        UserId = reader.ReadString();
                        break;
                    case (int)BridgePreferenceProperty.PreferenceValue:
                        PreferenceValue = reader.ReadString();
                        break;
                }
            }
           
            // Set back to true rather than to its earlier value. If the reader throws, this line
            // is not reached and notification stays off.
            NotifyOnPropertyChange = true;
        }

        /// <summary>
        /// Streams the out.
        /// </summary>
        /// <param name="writer">The writer.</param>
        public void StreamOut(RStrmOut writer)
        {
            // Output order follows the schema keyword array; a schema keyword with no case writes
            // nothing.
            foreach (var kwd in ModelSchema.BridgePreferenceKeywordArray.RKwdCollection)
            {
                string propertyName = kwd.Name;
                switch (kwd.Id)
                {
                    case (int)BridgePreferenceProperty.BridgeId:
                        writer.WriteString(propertyName, BridgeId);
                        break;
                    case (int)BridgePreferenceProperty.PreferenceKey:
                        writer.WriteString(propertyName, PreferenceKey);
                        break;
                    case (int)BridgePreferenceProperty.UserId:
                        writer.WriteString(propertyName, UserId);
                        break;
                    case (int)BridgePreferenceProperty.PreferenceValue:
                        writer.WriteString(propertyName, PreferenceValue);
                        break;
                }
            }
        }
    }
}
