/*
 * Declares column-name constants for item ID, revision, creation date, editor ID and size, so code
 * that indexes data rows can share one spelling.
 */
namespace TeamServer.Client.SDK.DB
{
    public abstract class tsFolders
    {
        public const string ITEM_ID_COLUMN = "ItemID";
        public const string REVISION_COLUMN = "Revision";
        public const string DATE_CREATED_COLUMN = "DateCreated";
        public const string EDITOR_ID_COLUMN = "EditorID";
        public const string ITEM_SIZE_COLUMN = "ItemSize";
    }
}
