// Stand-in for the DynaZip library's zip component (CDZipNET): only the members TeamServer.Archivator
// calls. Setting ActionDZ runs the action, as in DynaZip. The work is done with System.IO.Compression;
// of the settings, those that shape the archive for the values the archivator passes are acted on
// (RecurseFlag, NoDirectoryEntriesFlag, NoDirectoryNamesFlag, IncludeOnlyFollowingFlag/IncludeFollowing,
// CompressionFactor); the others are only kept.
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Text.RegularExpressions;

public class CDZipNET
{
    public enum ZIPSUBOPTION { STRINGTOLIST }
    public enum MULTIVOLCONTROL { NORMALZIP }
    public enum DZACTION { ADDFZIP }

    public bool BackgroundProcessFlag { get; set; }
    public bool UseEncodedBinary { get; set; }
    public int WaitSeconds { get; set; }
    public bool AddCommentFlag { get; set; }
    public string Comment { get; set; }
    public bool AfterDateFlag { get; set; }
    public string Date { get; set; }
    public bool AllQuiet { get; set; }
    public bool ConvertLFToCRLFFlag { get; set; }
    public bool DeleteOriginalFlag { get; set; }
    public bool DiagnosticFlag { get; set; }
    public bool DontCompressTheseSuffixesFlag { get; set; }
    public string StoreSuffixes { get; set; }
    public bool DosifyFlag { get; set; }
    public bool EncryptFlag { get; set; }
    public string EncryptCode { get; set; }
    public bool ExcludeFollowingFlag { get; set; }
    public string ExcludeFollowing { get; set; }
    public string ExtProgTitle { get; set; }
    public bool FixFlag { get; set; }
    public bool FixHarderFlag { get; set; }
    public bool GrowExistingFlag { get; set; }
    public bool IncludeOnlyFollowingFlag { get; set; }
    public string IncludeFollowing { get; set; }
    public bool IncludeSysandHiddenFlag { get; set; }
    public bool IncludeVolumeFlag { get; set; }
    public bool NoDirectoryEntriesFlag { get; set; }
    public bool NoDirectoryNamesFlag { get; set; }
    public bool OldAsLatestFlag { get; set; }
    public bool PathForTempFlag { get; set; }
    public string TempPath { get; set; }
    public bool QuietFlag { get; set; }
    public bool RecurseFlag { get; set; }
    public bool LargeZIPFilesFlag { get; set; }
    public ZIPSUBOPTION ZipSubOptions { get; set; }
    public MULTIVOLCONTROL MultiVolumeControl { get; set; }
    public bool MajorStatusFlag { get; set; }
    public bool MinorStatusFlag { get; set; }
    public bool MessageCallbackFlag { get; set; }
    public bool RenameCallbackFlag { get; set; }
    public int CompressionFactor { get; set; }

    /// <summary>Space separated items, each a file or a folder with a wildcard ("C:\a b"\*), quoted where needed.</summary>
    public string ItemList { get; set; }
    public string ZIPFile { get; set; }

    private DZACTION action;
    public DZACTION ActionDZ
    {
        get { return action; }
        set { action = value; AddFiles(); }
    }

    /// <summary>
    /// ADDFZIP: adds the items to ZIPFile (made when absent, same names replaced). A listed file is
    /// stored under its name; the files a wildcard finds under their path below the wildcard's folder.
    /// </summary>
    private void AddFiles()
    {
        CompressionLevel level = CompressionFactor == 0 ? CompressionLevel.NoCompression
            : CompressionFactor < 5 ? CompressionLevel.Fastest : CompressionLevel.Optimal;
        using (ZipArchive zip = ZipFile.Open(ZIPFile.Trim('"'), ZipArchiveMode.Update))
        {
            foreach (string item in Items(ItemList))
            {
                string path = item.Replace('\\', Path.DirectorySeparatorChar);
                string spec = Path.GetFileName(path);
                if (spec.IndexOfAny(new char[] { '*', '?' }) < 0)
                {
                    Add(zip, new FileInfo(path), spec, level);
                    continue;
                }
                DirectoryInfo dir = new DirectoryInfo(Path.GetDirectoryName(path));
                foreach (FileSystemInfo fsi in dir.EnumerateFileSystemInfos(spec,
                    RecurseFlag ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly))
                {
                    bool isDir = fsi is DirectoryInfo;
                    if (isDir ? NoDirectoryEntriesFlag || NoDirectoryNamesFlag
                        : IncludeOnlyFollowingFlag && !Matches(fsi.Name, IncludeFollowing))
                        continue;
                    string name = NoDirectoryNamesFlag ? fsi.Name
                        : fsi.FullName.Substring(dir.FullName.TrimEnd(Path.DirectorySeparatorChar).Length + 1)
                            .Replace(Path.DirectorySeparatorChar, '/');
                    Add(zip, fsi, isDir ? name + "/" : name, level);
                }
            }
        }
    }

    private static void Add(ZipArchive zip, FileSystemInfo fsi, string name, CompressionLevel level)
    {
        ZipArchiveEntry old = zip.GetEntry(name);
        if (old != null)
            old.Delete();
        if (fsi is DirectoryInfo)
            zip.CreateEntry(name);
        else
            zip.CreateEntryFromFile(fsi.FullName, name, level);
    }

    /// <summary>Splits a DynaZip list on the spaces outside double quotes and drops the quotes.</summary>
    internal static List<string> Items(string list)
    {
        List<string> items = new List<string>();
        StringBuilder item = new StringBuilder();
        bool quoted = false;
        foreach (char c in list + " ")
        {
            if (c == '"')
                quoted = !quoted;
            else if (c == ' ' && !quoted)
            {
                if (item.Length > 0)
                    items.Add(item.ToString());
                item.Length = 0;
            }
            else
                item.Append(c);
        }
        return items;
    }

    /// <summary>True when name matches one of the space separated wildcard specs (* and ?, any case).</summary>
    internal static bool Matches(string name, string specs)
    {
        foreach (string spec in Items(specs))
            if (Regex.IsMatch(name, "^" + Regex.Escape(spec).Replace("\\*", ".*").Replace("\\?", ".") + "$",
                RegexOptions.IgnoreCase))
                return true;
        return false;
    }
}
