using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Common;
using System.Runtime.Serialization;

namespace DorriVia.Data
{
	/// <summary>
	/// Represents errors that occur when changes result to the same database row being changed more than once in a single operation.
	/// </summary>
	/// <seealso cref="System.Data.Common.DbException" />
	[Serializable]
	public class DatabaseRowChangedMultipleTimesException : DbException
	{
		/// <summary>
		/// The entities are not serialized, so after a round trip the field keeps its
		/// empty-collection initializer and ChangedEntities is empty, not null.
		/// </summary>
		[NonSerialized]
		private readonly ReadOnlyCollection<Entity> changedEntities = new ReadOnlyCollection<Entity>(Array.Empty<Entity>());

		/// <summary> 
		/// Constructs an instance. 
		/// </summary> 
		public DatabaseRowChangedMultipleTimesException()
		{
		}

		/// <summary> 
		/// Constructs an instance with the specified message. 
		/// </summary> 
		/// <param name="message">A message about the exception.</param> 
		public DatabaseRowChangedMultipleTimesException(string message) : this(message, null)
		{
		}

		/// <summary> 
		/// Constructs an instance with the specified message and inner exception. 
		/// </summary> 
		/// <param name="message">A message about the exception.</param> 
		/// <param name="innerException">An inner exception.</param> 
		public DatabaseRowChangedMultipleTimesException(string message, Exception innerException) : base(message,
			innerException)
		{
		}

		/// <summary> 
		/// Constructs an instance with the specified list of changed entities and a message. 
		/// </summary> 
		/// <param name="changedEntities">A list of entities that caused the exception.</param>
		/// <param name="message">A message about the exception.</param> 
		public DatabaseRowChangedMultipleTimesException(IList<Entity> changedEntities, string message) : this(message)
		{
			// Wraps the caller's list without copying it, so later changes to that list still show
			// through ChangedEntities. A null list throws ArgumentNullException from the
			// ReadOnlyCollection constructor.
			this.changedEntities = new ReadOnlyCollection<Entity>(changedEntities);
		}

		/// <summary> 
		/// Constructs an instance based on serialized data. 
		/// </summary> 
		/// <param name="info"> 
		/// A <see cref="SerializationInfo" /> object that holds the serialized 
		/// object data about the exception being thrown. 
		/// </param> 
		///  
		/// <param name="context"> 
		/// A <see cref="StreamingContext" />  object that contains contextual  
		/// information about the source or destination. 
		/// </param> 
		protected DatabaseRowChangedMultipleTimesException(SerializationInfo info, StreamingContext context) : base(info,
			context)
		{
		}

		/// <summary> 
		/// Gets a read-only list of changed <see cref="Entity" /> objects. 
		/// </summary> 
		public IReadOnlyList<Entity> ChangedEntities => this.changedEntities;
	}
}
