using System.Collections.Generic;
using System.Linq;

namespace DorriVia.Data
{
	/// <summary>
	/// API for interacting with Branches.
	/// </summary>
	public sealed class BranchService : EntityService
	{
		#region Constructors

		/// <summary>
		/// Constructs an instance with the specified connecton information.
		/// </summary>
		/// <param name="connectionInfo">The connection information used to connect to an <see cref="DorriVia.Data.EstimateDB" />.</param>
		/// <seealso cref="DorriVia.Data.EstimateDBConnectionInfo" />
		public BranchService(EstimateDBConnectionInfo connectionInfo)
			: base(connectionInfo)
		{
			// Validation runs on every construction, so an unusable connection fails here rather
			// than on the first read.
			ValidationCache.Validate(connectionInfo);
		}
		#endregion

		#region Private Properties
		/// <summary>
		/// Hides the base property with the narrower type. The cast cannot fail because the only
		/// constructor accepts an EstimateDBConnectionInfo.
		/// </summary>
		internal EstimateDBConnectionInfo ConnectionInfo => (EstimateDBConnectionInfo)base.ConnectionInfo;
		#endregion

		#region Public Methods

		/// <summary>
		/// Reads the branches from the <see cref="DorriVia.Data.EstimateDB"/>.
		/// </summary>
		/// <returns>
		/// A <see cref="DorriVia.Data.BranchEntityCollection" />.
		/// </returns>
		public BranchEntityCollection ReadBranches()
		{
			// The strategy returns a keyed set; only its values are copied, so the order of the
			// collection follows the enumeration order of that set.
			var entities = UseStrategy(strategy => strategy.ReadBranches());
			var entityCollection = new BranchEntityCollection { Capacity = entities.Count };
			// A plain Add would fail because the new collection is already read-only.
			entityCollection.AddRangeIgnoreReadOnly(entities.Values);
			return entityCollection;
		}

		/// <summary>
		/// Writes and reads a path separated by forward slashes and/or backslashes (depending on system). This is the preferred method for creating branches.
		/// </summary>
		/// <param name="branchPath">A list of folders separated by forward slashes (/) and/or backslashes (\) from root to child.</param>
		/// <returns>
		/// A <see cref="DorriVia.Data.BranchEntity" /> object representing the last element in the branchPath.
		/// </returns>
		/// <exception cref="DorriVia.Data.DatabaseRowChangedMultipleTimesException">Thrown when multiple branches are written to the database with a single call.</exception>
		/// <exception cref="Sage.Platform.Repository.RepositoryException">Thrown when branches for some reason can not be created.</exception>
		/// <example> This sample shows how to write a branchPath and ReadBranch.
		/// <code>
		/// // Create connection.
		/// StandardDBConnectionInfo connInfo = new StandardDBConnectionInfo("ServerName", "SlxDBName", "SlxUserName", "SlxPassword");
		///
		/// // Create branchService with connection.
		/// var branchService = new BranchService(estimateConnectionInfo);
		///
		/// // Write Branch if it does not exist and return the last branch in the path.
		/// BranchEntity branch = branchService.WriteOrReadBranches(@"1/2\3");
		///
		/// // Read branch by path.
		/// branch = branchService.ReadBranch(@"1/2\3");
		///
		/// // Read allBranches.
		/// BranchEntityCollection branches = branchService.ReadBranches();
		///
		/// // Access branch name for BranchEntity or BranchEntityCollection item.
		/// var branchName = branch.Name;
		///
		/// // Access id for BranchEntity or BranchEntityCollection item.
		/// var branchId = branch.Id;
		///
		/// // Access child branch count for BranchEntity or BranchEntityCollection item.
		/// var numChildBranches = branch.ChildBranches.Count;
		///
		/// // Check whether BranchEntity or BranchEntityCollection item is a root branch.
		/// var isBranchRoot = branch.ParentEntity == null;
		/// </code>
		/// </example>
		public BranchEntity WriteOrReadBranches(string branchPath)
        {
			// Separators and empty or whitespace-only segments are dropped first, so "/a//b/" and
			// "a\b" name the same two-level path.
			var pathList = GetPathList(branchPath);
			return WriteOrReadBranches(pathList);
        }

