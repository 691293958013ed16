/*
 * Holds an estimate's id and name, checks that an id was chosen, and streams both as
 * keyword-tagged strings.
 */
using System;
using renlaVio.Domain;
namespace renlaVio.Bridge.DorriVia.SQL
{
    internal class SageProjectInfo
    {
        private enum SageProjectInfoProperty
        {
            Id,
            Name
        }

        public string Id { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// Valid only when Id is non-empty and differs from the string form of Guid.Empty;
        /// otherwise error asks the user to select an estimate.
        /// </summary>
        public bool IsValid(out string error)
        {
            error = string.Empty;
            var isValid = (!string.IsNullOrEmpty(Id) && !Id.Equals(Guid.Empty.ToString()));
            if (!isValid)
            {
                if (string.IsNullOrEmpty(Id) || Id.Equals(Guid.Empty.ToString()))
                    error = "Please select an estimate";
                else
                    error = "An unknown error occurred when trying to load the estimate";
            }
            return isValid;
        }

        /// <summary>
        /// Pairs each enum value's int id with its name as keyword; both stream methods use it, and
        /// its order sets write order.
        /// </summary>
        private readonly RKwd[] _keywordArray = new[]
        {
            new RKwd((int) SageProjectInfoProperty.Id, SageProjectInfoProperty.Id.ToString()),
            new RKwd((int) SageProjectInfoProperty.Name, SageProjectInfoProperty.Name.ToString())
        };

        internal void StreamOut(RStrmOut writer)
        {
            foreach (var rKwd in _keywordArray)
            {
                var keyword = rKwd.Name;
                switch (rKwd.Id)
                {
                    case (int)SageProjectInfoProperty.Id:
                        writer.WriteString(keyword, Id);
                        break;
                    case (int)SageProjectInfoProperty.Name:
                        writer.WriteString(keyword, Name);
                        break;
                }
            }
        }

        internal void StreamIn(RStrmIn reader)
        {
            while (reader.MoveNext())
            {
                // Keywords whose id matches no case fall through without a value being read.
                switch (reader.GetPropertyId(_keywordArray))
                {
                    case (int)SageProjectInfoProperty.Id:
                        Id = reader.ReadString();
                        break;
                    case (int)SageProjectInfoProperty.Name:
                        Name = reader.ReadString();
                        break;
                }
            }
        }
    }
}
