using System;
using DorriVia.Data;
using DorriVia.Data.EntityValues;
using Xunit;

namespace DorriVia.Tests
{
    /// <summary>
    /// Issue 51 mends in the data layer (RateTableDetailEntity .. TotalsPageTemplateDetailEntity).
    /// </summary>
    public class MendsDataBTests
    {
        [Fact]
        public void ChildMovedToAnotherParent_IsMarkedModifiedWithTheNewParentId()
        {
            var tableA = new RateTableEntity(new RateTableValues { Id = 11 }, EntityState.Unchanged);
            var tableB = new RateTableEntity(new RateTableValues { Id = 12 }, EntityState.Unchanged);
            var detail = new RateTableDetailEntity(new RateTableDetailValues { Id = 5, RateTableId = 11 }, EntityState.Unchanged);
            tableA.Details.Add(detail);
            Assert.Equal(EntityState.Unchanged, detail.EntityStateNoUpdate);
            tableB.Details.Add(detail);
            Assert.Equal(EntityState.Modified, detail.EntityStateNoUpdate);
            Assert.Equal(12, detail.ParentId);

            var auditA = new TakeoffAuditEntity(new TakeoffAuditValues { Id = 3 }, EntityState.Unchanged);
            var auditB = new TakeoffAuditEntity(new TakeoffAuditValues { Id = 4 }, EntityState.Unchanged);
            var action = new TakeoffAuditActionEntity(new TakeoffAuditActionValues { Id = 9, TakeoffAuditId = 3 }, EntityState.Unchanged);
            action.ParentEntity = auditA;
            Assert.Equal(EntityState.Unchanged, action.EntityStateNoUpdate);
            action.ParentEntity = auditB;
            Assert.Equal(EntityState.Modified, action.EntityStateNoUpdate);
            Assert.Equal(4, action.ParentId);

            var groupA = new BidGroupEntity(new BidGroupValues { Id = 3 }, EntityState.Unchanged);
            var groupB = new BidGroupEntity(new BidGroupValues { Id = 4 }, EntityState.Unchanged);
            var bid = new SubcontractorBidEntity(new SubcontractorBidValues { Id = 9, BidGroupId = 3 }, EntityState.Unchanged);
            bid.ParentEntity = groupA;
            Assert.Equal(EntityState.Unchanged, bid.EntityStateNoUpdate);
            bid.ParentEntity = groupB;
            Assert.Equal(EntityState.Modified, bid.EntityStateNoUpdate);
            Assert.Equal(4, bid.ParentId);
        }

        [Fact]
        public void StandardDBSequenceInfo_SetDefault_KeepsAValidStringAndClearsTheBlockOfAnUndefinedWbs()
        {
            WbsDefinitionEntityCollection definitions = WbsDefinitionEntity.DefaultEntities;
            definitions[0].Description = "Area";   // 'a' is usable, 'b' (no description) is not
            var info = new StandardDBSequenceInfoEntity
            {
                ItemListSequences = "HI00000000" + "a000000000" + "b000000000" + "EI00000000",
            };

            info.SetDefault(definitions);

            // The third block is cleared and the fourth moves up into its place.
            Assert.Equal("HI00000000" + "a000000000" + "EI00000000" + "0000000000", info.ItemListSequences);
        }

        [Fact]
        public void ReadOnlyCollections_RefuseAChangeAndKeepTheirItems()
        {
            var colors = new SpreadsheetTabBackgroundColorCollection { SpreadsheetTabBackgroundColor.Red };
            colors.IsReadOnlyInternal = true;
            Assert.Throws<NotSupportedException>(() => colors.Add(SpreadsheetTabBackgroundColor.Blue));
            Assert.Equal(new[] { SpreadsheetTabBackgroundColor.Red }, colors);

            var spreadsheetElements = new SpreadsheetSequenceGroupingElementCollection { SpreadsheetSequenceGroupingElement.Phase };
            spreadsheetElements.IsReadOnlyInternal = true;
            Assert.Throws<NotSupportedException>(() => spreadsheetElements.Clear());
            Assert.Equal(new[] { SpreadsheetSequenceGroupingElement.Phase }, spreadsheetElements);

            var itemElements = new StandardDBItemSequenceGroupingElementCollection { StandardDBItemSequenceGroupingElement.Phase };
            itemElements.IsReadOnlyInternal = true;
            Assert.Throws<NotSupportedException>(() => itemElements.RemoveAt(0));
            Assert.Equal(new[] { StandardDBItemSequenceGroupingElement.Phase }, itemElements);
        }
    }
}
