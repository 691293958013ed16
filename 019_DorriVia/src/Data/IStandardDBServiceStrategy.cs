/*
 * Declares the operations on a standard database as a whole, beyond single items: its headers and
 * info records, import logs, addons and bonds, item tables, formatted fields, settings, sequences,
 * totals page templates, user field names and checkout state. Nearly every member reads; only the
 * crew price method and checkout info are written.
 */
using System.Collections.Generic;

namespace DorriVia.Data
{
    internal interface IStandardDBServiceStrategy : IEntityServiceStrategy
    {
        StandardDBEntities ReadEntities();
        StandardDBHeaderEntities ReadHeaderEntities();

        BuildInfoEntity ReadBuildInfo();
        ConstructInfoEntity ReadConstructInfo();
        CrewInfoEntity ReadCrewInfo();

        StandardDBDataImportLogEntityCollection ReadDataImportLogs();

        StandardDBAddonEntityCollection ReadAddons();
        StandardDBAddonEntity ReadAddonByNumber(int number);
        AddonBondEntityCollection ReadAddonBonds();
        /// <summary>
        /// Child reads such as bonds, item table details, list items and template details take the
        /// parent's int id, not the parent entity.
        /// </summary>
        AddonBondEntityCollection ReadAddonBondsByAddonId(int addonId);
        StandardDBAddonBasisEntityCollection ReadAddonBases();

        ItemTableEntity ReadItemTable(string itemTableName);
        ItemTableEntityCollection ReadItemTables();
        /// <summary>
        /// Filtered by a set of names, so duplicate names cannot be passed.
        /// </summary>
        ItemTableEntityCollection ReadItemTables(ISet<string> itemTableNames);
        ItemTableDetailEntityCollection ReadItemTableDetails(int itemTableId);

        FormattedFieldEntityCollection ReadFormattedFields();
        FormattedFieldListItemEntityCollection ReadFormattedFieldListItemsByFormattedFieldId(int formattedFieldId);

        void SetCrewPriceMethod(CrewPricingMethod pricingMethod);

        GeneralSettingsInfoEntity ReadGeneralSettingsInfo();

        SpreadsheetSequenceEntity ReadSpreadsheetSequenceId(int spreadsheetSequenceId);
        SpreadsheetSequenceEntityCollection ReadSpreadsheetSequences();
        StandardDBItemSequenceEntityCollection ReadStandardDBItemSequences();

        TotalsPageTemplateEntityCollection ReadTotalsPageTemplates();
        TotalsPageTemplateEntity ReadTotalsPageTemplateByName(string name);
        TotalsPageTemplateDetailEntityCollection ReadTotalsPageTemplateDetails(int totalsPageTemplateId);

        UserFieldNamesEntity ReadUserFieldNames();

        StandardDBCheckoutInfo ReadCheckoutInfo();
        StandardDBCheckedOutUserEditInfo ReadCheckedOutUserEditInfo();
        /// <summary>
        /// Pairs with ReadCheckoutInfo, taking the same StandardDBCheckoutInfo type it returns.
        /// </summary>
        void WriteCheckoutInfo(StandardDBCheckoutInfo info);
    }
}
