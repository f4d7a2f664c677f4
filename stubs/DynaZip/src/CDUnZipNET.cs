// Stand-in for the DynaZip library's unzip component (CDUnZipNET): only the members
// TeamServer.Archivator calls. Setting ActionDZ runs the action, as in DynaZip. The work is done with
// System.IO.Compression; of the settings, Filespec, OverwriteFlag and NoDirectoryNamesFlag are acted
// on and ReturnCount gets the number of files unzipped; the others are only kept.
using System.IO;
using System.IO.Compression;

public class CDUnZipNET
{
    public enum UNZIPSUBOPTION { STRINGTOLIST }
    public enum DUZACTION { UNZIP }

    public bool UseEncodedBinary { get; set; }
    public int WaitSeconds { get; set; }
    public bool BackgroundProcessFlag { get; set; }
    public string DecryptCode { get; set; }
    public bool DecryptFlag { get; set; }
    public string Filespec { get; set; }
    public string ExtProgTitle { get; set; }
    public int UnZIPIndex { get; set; }
    public bool FreshenFlag { get; set; }
    public bool UpdateFlag { get; set; }
    public int ReturnCount { get; set; }
    public string ReturnString { get; set; }
    public bool OverwriteFlag { get; set; }
    public bool TestFlag { get; set; }
    public bool QuietFlag { get; set; }
    public bool AllQuiet { get; set; }
    public bool RecurseFlag { get; set; }
    public bool NoDirectoryItemsFlag { get; set; }
    public bool NoDirectoryNamesFlag { get; set; }
    public bool ConvertLFToCRLFFlag { get; set; }
    public bool DiagnosticFlag { get; set; }
    public bool RenameCallbackFlag { get; set; }
    public UNZIPSUBOPTION UnzipSubOptions { get; set; }
    public int zi_attr { get; set; }
    public short zi_cMethod { get; set; }
    public short zi_cOption { get; set; }
    public short zi_cPathType { get; set; }
    public int zi_crc_32 { get; set; }
    public int zi_cSize { get; set; }
    public string zi_DateTime { get; set; }
    public string zi_DateTimeEx { get; set; }
    public string zi_FileName { get; set; }
    public int zi_Index { get; set; }
    public int zi_oSize { get; set; }
    public int zi_resv1 { get; set; }
    public int zi_resv2 { get; set; }
    public bool MajorStatusFlag { get; set; }
    public bool MinorStatusFlag { get; set; }
    public bool MessageCallbackFlag { get; set; }

    public string ZIPFile { get; set; }
    public string Destination { get; set; }

    private DUZACTION action;
    public DUZACTION ActionDZ
    {
        get { return action; }
        set { action = value; Unzip(); }
    }

    /// <summary>UNZIP: extracts the entries whose name matches Filespec below Destination.</summary>
    private void Unzip()
    {
        string dest = Destination.Trim('"');
        int count = 0;
        using (ZipArchive zip = ZipFile.OpenRead(ZIPFile.Trim('"')))
        {
            foreach (ZipArchiveEntry entry in zip.Entries)
            {
                string path = Path.Combine(dest, (NoDirectoryNamesFlag ? entry.Name : entry.FullName)
                    .Replace('/', Path.DirectorySeparatorChar));
                if (entry.Name.Length == 0)
                {
                    // a directory entry
                    if (!NoDirectoryNamesFlag)
                        Directory.CreateDirectory(path);
                    continue;
                }
                if (!CDZipNET.Matches(entry.Name, Filespec))
                    continue;
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                if (OverwriteFlag && File.Exists(path))
                    File.SetAttributes(path, FileAttributes.Normal);
                entry.ExtractToFile(path, true);
                count++;
            }
        }
        ReturnCount = count;
    }
}
