/*
 * Serializable model for one takeoff object: ids, description, project and type details, and its
 * variable items. Serialization is handled by hand through ISerializable. GetObjectData writes
 * each property under a string key, and the SerializationInfo constructor reads the same keys
 * back, so the two lists must stay matched. The Guid constructor builds a valid item with an empty
 * variable collection. The parameterless constructor leaves IsValid false, Id null and the
 * collection null.
 */
namespace renlaVio.Shared.Models
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using Utils;

    /// <summary>
    ///     Takeoff object class
    /// </summary>
    [Serializable]
    public class TakeoffObjectItem : ISerializable
    {
        /// <summary>
        ///     Object property
        /// </summary>
        public string Id { get; private set; }

        /// <summary>
        ///     Validation property
        /// </summary>
        public bool IsValid { get; private set; }

        /// <summary>
        ///     Object description
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        ///     Object project id
        /// </summary>
        public string ProjectId { get; set; }

        /// <summary>
        /// Display name of the owning project; written and read under the "ProjectName" key like
        /// the other properties.
        /// </summary>
        public string ProjectName { get; set; }

        /// <summary>
        ///     Object type id
        /// </summary>
        public string TypeId { get; set; }

        /// <summary>
        ///     Collection of takeoff variables
        /// </summary>
        public IEnumerable<TakeoffVariableItem> TakeoffVariableCollection { get; set; }

        /// <summary>
        ///     Default constructor
        /// </summary>
        public TakeoffObjectItem()
        {
        }

        /// <summary>
        ///     Initialization constructor
        /// </summary>
        public TakeoffObjectItem(Guid guid)
        {
            // GuidToString uses the "D" format, 32 hex digits in hyphen-separated groups of
            // 8-4-4-4-12.
            Id = FormatStrUtility.GuidToString(guid);
            // An empty array rather than null, so callers can enumerate a freshly built item
            // without a null check.
            TakeoffVariableCollection = new TakeoffVariableItem[0];
            // Only this constructor and deserialization can set IsValid because the setter is
            // private.
            IsValid = true;
        }

        /// <summary>
        ///     Helper method for serialization
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // These key strings must equal the ones read in the deserialization constructor;
            // renaming one here alone makes reading fail.
            info.AddValue("Id", Id,typeof(string));
            info.AddValue("IsValid", IsValid, typeof(bool));
            info.AddValue("Description", Description, typeof(string));
            info.AddValue("ProjectId", ProjectId, typeof(string));
            info.AddValue("ProjectName", ProjectName, typeof(string));
            info.AddValue("TypeId", TypeId, typeof(string));
            // The collection's runtime object (an array from the Guid constructor) is stored as
            // is, so every TakeoffVariableItem in it is serialized through its own GetObjectData.
            info.AddValue("TakeoffVariableCollection", TakeoffVariableCollection, typeof(IEnumerable<TakeoffVariableItem>));
        }

        /// <summary>
        ///     Helper method for deserialization
        /// </summary>
        public TakeoffObjectItem(SerializationInfo info, StreamingContext context)
        {
            // GetValue throws SerializationException when a key is absent, so any key dropped from
            // GetObjectData breaks this constructor.
            Id = (string) info.GetValue("Id", typeof(string));
            IsValid = (bool) info.GetValue("IsValid", typeof(bool));
            Description = (string) info.GetValue("Description", typeof(string));
            ProjectId = (string) info.GetValue("ProjectId", typeof(string));
            ProjectName = (string) info.GetValue("ProjectName", typeof(string));
            TypeId = (string) info.GetValue("TypeId", typeof(string));
            // The stored value comes back as its original runtime type and is cast to the
            // interface.
            TakeoffVariableCollection =
                (IEnumerable<TakeoffVariableItem>) info.GetValue("TakeoffVariableCollection",
                    typeof(IEnumerable<TakeoffVariableItem>));
        }
    }
}
