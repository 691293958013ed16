using System.Collections.Generic;
using System.Linq;
using renlaVio.Bridge.Core.Model;

namespace renlaVio.Bridge.Application
{
    /// <summary>
    /// Walks the review item tree for the review list. It keeps no state, so one instance serves
    /// every caller.
    /// </summary>
    public class DataProvider
    {
        public static DataProvider Instance { get; } = new DataProvider();

        /// <summary>
        /// Finds the node of the assignment key (targetNode, null when none) and returns every node
        /// below it, following ParentId. A node whose Key is already in visitedNodes is skipped, and
        /// each node returned is added there, so callers sharing the set get each node once.
        /// visitedAssignments holds the assignment keys of the nodes returned.
        /// </summary>
        public List<ReviewItemNodeDto> FindChildrenOfAssignmentNode(IEnumerable<ReviewItemNodeDto> nodes, HashSet<string> visitedNodes,
            out HashSet<string> visitedAssignments, out ReviewItemNodeDto targetNode, string assignmentKey)
        {
            // Rows without a takeoff object (dummy and user id rows) have no keys.
            var treeNodes = nodes.Where(node => node.TakeoffObject != null).ToList();
            var children = new List<ReviewItemNodeDto>();
            visitedAssignments = new HashSet<string>();
            targetNode = treeNodes.FirstOrDefault(node => node.AssignmentKey == assignmentKey);

            var parents = new Queue<ReviewItemNodeDto>();
            if (targetNode != null)
                parents.Enqueue(targetNode);

            while (parents.Count > 0)
            {
                var parentId = parents.Dequeue().Id;
                foreach (var child in treeNodes.Where(node => node.ParentId == parentId))
                {
                    if (!visitedNodes.Add(child.Key))
                        continue;

                    children.Add(child);
                    visitedAssignments.Add(child.AssignmentKey);
                    parents.Enqueue(child);
                }
            }

            return children;
        }
    }
}
