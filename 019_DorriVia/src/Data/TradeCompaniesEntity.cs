namespace DorriVia.Data
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using DorriVia.Data.Validation;

    /// <content>
    /// Contains the <see cref="TradeCompaniesEntity"/> partial class definition.
    /// </content>
    public sealed partial class TradeCompaniesEntity : Entity
    {
        #region Constructors (3) 

            /// <summary>
            /// Determines whether the companies should be read eagerly.
            /// </summary>
            /// <param name="readOptions">The read options specifying the child entities to be read eagerly.</param>
            /// <returns><see langword="true"/> if the child entities specified in <paramref name="readOptions"/> should be read
            /// eagerly as part of reading a <see cref="TradeCompaniesEntity"/>; otherwise, <see langword="false"/>.</returns>
            internal static bool ShouldReadWithCompanies(EntityReadOptions readOptions)
            {
                return (readOptions != null) && readOptions.ShouldReadWith(typeof(TradeCompaniesEntity), typeof(CompanyEntityCollection), "Companies");
            }

            /// <summary>
            /// Determines whether the trade should be read eagerly.
            /// </summary>
            /// <param name="readOptions">The read options specifying the child entities to be read eagerly.</param>
            /// <returns><see langword="true"/> if the child entities specified in <paramref name="readOptions"/> should be read
            /// eagerly as part of reading a <see cref="TradeCompaniesEntity"/>; otherwise, <see langword="false"/>.</returns>
            internal static bool ShouldReadWithTrade(EntityReadOptions readOptions)
            {
                return (readOptions != null) && readOptions.ShouldReadWith(typeof(TradeCompaniesEntity), typeof(TradeEntity), "Trade");
            }

            /// <summary>
            /// Creates an instance of <see cref="TradeCompaniesEntity"/>.
            /// </summary>
            /// <param name="trade">The <see cref="TradeEntity"/> associated with the <paramref name="companies"/>.</param>
            /// <param name="companies">The <see cref="CompanyEntityCollection"/> retrieved where the primary <see cref="TradeEntity.Id"/> is specified.</param>
            internal TradeCompaniesEntity(TradeEntity trade, CompanyEntityCollection companies)
                : base(EntityState.Unchanged)
            {
                // Both arguments are required, and null throws before any event is subscribed.
                this.Trade = trade ?? throw new ArgumentNullException("trade");
                this.Companies = companies ?? throw new ArgumentNullException("companies");

                // Each company's state changes are watched, so deleting one marks this grouping
                // modified.
                foreach (CompanyEntity company in this.Companies)
                {
                    company.EntityStateChanged += this.CompanyEntityStateChanged;
                }

                // Companies added later get the same handler through this subscription, and
                // removed ones are unsubscribed.
                this.Companies.ItemsAddedRemoved += this.CompaniesItemsAddedRemoved;
            }
        #endregion Constructors 

        #region Properties (5) 

            /// <summary>
            /// Gets information on the database connection associated with the <see cref="TradeCompaniesEntity"/>.
            /// </summary>
            /// <value>An <see cref="AddressBookDBConnectionInfo"/> that identifies the connection to the specific estimate instance containing the <see cref="TradeCompaniesEntity"/>.  This value is typically derived from the <see cref="ISecurityContext"/> instance used to control access to the databases.</value>
            public new AddressBookDBConnectionInfo ConnectionInfo
            {
                get
                {
                    return (AddressBookDBConnectionInfo)base.ConnectionInfo;
                }

                internal set
                {
                    base.ConnectionInfo = value;
                }
            }

            /// <summary>
            /// Gets the companies for the trade.
            /// </summary>
            /// <value>The companies for the trade.</value>
public CompanyEntityCollection Companies { get; } 
            #region Entity Infrastructure (3)
                /// <summary>
                /// Gets a value indicating which databases this entity affects when being saved.
                /// </summary>
                /// <value>
                /// A value indicating which databases this entity affects when being saved.
                /// </value>
                internal override EntityDBTypes EntityDBTypes
                {
                    get
                    {
                        return EntityDBTypes.AddressBook;
                    }
                }

                /// <summary>
                /// Gets or sets the <see cref="TradeEntity"/> associated with the <see cref="Companies"/>.
                /// </summary>
                /// <value>The <see cref="TradeEntity"/> associated with the <see cref="Companies"/></value>
                internal TradeEntity Trade { get; set; } =
                    null;

                /// <summary>
                /// Gets a value indicating whether the current values are equal to the original values.
                /// </summary>
                internal override bool AreCurrentValuesEqualToOriginalValues
                {
                    get
                    {
                        // This always reports a difference, so change detection relies on the
                        // entity state set by the event handlers.
                        return false;
                    }
                }
            #endregion
        #endregion Properties 

        #region Methods (11) 

            /// <summary>
            /// Gets a value indicating whether the entity has been written to the database.
            /// </summary>
            [EditorBrowsable(EditorBrowsableState.Never)]
            protected override bool HasBeenWritten
            {
                get
                {
                    // The grouping is never treated as written, since it has no row or id of its
                    // own.
                    return false;
                }
            }

            /// <summary>
            /// Deletes the current entity in the database.
            /// </summary>
            public override void Delete()
            {
                throw CreateDeleteNotSupportedException();
            }

            /// <summary>
            /// Gets a <see cref="String"/> that represents the current <see cref="Object"/>.
            /// </summary>
            /// <returns>A <see cref="String"/> that represents the current <see cref="Object"/>.</returns>
            public override string ToString()
            {
                // The count is formatted with the current culture for display only.
                return "<" + this.GetType().Name + "> Company Count=" + this.Companies.Count.ToString(System.Globalization.CultureInfo.CurrentCulture);
            }

            /// <summary>
            /// Visits all the related entities of this <see cref="TradeCompaniesEntity"/>.
            /// </summary>
            /// <param name="visitor">The entity visitor.</param>
            internal override void VisitRelatedEntities(EntityVisitor visitor)
            {
                visitor.VisitEntity<TradeEntity>(this.Trade, e => this.Trade = e);
                // Both the trade and every company in the collection are visited. Only the trade
                // can be replaced through the callback.
                visitor.VisitEntities<CompanyEntity>(this.Companies);
            }
            /// <summary>
            /// Gets an object that stores data required for rolling back the entity to unchanged state (see <see cref="Rollback" />).
            /// </summary>
            /// <returns>The data required for rolling back the entity to unchanged state.</returns>
            internal override object GetDataForRollback()
            {
                // Rollback has nothing to restore, so null is returned.
                return null;
            }

            /// <summary>
            /// Rolls back the entity to unchanged state.
            /// </summary>
            /// <param name="rollbackData">The data required for rolling back the entity to unchanged state.</param>
            internal override void Rollback(object rollbackData)
            {
                // Nothing to roll back because this entity can not be added or updated.
            }

            /// <summary>
            /// Sets the identity of the current entity to a value that indicates the entity is invalid.
            /// </summary>
            internal override void SetInvalidIdentity()
            {
                // Nothing to set because this entity does not have an identity or auto-generated key.
            }

            /// <summary>
            /// Serializes the object references into the current values property.
            /// </summary>
            internal override void SerializeToCurrentValues()
            {
                // There are no current values to set, so this method does nothing.
            }
            /// <summary>
            /// Validates the specified property.
            /// </summary>
            /// <param name="propertyName">The property name.</param>
            /// <param name="results">The validation results for the property.</param>
            [EditorBrowsable(EditorBrowsableState.Never)]
            protected override void TryValidateProperty(string propertyName, ICollection<System.ComponentModel.DataAnnotations.ValidationResult> results)
            {
                // This class does not support editing and therefore no property should ever be validated.
            }
            private void CompanyEntityStateChanged(object sender, EntityStateChangedEventArgs e)
            {
                // Only an unchanged grouping is promoted to Modified. A state that is already
                // pending is left as it is.
                if (this.EntityStateNoUpdate == EntityState.Unchanged)
                {
                    // Only a company moving to DeletePending or the default state counts as a
                    // change to the grouping. Ordinary edits to a company do not.
                    if ((e.NewState == EntityState.DeletePending) || (e.NewState == default(EntityState)))
                    {
                        this.EntityState = EntityState.Modified;
                    }
                }
            }

            private void CompaniesItemsAddedRemoved(object sender, EntityCollectionItemsAddedRemovedEventArgs e)
            {
                // Handlers are detached from removed companies first, so those companies no longer
                // affect this grouping and are not kept referenced by the handler.
                foreach (Entity company in e.RemovedItems)
                {
                    company.EntityStateChanged -= this.CompanyEntityStateChanged;
                }

                // Added companies are subscribed like the ones passed to the constructor.
                foreach (Entity company in e.AddedItems)
                {
                    company.EntityStateChanged += this.CompanyEntityStateChanged;
                }

                // Any add or remove, even of an empty set, marks an unchanged grouping as
                // modified.
                if (this.EntityStateNoUpdate == EntityState.Unchanged)
                {
                    this.EntityState = EntityState.Modified;
                }
            }
        #endregion Methods 
    }
}
