using System.Collections.Generic;

namespace Sage.Database
{
	/// <summary>
	/// This interface identifies the lowest-level, class-based methods to implement for a read-only
	/// repository in the Sage CRE solution.
	/// </summary>
	/// <typeparam name="TEntity">The type of entity the repository manages.</typeparam>
	/// <remarks>
	/// This interface enables you to create a class that reads an entity object from a different data
	/// source than an existing data store, thereby decoupling a data store from the caller.
	/// </remarks>
	public interface IReadOnlyRepository<TEntity> where TEntity : class
	{
		/// <summary>
		/// Gets all entities from the repository.
		/// </summary>
		/// <returns>The collection of all entities in the repository.</returns>
		IEnumerable<TEntity> All();
	}
}
