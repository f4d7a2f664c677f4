using System.Data.Common;

namespace TeamServer.DataAdapters
{
    /// <summary>
    /// Declares no members, so instances carry no state or behaviour.
    /// </summary>
    public class Transaction
    {
    }
}
