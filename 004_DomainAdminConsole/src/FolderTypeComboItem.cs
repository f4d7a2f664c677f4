/*
 * Pairs a display label with an OlFolderType value, so a list shows the label while the selected
 * item still carries the type.
 */
using System;
using OutShare.OlItems.Common;

namespace DomainAdminConsole
{
    public class FolderTypeComboItem
    {
        public string DisplayName;
        public OlFolderType Type;
        public FolderTypeComboItem(string displayName, OlFolderType type)
        {
            DisplayName = displayName;
            Type = type;
        }

        /// <summary>
        /// Returns only DisplayName, so any control that renders items through ToString shows the
        /// label and never the enum value.
        /// </summary>
        public override string ToString()
        {
            return DisplayName;
        }
    }
}
