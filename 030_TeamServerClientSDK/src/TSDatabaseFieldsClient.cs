/*
 * String constants naming data columns; TSAccount.FillUsers reads each user row's ItemID through
 * TSItemFields.ItemID and uses it to select that user's person rows.
 */
using TeamServer.Configuration;

namespace TeamServer.Client.SDK
{
	public struct TSItemFields
	{
		public const string ItemID                        = "ItemID";
        public const string Revision                      = "Revision";
        public const string Name                          = "Name";
	}

	public struct TSFolderFields
	{
        /// <summary>
        /// Some values differ from their constant names, as SynchronizationOn is "SynchOn"; lookups
        /// use the value.
        /// </summary>
        public const string SynchronizationOn = "SynchOn";
        public const string SharingOn = "SharingOn";
        public const string DateCreated = "DateCreated";
        public const string AllowPermissions = "AllowPermission";
		public const string AccessMask = "AccessMask";
        public const string DenyPermissions = "DenyPermission";
	}
}
