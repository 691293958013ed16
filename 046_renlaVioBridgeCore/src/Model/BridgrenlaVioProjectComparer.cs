/*
 * Groups takeoff projects by system alone. Two projects are equal when their system ids match
 * ignoring case, whatever their project ids, so Distinct with this comparer keeps one project per
 * system.
 */
using System.Collections.Generic;

namespace renlaVio.Bridge.Core.Model
{
	public class BridgrenlaVioProjectComparer : IEqualityComparer<BridgrenlaVioProject>
    {
        public bool Equals(BridgrenlaVioProject project1, BridgrenlaVioProject project2)
        {
            if (ReferenceEquals(project1, project2))
            {
                return true;
            }

            if (project1 == null || project2 == null)
            {
                return false;
            }

            return string.Equals(project1.TkoSystemId, project2.TkoSystemId, System.StringComparison.CurrentCultureIgnoreCase);
        }

        public int GetHashCode(BridgrenlaVioProject project)
        {
            if (project == null)
            {
                return 0;
            }

            unchecked
            {
                // Lowercasing makes "ABC" and "abc" hash alike; a null id hashes to 0.
                if (project.TkoSystemId != null)
                    return project.TkoSystemId.ToLowerInvariant().GetHashCode();
            }

            return 0;
        }

    }
}
