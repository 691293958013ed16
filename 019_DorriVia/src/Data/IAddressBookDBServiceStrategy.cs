/*
 * Declares the read operations over address book data: companies, persons, addresses, regions,
 * trades, and the company–trade links between them. It extends IEntityServiceStrategy, so entity
 * writes and estimate locking come from that base contract. Companies and persons are looked up by
 * Guid, addresses by int, and regions by name or by int. Trades are looked up by name, and counts
 * are read separately from the collections.
 */
using System;
using System.Collections.Generic;

using Sage.Platform;

namespace DorriVia.Data
{
    internal interface IAddressBookDBServiceStrategy : IEntityServiceStrategy
    {
        AddressBookDBEntities ReadEntities();
        AddressBookDBHeaderEntities ReadHeaderEntities();

        BuildInfoEntity ReadBuildInfo();

        // addresses
        IList<AddressEntity> ReadAddresses();

        // companies
        CompanyEntityCollection ReadCompanies();
        CompanyEntity ReadCompany(Guid companyId);
        int ReadCompanyCount();

        // persons
        PersonEntityCollection ReadPersons();
        PersonEntityCollection ReadCompanyPersons(CompanyEntity company);
        PersonEntity ReadPerson(Guid personId);
        PersonEntity ReadPrimaryContactPerson(Guid companyId);
        /// <summary>
        /// Apart from the inherited writes, this is the only write declared here. It takes the same
        /// company Guid as ReadPrimaryContactPerson.
        /// </summary>
        void WritePrimaryContactPerson(Guid companyId, PersonEntity person);
        int ReadPersonCount();

        // standard addresses
        AddressEntity ReadAddress(int addressId);
        RegionEntityCollection ReadRegions();
        RegionEntity ReadRegion(string regionName);
        RegionEntity ReadRegionById(int regionId);
        int ReadRegionCount();

        // subcontract trades
        TradeEntityCollection ReadTrades();
        TradeEntity ReadTrade(string tradeName);
        int ReadTradeCount();

        // company <-> trade associations
        TradeEntityCollection ReadCompanyTrades(CompanyEntity company);
        CompanyEntityCollection ReadTradeCompanies(TradeEntity trade);
        IList<CompanyTradeEntity> ReadCompanyTradeAssociations();
    }
}
