/*
 * Pairs a display label with a value so that list controls show the label through ToString while
 * the selected item still carries its department account or address type enum value.
 */
namespace DomainAdminConsole
{
    public class DepartmentComboItem
    {
        public string DisplayName;
        public TeamServer.Client.SDK.TSAccount Department;
        public DepartmentComboItem(string displayName, TeamServer.Client.SDK.TSAccount department)
        {
            DisplayName = displayName;
            Department = department;
        }

        /// <summary>
        /// A Windows Forms combo box with no DisplayMember set shows each item's ToString, so this
        /// label is what the user sees.
        /// </summary>
        public override string ToString()
        {
            return DisplayName;
        }
    }

    public class AddressTypeComboItem
    {
        public string DisplayName;
        public TeamServer.Configuration.AddressTypesEnum Type;

        public AddressTypeComboItem(string displayName, TeamServer.Configuration.AddressTypesEnum type)
        {
            DisplayName = displayName;
            Type = type;
        }

        public override string ToString()
        {
            return DisplayName;
        }

        /// <summary>
        /// Builds a new array on every call, in the order General, Home, Business, so a caller can
        /// reorder or change it without affecting other callers.
        /// </summary>
        public static AddressTypeComboItem[] GetList()
        {
            return new AddressTypeComboItem[]
                {
                   new AddressTypeComboItem("General", TeamServer.Configuration.AddressTypesEnum.General),
                   new AddressTypeComboItem("Home", TeamServer.Configuration.AddressTypesEnum.Home),
                   new AddressTypeComboItem("Business", TeamServer.Configuration.AddressTypesEnum.Business)
                };
        }
    }
}
