/*
 * Reads and writes the one OrganizationSettings record through an NHibernate session.
 * UpdateSettings first logs each field that differs between the stored and incoming settings, when
 * it is given a log. It then either adds the incoming object when nothing is stored, or copies its
 * values onto the stored entity with UpdateFromBo and updates that entity. UpdateRecalculateDate
 * changes only the counters recalculation date and does nothing when no record exists. The feature
 * checks go through GetSettings, so they throw until a record has been stored.
 */
using System;
using System.Text;
using Quarimex.Pos.Domain.BO;
using braratroNet.Common.Enums;
using braratroNet.Common.Hibernate;
using braratroNet.Common.Logging;
using NHibernate;

namespace Quarimex.Pos.Domain
{
    public static class OrganizationSettingsManager
    {
        public static OrganizationSettings GetSettings(ISession session)
        {
            // The null-coalescing throw turns a missing record into InvalidOperationException
            // instead of returning null to callers.
            return TryGetSettings(session) ??
                throw new InvalidOperationException(
                    "OrganizationSettings does not exist. You need to run POS synchronization at first.");
        }

        public static OrganizationSettings TryGetSettings(ISession session)
        {
            return session.TryGetSingleton<OrganizationSettings>();
        }

        public static void UpdateSettings(ISession session, OrganizationSettings newSettings, ILog log = null)
        {
            // Logging must run before UpdateFromBo, because that call overwrites oldSettings in
            // place and the comparison would then find no change.
            var oldSettings = session.TryGetSingleton<OrganizationSettings>();
            if (log != null)
            {
                LogSettingsChange(log, oldSettings, newSettings);
            }

            // With no stored record the incoming object itself is added; otherwise it only
            // supplies values, and the loaded entity is what gets updated.
            if (oldSettings == null)
            {
                Repositories.OrganizationSettings.Add(session, newSettings);
                return;
            }
            
            oldSettings.UpdateFromBo(newSettings);
            Repositories.OrganizationSettings.Update(session, oldSettings);
        }
        
        public static void UpdateRecalculateDate(ISession session, DateTime? lastRecalculateDate, ILog log)
        {
            // No record is ever created here; the date is only written onto an existing one.
            var oldSettings = session.TryGetSingleton<OrganizationSettings>();
            if (oldSettings == null)
                return;
            
            // Nullable comparison treats two nulls as equal, so an unchanged null date also
            // returns early. The log is called directly below and must not be null.
            if (lastRecalculateDate == oldSettings.LastCountersRecalculateDate)
                return;

            log.Debug($"Organization {nameof(oldSettings.LastCountersRecalculateDate)} changed from {oldSettings.LastCountersRecalculateDate} to {lastRecalculateDate}");
            oldSettings.LastCountersRecalculateDate = lastRecalculateDate;
            Repositories.OrganizationSettings.Update(session, oldSettings);
        }
        
        public static bool UsesCategoriesMasks(ISession session)
        {
            // Only the Enabled mode counts; any other GuestCategoryMasksMode value returns false.
            return GetSettings(session).GuestCategoryMasksMode == GuestCategoryMasksMode.Enabled;
        }
        
        public static bool NeedRequestNewGuestsDataFromMain(ISession session)
        {
            return GetSettings(session).RequestNewGuestsDataFromMain;
        }

