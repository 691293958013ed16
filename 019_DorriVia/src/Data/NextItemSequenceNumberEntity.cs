/*
 * Keeps one next item sequence number as an estimate-database entity that turns off most entity
 * behaviour. It can't be deleted, visits no related entities, keeps no rollback data, never
 * reports itself as written, and never reports its current values as equal to the originals.
 * Changes to the number go through the base SetPropertyValue, so they follow the usual entity
 * change path.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace DorriVia.Data
{
	internal sealed class NextItemSequenceNumberEntity : Entity
	{
		internal int NextItemSequenceNumber
		{
			get => this.nextItemSequenceNumber;
			set => this.SetPropertyValue(nameof(this.NextItemSequenceNumber), ref this.nextItemSequenceNumber, value, int.MinValue);
		}

		#region Core Customization Required

		internal override EntityDBTypes EntityDBTypes => EntityDBTypes.Estimate;

		/// <summary>
		/// Always false, so the entity always counts as differing from its original values.
		/// </summary>
		internal override bool AreCurrentValuesEqualToOriginalValues => false;

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override bool HasBeenWritten => false;

		public override void Delete()
		{
			// Every delete attempt throws the base class's not-supported exception.
			throw CreateDeleteNotSupportedException();
		}

		internal override void VisitRelatedEntities(EntityVisitor visitor)
		{
		}

		internal override object GetDataForRollback()
		{
			return null;
		}

		internal override void Rollback(object rollbackData)
		{
		}

		internal override void SetInvalidIdentity()
		{
		}

		internal override void SerializeToCurrentValues()
		{
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override void TryValidateProperty(string propertyName, ICollection<ValidationResult> results)
		{
		}
		#endregion

		private int nextItemSequenceNumber;
	}
}