		/// <summary>
		/// Writes and reads an enumerable list of branch names from root to last branch.
		/// </summary>
		/// <param name="branchNames">A list of folder names from root to child.</param>
		/// <returns>
		/// A <see cref="DorriVia.Data.BranchEntity" /> object representing the last element in the branchName list.
		/// </returns>
		/// <exception cref="DorriVia.Data.DatabaseRowChangedMultipleTimesException">Thrown when multiple branches are written to the database with a single call.</exception>
		/// <exception cref="Sage.Platform.Repository.RepositoryException">Thrown when branches for some reason can not be created.</exception>
		/// <example> This sample shows how to write a branch and read a branches with an enumerable <code> list </code>.
		/// <code>
		/// // Create connection.
		/// StandardDBConnectionInfo connInfo = new StandardDBConnectionInfo("ServerName", "SlxDBName", "SlxUserName", "SlxPassword");
		///
		/// // Create branchService with connection.
		/// var branchService = new BranchService(estimateConnectionInfo);
		///
		/// // Write Branch if it does not exist.  The value returned is the last branch written from the path.
		/// BranchEntity branch = branchService.WriteOrReadBranches( new List&lt;string> { "Branch 1", "Branch 2", "Branch 3" });
		///
		/// // Read branch by path.
		/// branch = branchService.ReadBranch(new List&lt;string> { "Branch 1", "Branch 2", "Branch 3" });
		///
		/// // Read allBranches.
		/// BranchEntityCollection branches = branchService.ReadBranches();
		///
		/// // Access branch name for BranchEntity or BranchEntityCollection item.
		/// var branchName = branch.Name;
		///
		/// // Access id for BranchEntity or BranchEntityCollection item.
		/// var branchId = branch.Id;
		///
		/// // Access child branch count for BranchEntity or BranchEntityCollection item.
		/// var numChildBranches = branch.ChildBranches.Count;
		///
		/// // Check whether BranchEntity or BranchEntityCollection item is a root branch.
		/// var isBranchRoot = branch.ParentEntity == null;
		/// </code>
		/// </example>
		public BranchEntity WriteOrReadBranches(IEnumerable<string> branchNames)
		{
			// A null or empty name list returns null, and nothing is written.
			List<string> pathList = (branchNames ?? new List<string>()).ToList();

            if (pathList.Count <= 0)
                return null;

			// Only root branches, those with no parent, can match the first name, so a same-named
			// child elsewhere in the tree is never taken as the root.
			BranchEntity branch = ReadBranches().FirstOrDefault(b => b.ParentEntity  == null && b.Name == pathList[0]);

			// i counts the names already matched. When the root is missing it stays 0, the descent
			// loop is skipped and the whole path is created. For example, with "a/b/c" where only
			// a and a/b exist, the descent stops at i = 2 and only c is created.
			int i = branch == null ? 0 : 1;
			for (; i < pathList.Count && branch != null; i++)
			{
				// Takes the first child with the given name; if there are duplicate names, any
				// later ones are ignored.
				var childBranch = branch.ChildBranches.FirstOrDefault(child => child.Name == pathList[i]);
				if (childBranch == null)			
				{
					break;
				}
				branch = childBranch;
			}

			// Each new branch is parented to the one before it, so after this loop branch is the
			// leaf and its ancestors hang from it through ParentEntity.
			for (; i < pathList.Count; i++)
			{
				branch = new BranchEntity(pathList[i]) {
					ParentEntity = branch
				};
			}

			// Only the leaf is passed in, so writing any newly created parents depends on
			// WriteEntity following ParentEntity. If every name already exists, the existing leaf
			// is written again.
			WriteEntity(branch);
			return branch;
		}

		/// <summary>
		/// Reads a folder in the estimate branch hierarchy with the specified path separated by forward slashes and/or backslashes.
		/// </summary>
		/// <param name="branchPath">A list of folders separated by forward slashes (/) and/or backslashes (\) from root to child.</param>
		/// <returns>
		/// A <see cref="DorriVia.Data.BranchEntity" /> object representing the last element in the branchPath.
		/// </returns>
		/// <example> This sample shows how to read a branch.
		/// <code>
		/// // Create connection.
		/// StandardDBConnectionInfo connInfo = new StandardDBConnectionInfo("ServerName", "SlxDBName", "SlxUserName", "SlxPassword");
		///         
		/// // Create branchService with connection.
		/// var branchService = new BranchService(estimateConnectionInfo);
		///         
		/// // Write Branch if it does not exist.  The value returned is the last branch written from the path.
		/// BranchEntity branch = branchService.WriteOrReadBranches( new List&lt;string> { "Branch 1", "Branch 2", "Branch 3" });
		///         
		/// // Read branch by path.
		/// branch = branchService.ReadBranch("/Branch 1/Branch 2/Branch 3/");
		///         
		/// // Read allBranches.
		/// BranchEntityCollection branches = branchService.ReadBranches();
		///         
		/// // Access branch name for BranchEntity or BranchEntityCollection item.
		/// var branchName = branch.Name;
		///         
		/// // Access id for BranchEntity or BranchEntityCollection item.
		/// var branchId = branch.Id;
		///         
		/// // Access child branch count for BranchEntity or BranchEntityCollection item.
		/// var numChildBranches = branch.ChildBranches.Count;
		///         
		/// // Check whether BranchEntity or BranchEntityCollection item is a root branch.
		/// var isBranchRoot = branch.ParentEntity == null;        
		/// </code>
		/// </example>
		public BranchEntity ReadBranch(string branchPath)
		{
			// The same path splitting is used as in WriteOrReadBranches, so a path written by that
			// method can be read back here in the same form.
			var pathList = GetPathList(branchPath);
			return ReadBranch(pathList);
		}

