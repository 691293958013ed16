/*
 * Holds one model item's description code and custom text, keyed by the item's GUID; the
 * constructor is the only place that sets these values.
 */
using System;

namespace renlaVio.CYTEREL.Addin.Models.Entities
{
	public class DescriptionEntity
	{
		public Guid ModelItemId { get; private set; }
		public string CustomDescription { get; private set; }
		public string DescriptionCode { get; private set; }

		public DescriptionEntity(Guid guid, string code, string customDescription)
		{
			ModelItemId = guid;
			DescriptionCode = code;
			CustomDescription = customDescription;
		}
	}
}
