namespace renlaVio.Shared.Models
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    ///     Takeoff item variable class.
    /// </summary>
    [Serializable]
    public class TakeoffVariableItem : ISerializable
    {
        /// <summary>
        ///     Gets or sets variable description.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        ///     Gets or sets variable string representation.
        /// </summary>
        public string DisplayString { get; set; }

        /// <summary>
        ///     Gets or sets variable index.
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        ///     Gets or sets variable name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        ///     Gets or sets variable quantity.
        /// </summary>
        public string Quantity { get; set; }

        /// <summary>
        ///     Gets or sets variable unit of measure.
        /// </summary>
        public string UnitOfMeasure { get; set; }

        /// <summary>
        ///     Default constructor
        /// </summary>
        public TakeoffVariableItem()
        {
        }

        /// <summary>
        ///     Helper method for serialization
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Keys must stay identical to those read in the deserialization constructor, or
            // GetValue throws when reading.
            info.AddValue("Description", Description, typeof(string));
            info.AddValue("DisplayString", DisplayString, typeof(string));
            // Stored as an int. The unboxing cast when reading accepts only that exact type.
            info.AddValue("Index", Index, typeof(int));
            info.AddValue("Name", Name, typeof(string));
            info.AddValue("Quantity", Quantity, typeof(string));
            info.AddValue("UnitOfMeasure", UnitOfMeasure, typeof(string));
        }

        /// <summary>
        ///     Helper method for deserialization
        /// </summary>
        public TakeoffVariableItem(SerializationInfo info, StreamingContext context)
        {
            Description = (string) info.GetValue("Description", typeof(string));
            DisplayString = (string) info.GetValue("DisplayString", typeof(string));
            // The unboxing cast fails if anything other than an int was written under "Index".
            Index = (int) info.GetValue("Index", typeof(int));
            Name = (string) info.GetValue("Name", typeof(string));
            // Quantity travels as text, so any number formatting is fixed by whoever sets it.
            Quantity = (string) info.GetValue("Quantity", typeof(string));
            UnitOfMeasure = (string) info.GetValue("UnitOfMeasure", typeof(string));
        }
    }
}