        /// <summary>
        /// Builds one multi-line message with one line per differing field, and writes it only if
        /// at least one line was added. Name, CultureName and CurrencyIsoName of newSettings must
        /// be non-null, since Equals is called on them.
        /// </summary>
        private static void LogSettingsChange(ILog log, OrganizationSettings oldSettings, OrganizationSettings newSettings)
        {
            var sb = new StringBuilder();
            // When oldSettings is null the right side is null, so Equals returns false and the
            // field is reported. A first save therefore lists every field, and the header reads
            // "created".
            if (!newSettings.Name.Equals(oldSettings?.Name))
            {
                sb.Append("Organization name changed to ").AppendLine(newSettings.Name);
            }
            if (!newSettings.CultureName.Equals(oldSettings?.CultureName))
            {
                sb.Append("Organization culture name changed to ").AppendLine(newSettings.CultureName);
            }
            if (!newSettings.CurrencyIsoName.Equals(oldSettings?.CurrencyIsoName))
            {
                sb.Append("Organization currency changed to ").AppendLine(newSettings.CurrencyIsoName);
            }
            if (!newSettings.EncryptionEnabled.Equals(oldSettings?.EncryptionEnabled))
            {
                sb.Append("Organization encryption enabled changed to ").AppendLine(newSettings.EncryptionEnabled.ToString());
            }
            if (!newSettings.LocalDataEncrypted.Equals(oldSettings?.LocalDataEncrypted))
            {
                sb.Append("Organization local data encrypted changed to ").AppendLine(newSettings.LocalDataEncrypted.ToString());
            }
            if (!newSettings.UseExternalPayDesk.Equals(oldSettings?.UseExternalPayDesk))
            {
                sb.Append("Organization use external pay desk changed to ").AppendLine(newSettings.UseExternalPayDesk.ToString());
            }
            if (!newSettings.GuestCategoryMasksMode.Equals(oldSettings?.GuestCategoryMasksMode))
            {
                sb.Append("Organization guest categories masks mode changed to ").AppendLine(newSettings.GuestCategoryMasksMode.ToString());
            }
            if (!newSettings.PosSyncMode.Equals(oldSettings?.PosSyncMode))
            {
                sb.Append("Organization pos sync mode changed to ").AppendLine(newSettings.PosSyncMode.ToString());
            }
            if (!newSettings.GuestsCheckinMode.Equals(oldSettings?.GuestsCheckinMode))
            {
                sb.Append("Organization guest checkin mode changed to ").AppendLine(newSettings.GuestsCheckinMode.ToString());
            }
            if (!newSettings.MinimumDenomination.Equals(oldSettings?.MinimumDenomination))
            {
                sb.Append("Organization minimum denomination changed to ").AppendLine(newSettings.MinimumDenomination.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
            // The string != operator compares values and accepts null on either side, so these ids
            // may be null.
            if (newSettings.OrganizationTimeZoneId != oldSettings?.OrganizationTimeZoneId)
            {
                sb.Append("Organization time zone id changed to ").AppendLine(newSettings.OrganizationTimeZoneId);
            }
            if (newSettings.PatternOrganizationTimeZoneId != oldSettings?.PatternOrganizationTimeZoneId)
            {
                sb.Append("Pattern organization time zone id changed to ").AppendLine(newSettings.PatternOrganizationTimeZoneId);
            }
            if (newSettings.OrganizationId != oldSettings?.OrganizationId)
            {
                // string.Format renders a null old id as empty text, giving "changed from '' to
                // ..." on creation.
                sb.Append(string.Format("Organization id changed from '{0}' to ", oldSettings?.OrganizationId)).AppendLine(newSettings.OrganizationId.ToString());
            }
            if (newSettings.AllowRegistrationOnlyForCardMasksMatchingGuests !=
                oldSettings?.AllowRegistrationOnlyForCardMasksMatchingGuests)
            {
                sb.Append("Organization allowRegistrationOnlyForCardMasksMatchingGuests changed to ").AppendLine(newSettings.AllowRegistrationOnlyForCardMasksMatchingGuests.ToString());
            }
            if (newSettings.RequestNewGuestsDataFromMain !=
                oldSettings?.RequestNewGuestsDataFromMain)
            {
                sb.Append("Organization requestNewGuestsDataFromMain changed to ").AppendLine(newSettings.RequestNewGuestsDataFromMain.ToString());
            }

            // Nothing is logged when no field differs; the header is inserted at position 0 only
            // after the lines exist.
            if (sb.Length > 0)
            {
                sb.Insert(0, "OrganizationSettings " + (oldSettings != null ? "updated" : "created") + ":" + Environment.NewLine);
                log.Debug(sb.ToString());
            }
        }
        
        /// <summary>
        /// Extension method that copies the listed fields from newSettings onto the stored entity
        /// and throws ArgumentNullException if either argument is null. LastCountersRecalculateDate
        /// is not copied, so an update from UpdateSettings keeps the date set by
        /// UpdateRecalculateDate. DecimalPartLength and IsStandaloneMode are copied although
        /// LogSettingsChange never reports them.
        /// </summary>
        public static void UpdateFromBo(this OrganizationSettings oldSettings, OrganizationSettings newSettings)
        {
            if (oldSettings == null)
            {
                throw new ArgumentNullException(nameof(oldSettings));
            }

            if (newSettings == null)
            {
                throw new ArgumentNullException(nameof(newSettings));
            }
            
            oldSettings.OrganizationId = newSettings.OrganizationId;
            oldSettings.Name = newSettings.Name;
            oldSettings.CultureName = newSettings.CultureName;
            oldSettings.CurrencyIsoName = newSettings.CurrencyIsoName;
            oldSettings.MinimumDenomination = newSettings.MinimumDenomination;
            oldSettings.DecimalPartLength = newSettings.DecimalPartLength;
            oldSettings.GuestsCheckinMode = newSettings.GuestsCheckinMode;
            oldSettings.PosSyncMode = newSettings.PosSyncMode;
            oldSettings.GuestCategoryMasksMode = newSettings.GuestCategoryMasksMode;
            oldSettings.EncryptionEnabled = newSettings.EncryptionEnabled;
            oldSettings.UseExternalPayDesk = newSettings.UseExternalPayDesk;
            oldSettings.RequestNewGuestsDataFromMain = newSettings.RequestNewGuestsDataFromMain;
            oldSettings.OrganizationTimeZoneId = newSettings.OrganizationTimeZoneId;
            oldSettings.PatternOrganizationTimeZoneId = newSettings.PatternOrganizationTimeZoneId;
            oldSettings.AllowRegistrationOnlyForCardMasksMatchingGuests =
                newSettings.AllowRegistrationOnlyForCardMasksMatchingGuests;
            oldSettings.IsStandaloneMode = newSettings.IsStandaloneMode;
        }
    }
}
