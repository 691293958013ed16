/*
 * Keeps job-cost lookup data in memory for each company ID: section definitions, plus the
 * category, cost code and job lists. Each setter creates the company's entry on first use and
 * fills one slot. Each getter returns that slot, or null when there is nothing, so a read only
 * finds data after a matching Set. Reset drops either every company or just one, and reads then
 * return null again.
 */
using System;
using System.Collections.Generic;

namespace DorriVia.JobCost
{
    internal class JobCostCache
    {
        /// <summary>
        /// Keys use the default ordinal string comparison, so IDs that differ only in case are
        /// separate companies.
        /// </summary>
        private Dictionary<string, JobCostCompanyCache> cache = new Dictionary<string, JobCostCompanyCache>();

        public void Reset()
        {
            // A fresh dictionary replaces the old one, which drops every company's data in one
            // step.
            cache = new Dictionary<string, JobCostCompanyCache>();
        }

        public void Reset(string companyId)
        {
            // A null or empty ID throws ArgumentException here. For the same ID, the getters
            // return null and the setters do nothing.
            if (string.IsNullOrEmpty(companyId))
            {
                throw new ArgumentException("companyId");
            }

            if (cache.ContainsKey(companyId))
            {
                // The key is removed from the dictionary. The other companies are left
                // alone.
                cache.Remove(companyId);
            }
        }

        public JobCostSectionDefinitions Sections(string companyId)
        {
            // Null comes back in three cases: an empty ID, an unknown company, or a known company
            // whose slot was never set. For example, after only SetCategoryList has run, the
            // sections slot is still null.
            if (!string.IsNullOrEmpty(companyId) && cache.TryGetValue(companyId, out JobCostCompanyCache company))
            {
                return company.SectionDefinitions;
            }

            return null;
        }

        public void SetSections(string companyId, JobCostSectionDefinitions definitions)
        {
            if (!string.IsNullOrEmpty(companyId))
            {
                // The entry is created lazily and its other slots stay null. Passing null stores
                // null and keeps the entry.
                if (!cache.ContainsKey(companyId))
                {
                    cache[companyId] = new JobCostCompanyCache();
                }

                cache[companyId].SectionDefinitions = definitions;
            }
        }

        public IList<CategoryListData> CategoryList(string companyId)
        {
            if (!string.IsNullOrEmpty(companyId) && cache.TryGetValue(companyId, out JobCostCompanyCache company))
            {
                return company.CategoryList;
            }

            return null;
        }

        public void SetCategoryList(string companyId, IList<CategoryListData> list)
        {
            if (!string.IsNullOrEmpty(companyId))
            {
                if (!cache.ContainsKey(companyId))
                {
                    cache[companyId] = new JobCostCompanyCache();
                }

                cache[companyId].CategoryList = list;
            }
        }

        public IList<CostCodeListData> CostCodeList(string companyId)
        {
            if (!string.IsNullOrEmpty(companyId) && cache.TryGetValue(companyId, out JobCostCompanyCache company))
            {
                return company.CostCodeList;
            }

            return null;
        }

        public void SetCostCodeList(string companyId, IList<CostCodeListData> list)
        {
            if (!string.IsNullOrEmpty(companyId))
            {
                if (!cache.ContainsKey(companyId))
                {
                    cache[companyId] = new JobCostCompanyCache();
                }

                cache[companyId].CostCodeList = list;
            }
        }

        public IList<JobListData> JobList(string companyId)
        {
            if (!string.IsNullOrEmpty(companyId) && cache.TryGetValue(companyId, out JobCostCompanyCache company))
            {
                return company.JobList;
            }

            return null;
        }

        public void SetJobList(string companyId, IList<JobListData> list)
        {
            if (!string.IsNullOrEmpty(companyId))
            {
                if (!cache.ContainsKey(companyId))
                {
                    cache[companyId] = new JobCostCompanyCache();
                }

                cache[companyId].JobList = list;
            }
        }
    }
}
