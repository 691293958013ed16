/*
 * Finds duplicate companies and duplicate persons in the address book database. All entities are
 * read in one call. Companies are grouped by a key built from their field values, and persons are
 * then pointed at the surviving company of each group. Only after that are persons grouped the
 * same way, because the person key includes the company id. Each result maps the id of the first
 * entity seen with a key to the set of ids of the later entities that share that key.
 */
namespace DorriVia.Data.SqlClient
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;

    internal static class SqlAddressBookDuplicateCompanyAndPersonFinder
    {
        /// <summary>
        /// Returns (duplicate companies, duplicate persons), each mapping a kept id to its
        /// duplicate ids. Both maps are empty when nothing repeats.
        /// </summary>
        internal static Tuple<IDictionary<Guid, ISet<Guid>>, IDictionary<Guid, ISet<Guid>>> Find(AddressBookDBConnectionInfo connectionInfo)
        {
            var addressBookService = new AddressBookDBService(connectionInfo)
            {
                ReadOptions = new EntityReadOptions
                {
                    ReadWithAll = true
                }
            };
            var entities = addressBookService.ReadEntities();
            var duplicateCompanies = FindDuplicates(entities.Companies, (entity) => entity.Id, CreateEntityKey);
            // Must run between the two searches. Two persons who differ only by pointing at
            // company A and at its duplicate B get equal keys only once B has been rewritten to A.
            UpdatePersonCompanies(duplicateCompanies, entities.Persons);
            var duplicatePersons = FindDuplicates(entities.Persons, (entity) => entity.Id, CreateEntityKey);
            return Tuple.Create(duplicateCompanies, duplicatePersons);
        }

        /// <summary>
        /// Inverts the company map, so B → A and C → A for {A: {B, C}}. Any person whose CompanyId
        /// is a duplicate then gets the kept id. The loaded entities are changed in memory; nothing
        /// is written here.
        /// </summary>
        private static void UpdatePersonCompanies(IDictionary<Guid, ISet<Guid>> duplicateCompanies, IEnumerable<PersonEntity> persons)
        {
            var companyToDuplicate = new Dictionary<Guid, Guid>();
            foreach (var duplicateCompany in duplicateCompanies)
            {
                foreach (var duplicateCompanyId in duplicateCompany.Value)
                {
                    companyToDuplicate.Add(duplicateCompanyId, duplicateCompany.Key);
                }
            }

            foreach (var person in persons)
            {
                var companyId = person.CompanyId;
                if (companyToDuplicate.TryGetValue(companyId, out var duplicateCompanyId))
                {
                    person.CompanyId = duplicateCompanyId;
                    // A person whose Company object is not loaded only has its CompanyId changed.
                    if (person.Company != null)
                    {
                        person.Company.Id = duplicateCompanyId;
                    }
                }
            }
        }

        /// <summary>
        /// Groups entities by the string from getKeyFunc. For companies A, B and C with the same
        /// key, in that order, the result is {A: {B, C}}. A key held by only one entity contributes
        /// nothing.
        /// </summary>
        private static IDictionary<Guid, ISet<Guid>> FindDuplicates<TEntity>(
            ICollection<TEntity> entities,
            Func<TEntity, Guid> getIdFunc,
            Func<TEntity, string> getKeyFunc)
        {
            // A null collection or one with fewer than two entities cannot hold duplicates, so an
            // empty map is returned.
            if (entities == null || entities.Count <= 1)
            {
                return new Dictionary<Guid, ISet<Guid>>();
            }

            var keyToEntityInfo = new Dictionary<string, Tuple<Guid, ISet<Guid>>>(entities.Count);
            foreach (var entity in entities)
            {
                var key = getKeyFunc(entity);
                var id = getIdFunc(entity);
                if (keyToEntityInfo.TryGetValue(key, out var entityInfo))
                {
                    entityInfo.Item2.Add(id);
                    continue;
                }

                // The first entity seen with a key becomes the kept id, so which id survives
                // depends on the order the entities were read in.
                entityInfo = Tuple.Create(id, (ISet<Guid>)new HashSet<Guid>());
                keyToEntityInfo.Add(key, entityInfo);
            }

            var duplicateIds = new Dictionary<Guid, ISet<Guid>>();
            foreach (var entityInfo in keyToEntityInfo)
            {
                // An empty set means no other entity shared the key.
                if (entityInfo.Value.Item2.Count > 0)
                {
                    duplicateIds[entityInfo.Value.Item1] = entityInfo.Value.Item2;
                }
            }

            return duplicateIds;
        }

        /// <summary>
        /// Every compared field is followed by "|". A null string and an empty string both give
        /// just "|", so they count as equal. Booleans are written culture-independently as "True"
        /// or "False".
        /// </summary>
        private static string CreateEntityKey(CompanyEntity entity)
        {
            return AddKeySeparator(entity.Name)
                   + AddKeySeparator(entity.SortAsName)
                   + AddKeySeparator(entity.Location)
                   + AddKeySeparator(entity.PrimaryPhoneNumber)
                   + AddKeySeparator(entity.OtherPhoneNumber)
                   + AddKeySeparator(entity.FaxNumber)
                   + AddKeySeparator(entity.EmailAddress)
                   + AddKeySeparator(entity.WebAddress)
                   + AddKeySeparator(entity.IsMinorityOwned.ToString(CultureInfo.InvariantCulture))
                   + AddKeySeparator(entity.IsWomanOwned.ToString(CultureInfo.InvariantCulture))
                   + AddKeySeparator(entity.IsSmall.ToString(CultureInfo.InvariantCulture))
                   + AddKeySeparator(entity.IsDisadvantagedOwned.ToString(CultureInfo.InvariantCulture))
                   + AddKeySeparator(entity.IsVeteranOwned.ToString(CultureInfo.InvariantCulture))
                   + AddKeySeparator(entity.IsInactive.ToString(CultureInfo.InvariantCulture))
                   + AddKeySeparator(entity.Note);
        }

        /// <summary>
        /// The company id comes first. This key is therefore only meaningful after
        /// UpdatePersonCompanies has replaced duplicate company ids.
        /// </summary>
        private static string CreateEntityKey(PersonEntity entity)
        {
            return AddKeySeparator(entity.CompanyId.ToString())
                   + AddKeySeparator(entity.Name)
                   + AddKeySeparator(entity.SortAsName)
                   + AddKeySeparator(entity.JobTitle)
                   + AddKeySeparator(entity.Department)
                   + AddKeySeparator(entity.BusinessPhoneNumber)
                   + AddKeySeparator(entity.BusinessFaxNumber)
                   + AddKeySeparator(entity.BusinessPhoneExtension)
                   + AddKeySeparator(entity.MobilePhoneNumber)
                   + AddKeySeparator(entity.OtherPhoneNumber1)
                   + AddKeySeparator(entity.OtherPhoneNumber2)
                   + AddKeySeparator(entity.OtherPhoneNumber3)
                   + AddKeySeparator(entity.EmailAddress)
                   + AddKeySeparator(entity.WebAddress)
                   + AddKeySeparator(entity.IsInactive.ToString(CultureInfo.InvariantCulture))
                   + AddKeySeparator(entity.Note)
                   + AddKeySeparator(entity.CurrentValues.IsPrimaryEstimatingContact.ToString(CultureInfo.InvariantCulture));
        }

        private static string AddKeySeparator(string value)
        {
            return value + "|";
        }
    }
}
