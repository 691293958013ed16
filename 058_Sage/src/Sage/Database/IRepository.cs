namespace Sage.Database
{
	/// <summary>
	/// This interface identifies the lowest-level, class-based methods to implement for a repository
	/// in the Sage CRE solution.
	/// </summary>
	/// <typeparam name="TEntity">The type of entity the repository manages.</typeparam>
	/// <remarks>
	/// This interface extends the `IReadOnlyRepository` interface. If you use repository
	/// objects whose instances and methods communicate with a specific data store, like SQL Server, you
	/// do not need to implement this interface.
	/// </remarks>
	public interface IRepository<TEntity> : IReadOnlyRepository<TEntity> where TEntity : class
	{
		/// <summary>
		/// Refreshes the value of an entity object from the underlying data source.
		/// </summary>
		/// <param name="value">The entity instance to refresh.</param>
		void Refresh(TEntity value);

		/// <summary>
		/// Inserts a new instance of an entity into the repository.
		/// </summary>
		/// <param name="value">The entity value to insert into the repository.</param>
		void Insert(TEntity value);

		/// <summary>
		/// Updates an existing entity with a new value.
		/// </summary>
		/// <param name="value">The new entity value.</param>
		void Update(TEntity value);

		/// <summary>
		/// Deletes an existing entity from the repository.
		/// </summary>
		/// <param name="value">The entity value to delete from the repository.</param>
		void Delete(TEntity value);
	}
}
