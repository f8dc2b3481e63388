/*
 * NHibernate entity for the organization's settings, with no logic of its own; every member is
 * virtual so NHibernate can build proxies for it. The tests keep a single row of this table and
 * update that row in place.
 */
using System;
using braratroNet.Common.Enums;

namespace Quarimex.Pos.Domain.BO
{
    /// <summary>
    /// The organization's settings sent by the server, stored as the single row of its table.
    /// </summary>
    public class OrganizationSettings
    {
        /// <summary>
        /// The row's key; the tests expect it to stay the same when the settings are updated.
        /// </summary>
        public virtual Guid Id { get; set; }
        public virtual Guid OrganizationId { get; set; }
        public virtual string Name { get; set; }
        public virtual string CultureName { get; set; }
        public virtual string CurrencyIsoName { get; set; }
        public virtual decimal MinimumDenomination { get; set; }
        public virtual int DecimalPartLength { get; set; }
        public virtual GuestsCheckinMode GuestsCheckinMode { get; set; }
        public virtual GuestCategoryMasksMode GuestCategoryMasksMode { get; set; }
        public virtual PosSyncMode PosSyncMode { get; set; }
        public virtual bool EncryptionEnabled { get; set; }
        public virtual bool LocalDataEncrypted { get; set; }
        public virtual bool UseExternalPayDesk { get; set; }
        public virtual bool RequestNewGuestsDataFromMain { get; set; }
        public virtual string OrganizationTimeZoneId { get; set; }
        public virtual string PatternOrganizationTimeZoneId { get; set; }
        public virtual bool AllowRegistrationOnlyForCardMasksMatchingGuests { get; set; }
        public virtual bool IsStandaloneMode { get; set; }
        /// <summary>
        /// Null until a counters recalculation date has been stored.
        /// </summary>
        public virtual DateTime? LastCountersRecalculateDate { get; set; }
    }
}
