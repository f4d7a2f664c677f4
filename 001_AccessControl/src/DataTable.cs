namespace TeamServer.Classes
{
    using TeamServer.Configuration;

    /// <summary>
    /// The classes whose remote adapters AccessControl asks the class factory for: the user adapter
    /// (password recovery) and the account adapter (registration). Internal, so that it does not
    /// meet System.Data.DataTable in other assemblies.
    /// </summary>
    internal static class DataTable
    {
        public const Class User = Class.User;
        public const Class Register = Class.Account;
    }
}