		/// <summary>
		/// Reads a branch with an enumerable <code>list</code>.
		/// </summary>
		/// <param name="branchNames">A list of folder names from root to child.</param>
		/// <returns>
		/// A <see cref="DorriVia.Data.BranchEntity" /> object representing the last element in the branchName list.
		/// </returns>
		/// <example> This sample shows how to read a branch.
		/// <code>
		/// // Create connection.
		/// StandardDBConnectionInfo connInfo = new StandardDBConnectionInfo("ServerName", "SlxDBName", "SlxUserName", "SlxPassword");
		///         
		/// // Create branchService with connection.
		/// var branchService = new BranchService(estimateConnectionInfo);
		///         
		/// // Write Branch if it does not exist.  The value returned is the last branch written from the path.
		/// BranchEntity branch = branchService.WriteOrReadBranches( new List&lt;string> { "Branch 1", "Branch 2", "Branch 3" });
		///         
		/// // Read branch by path.
		/// branch = branchService.ReadBranch(new List&lt;string> { "Branch 1", "Branch 2", "Branch 3" });
		///         
		/// // Read allBranches.
		/// BranchEntityCollection branches = branchService.ReadBranches();
		///         
		/// // Access branch name for BranchEntity or BranchEntityCollection item.
		/// var branchName = branch.Name;
		///         
		/// // Access id for BranchEntity or BranchEntityCollection item.
		/// var branchId = branch.Id;
		///         
		/// // Access child branch count for BranchEntity or BranchEntityCollection item.
		/// var numChildBranches = branch.ChildBranches.Count;
		///         
		/// // Check whether BranchEntity or BranchEntityCollection item is a root branch.
		/// var isBranchRoot = branch.ParentEntity == null;        
		/// </code>
		/// </example>
		public BranchEntity ReadBranch(IEnumerable<string> branchNames)
		{
			List<string> pathList = (branchNames ?? new List<string>()).ToList();

			if (pathList.Count <= 0)
			{
				return null;
			}

			// The first name must match a root branch, which mirrors the lookup in
			// WriteOrReadBranches.
			BranchEntity branch = ReadBranches().FirstOrDefault(b => b.ParentEntity == null && b.Name == pathList[0]);

			for (int i = 1; i < pathList.Count && branch != null; i++)
			{
				// Any missing level makes the whole read return null. The method never creates a
				// branch.
				branch = branch.ChildBranches.FirstOrDefault(b => b.Name == pathList[i]);
				if (branch == null)			
				{
					return null;
				}
			}

			return branch;
		}

		private static IList<string> GetPathList(string branchPath)
		{
			if (branchPath == null)
			{
				// A null path becomes an empty list, which makes both callers return null.
				return System.Array.Empty<string>();
			}
			var pathFolders = branchPath.Split('\\', '/');
			var pathList = new List<string>(pathFolders.Length);
			// Each segment is trimmed, so " a / b " gives "a" and "b"; names that really begin or
			// end with spaces can never be matched by path.
			pathList.AddRange(pathFolders.Select(path => path.Trim()).Where(p => !string.IsNullOrWhiteSpace(p)));
			return pathList;
		}
		#endregion

		#region Private Methods
		private TResult UseStrategy<TResult>(System.Func<IBranchServiceStrategy, TResult> func)
		{
			using (var factory = ConnectionInfo.CreateServiceStrategyFactory())
			{
				var strategy = factory.CreateBranchServiceStrategy(ConnectionInfo);
				return func(strategy);
			}
		}
		#endregion

	}
}
