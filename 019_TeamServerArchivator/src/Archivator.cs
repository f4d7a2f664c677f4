/*
 * Wraps the CDZipNET and CDUnZipNET components in static helpers that zip one file, a list of
 * files or a whole directory into a target archive, and unzip an archive into a directory. Each
 * public method turns its arguments into a quoted item string or path and checks the file system.
 * It then fills a new component from a parameter object through setParams and assigns ActionDZ
 * last. Every zip call goes through zipTargetSource, which first deals with an existing target
 * file. The two nested parameter classes hold the defaults each call starts from, and only
 * ZipFiles changes any of them.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace TeamServer.Archivator
{
    /// <summary>
    /// Only static members are declared here, so callers use it through the type name.
    /// </summary>
    public abstract class Archivator
    {
        /// <summary>
        /// Mirrors the CDZipNET settings one field per property, and setParams copies each field
        /// onto the component property of the same name. A field added here has no effect until it
        /// is also copied there.
        /// </summary>
        public class ArchivatorParams
        {
            public bool BackgroundProcessFlag = true;

            //other addzip parameters
            public bool UseEncodedBinary = false;
            public int WaitSeconds = 0;
            //Comment parameters
            public bool AddCommentFlag = false;
            public string Comment = "";
            //Date Limited operations
            public bool AfterDateFlag = false;  //True (add file if modified after Date)
            public string Date = "";
            public bool AllQuiet = true;         //True (do not show progress messages
            public bool ConvertLFToCRLFFlag = false;
            public bool DeleteOriginalFlag = false;
            public bool DiagnosticFlag = false;
            public bool DontCompressTheseSuffixesFlag = false;
            public string StoreSuffixes = "";
            public bool DosifyFlag = false;
            public bool EncryptFlag = false;
            public string EncryptCode = "";
            public bool ExcludeFollowingFlag = false;
            public string ExcludeFollowing = "";
            public string ExtProgTitle = "TeamServer:::Zipping in progress...";
            public bool FixFlag = false;
            public bool FixHarderFlag = false;
            public bool GrowExistingFlag = false;
            public bool IncludeOnlyFollowingFlag = true;
            public string IncludeFollowing = "*";
            public bool IncludeSysandHiddenFlag = true;
            public bool IncludeVolumeFlag = false;
            public bool NoDirectoryEntriesFlag = false;
            public bool NoDirectoryNamesFlag = false;
            public bool OldAsLatestFlag = false;
            public bool PathForTempFlag = false;
            public string TempPath = "";
            public bool QuietFlag = true;
            /// <summary>
            /// ZipDirectory keeps this default, while ZipFiles turns it off together with both
            /// no-directory flags.
            /// </summary>
            public bool RecurseFlag = true;
            public bool LargeZIPFilesFlag = false;
            public CDZipNET.ZIPSUBOPTION ZipSubOptions = CDZipNET.ZIPSUBOPTION.STRINGTOLIST;
            //Multivolume parameter defines
            public CDZipNET.MULTIVOLCONTROL MultiVolumeControl = CDZipNET.MULTIVOLCONTROL.NORMALZIP;
            public bool MajorStatusFlag = false;  // True (MajorStatus Info are sent)
            public bool MinorStatusFlag = false;  // True (MinorStatus Info are sent)                
            public bool MessageCallbackFlag = false;   //True (MessageCallback Function will be called)
            public bool RenameCallbackFlag = false;  //True (RenameCallback Function will be called)
            /// <summary>
            /// setParams passes this value straight through, and no range check is done on it here.
            /// </summary>
            public int CompressionFactor = 5;
        }
        /// <summary>
        /// Plays the same role for CDUnZipNET: the second setParams overload copies these fields
        /// onto the unzip component, including ReturnCount, ReturnString and the zi_ fields.
        /// Nothing in this class reads them back after an action.
        /// </summary>
        public class DeArchivatorParams
        {
            public bool BackgroundProcessFlag = true;

            //other addzip parameters
            public bool UseEncodedBinary = false;
            public int WaitSeconds = 0;
            //Encryption/Decryption Parameters
            public bool DecryptFlag = false;  //True (DecryptCode contains Password)
            public string DecryptCode = "";
            public string Filespec = "*";
            public string ExtProgTitle = "TeamServer:::UnZipping in progress...";
            public bool FreshenFlag = false;  // True (freshen existing files without creating new files)
            public bool UpdateFlag = false;  //True (freshen existing files and create new ones if necesary
            public int ReturnCount = 0;  //Number of unzipped files after Unzip is done.
            public bool TestFlag = false; // True (only test files but not installation
            public bool QuietFlag = true;        //True (do not show progress messages)
            public bool AllQuiet = true;          //True (do not show progress & zip info messages)
            public bool RecurseFlag = true;    //True (Recurse subdirectories)
            public CDUnZipNET.UNZIPSUBOPTION UnzipSubOptions = CDUnZipNET.UNZIPSUBOPTION.STRINGTOLIST;
            public bool ConvertLFToCRLFFlag = false;  //True (CR are added to LF at end-of-lines (EOL))
            public bool DiagnosticFlag = false;  //True (see error.log file if Unzip fails). 
            public bool NoDirectoryItemsFlag = false;  //True (no zip entries for all dir)
            public bool NoDirectoryNamesFlag = false;  //True (no path attached to the file names)
            public bool RenameCallbackFlag = false;  //True (RenameCallback Function will be called)
            /// <summary>
            /// The default of -1 lies below the &gt;= 0 range given in the trailing comment, so by
            /// default no single index is selected.
            /// </summary>
            public int UnZIPIndex = -1; // >= 0 (a zip item index; only the selected index is considered)
            public int zi_attr = 0;
            public string zi_DateTime = "";
            public string zi_DateTimeEx = "";
            public string zi_FileName = "";
            public int zi_Index = -1;
            public short zi_cMethod = 0;
            public short zi_cOption = 0;
            public short zi_cPathType = 0;
            public int zi_crc_32 = 0;
            public int zi_cSize = 0;
            public int zi_oSize = 0;
            public int zi_resv1 = 0;
            public int zi_resv2 = 0;
            public string ReturnString = "";  // this will have some content AFTER an ActionDZ=GETUNZIPFILELIST  or ActionDZ=GETUNZIPFILELISTEX calls
            public bool OverwriteFlag = true;  // True (also overwrite read only files)
            public bool MajorStatusFlag = false;  // True (MajorStatus Info are sent)
            public bool MinorStatusFlag = false;  // True (MinorStatus Info are sent)                
            public bool MessageCallbackFlag = false;   //True (MessageCallback Function will be called)
        }

        /// <summary>
        /// Builds a one-element list and reuses ZipFiles, so a single file gets the same flat
        /// layout, without folder names.
        /// </summary>
        public static void ZipFile(FileInfo finfo, string target, bool overwriteTarget)
        {
            List<FileInfo> fileList = new List<FileInfo>();
            fileList.Add(finfo);
            ZipFiles(fileList, target, overwriteTarget);
        }

        /// <summary>
        /// Joins the full paths into one item string, then zips them with recursion and all
        /// directory information turned off. A null list throws in the foreach before the target is
        /// touched.
        /// </summary>
        public static void ZipFiles(List<FileInfo> fileList, string target, bool overwriteTarget)
        {
            string fileNames = "";
            int cnt = 0;
            foreach (FileInfo fi in fileList)
            {
                // Each path is wrapped in double quotes so that spaces in names survive, and cnt
                // puts a space before every name but the first. For C:\a b.txt and C:\c.txt the
                // result is "C:\a b.txt" "C:\c.txt".
                fileNames = fileNames + (cnt > 0 ? " " : "") + string.Format("\"{0}\"", fi.FullName);
                cnt++;
            }

            // Starts from the defaults and overrides only the three flags below, so every other
            // setting matches ZipDirectory.
            ArchivatorParams pars = new ArchivatorParams();
            //ZIP file-ot hasznalom, ezert meg kell mondanom, hogy a bent levo mappakat ne tegye bele
            pars.RecurseFlag = false;
            pars.NoDirectoryEntriesFlag = true;
            pars.NoDirectoryNamesFlag = true;
            zipTargetSource(fileNames, target, overwriteTarget, pars);
        }
        
        /// <summary>
        /// Zips the contents of src with default parameters. A missing source directory throws
        /// before the target is checked or deleted.
        /// </summary>
        public static void ZipDirectory(string src, string target, bool overwriteTarget)
        {
            DirectoryInfo dinfo = new DirectoryInfo(src);
            if (!dinfo.Exists)
            {
                throw new Exception("Source directory does not exist.");
            }
            // The closing quote comes before the wildcard, so for C:\data the item string is
            // "C:\data"\* with the mask outside the quoted path.
            zipTargetSource(string.Format("\"{0}\"\\*", dinfo.FullName), target, overwriteTarget);
        }

        /// <summary>
        /// Overload for callers with no parameters of their own: every setting comes from a fresh
        /// ArchivatorParams.
        /// </summary>
        static void zipTargetSource(string src, string target, bool overwriteTarget)
        {
            ArchivatorParams pars = new ArchivatorParams();
            zipTargetSource(src, target, overwriteTarget, pars);
        }

        /// <summary>
        /// Shared zip path: resolves the target, clears or refuses an existing file, then
        /// configures a new CDZipNET and sets the action.
        /// </summary>
        static void zipTargetSource(string src, string target, bool overwriteTarget, ArchivatorParams pars)
        {
            FileInfo fi = new FileInfo(target);
            // The old file is deleted before any zipping starts, so if the archive later fails the
            // old file is already gone. When overwriteTarget is false, the exception leaves the
            // file untouched.
            if (fi.Exists)
            {
                if (overwriteTarget)
                {
                    fi.Delete();
                }
                else
                {
                    throw new Exception("A file with the given name already exists.");
                }
            }

            // A new component is made for each call, so no settings carry over from an earlier
            // archive.
            CDZipNET dzn = new CDZipNET();

            // setParams does not touch ItemList or ZIPFile, so these two are assigned after it.
            setParams(dzn, pars);
            dzn.ItemList = src;
            // FullName makes a relative target absolute against the current directory, and the
            // quotes match the quoting used for the items.
            dzn.ZIPFile = string.Format("\"{0}\"", fi.FullName);

            // ActionDZ is assigned last, after every input property, and nothing is read back, so
            // callers get no result or status from here.
            dzn.ActionDZ = CDZipNET.DZACTION.ADDFZIP;
        }

        /// <summary>
        /// Extracts the archive at src into target with default DeArchivatorParams. The source file
        /// must exist, and the target directory is created when it is missing.
        /// </summary>
        public static void UnZipDirectory(string src, string target)
        {
            FileInfo srcFile = new FileInfo(src);

            if (!srcFile.Exists)
            {
                throw new Exception("Source file does not exist.");
            }

            DirectoryInfo tragetDir = new DirectoryInfo(target);

            // DirectoryInfo.Create also makes any missing parent folders, so a nested target path
            // works.
            if (!tragetDir.Exists)
            {
                tragetDir.Create();
            }

            // Like the zip path, each call uses a fresh component configured entirely from a new
            // parameter object.
            CDUnZipNET dzn = new CDUnZipNET();

            DeArchivatorParams pars = new DeArchivatorParams();

            setParams(dzn, pars);

            // Both paths are made absolute and quoted in the same way as ZIPFile in
            // zipTargetSource.
            dzn.ZIPFile = string.Format("\"{0}\"", srcFile.FullName);
            dzn.Destination = string.Format("\"{0}\"", tragetDir.FullName);

            // The action is set after every other property, and ReturnCount and ReturnString are
            // not read afterwards, so the caller never sees how many files were extracted.
            dzn.ActionDZ = CDUnZipNET.DUZACTION.UNZIP;
        }

        /// <summary>
        /// Copies each ArchivatorParams field onto the CDZipNET property of the same name, in field
        /// order. It sets none of ItemList, ZIPFile or ActionDZ, which the caller assigns after
        /// this returns.
        /// </summary>
        static void setParams(CDZipNET dzn, ArchivatorParams arcParams)
        {
            dzn.BackgroundProcessFlag = arcParams.BackgroundProcessFlag;

            //other addzip parameters
            dzn.UseEncodedBinary = arcParams.UseEncodedBinary;
            dzn.WaitSeconds = arcParams.WaitSeconds;
            //Comment parameters
            dzn.AddCommentFlag = arcParams.AddCommentFlag;
            dzn.Comment = arcParams.Comment;
            //Date Limited operations
            dzn.AfterDateFlag = arcParams.AfterDateFlag;  //True (add file if modified after Date)
            dzn.Date = arcParams.Date;
            dzn.AllQuiet = arcParams.AllQuiet;         //True (do not show progress messages
            dzn.ConvertLFToCRLFFlag = arcParams.ConvertLFToCRLFFlag;
            dzn.DeleteOriginalFlag = arcParams.DeleteOriginalFlag;
            dzn.DiagnosticFlag = arcParams.DiagnosticFlag;
            dzn.DontCompressTheseSuffixesFlag = arcParams.DontCompressTheseSuffixesFlag;
            dzn.StoreSuffixes = arcParams.StoreSuffixes;
            dzn.DosifyFlag = arcParams.DosifyFlag;
            dzn.EncryptFlag = arcParams.EncryptFlag;
            dzn.EncryptCode = arcParams.EncryptCode;
            dzn.ExcludeFollowingFlag = arcParams.ExcludeFollowingFlag;
            dzn.ExcludeFollowing = arcParams.ExcludeFollowing;
            dzn.ExtProgTitle = arcParams.ExtProgTitle;
            dzn.FixFlag = arcParams.FixFlag;
            dzn.FixHarderFlag = arcParams.FixHarderFlag;
            dzn.GrowExistingFlag = arcParams.GrowExistingFlag;
            dzn.IncludeOnlyFollowingFlag = arcParams.IncludeOnlyFollowingFlag;
            dzn.IncludeFollowing = arcParams.IncludeFollowing;
            dzn.IncludeSysandHiddenFlag = arcParams.IncludeSysandHiddenFlag;
            dzn.IncludeVolumeFlag = arcParams.IncludeVolumeFlag;
            dzn.NoDirectoryEntriesFlag = arcParams.NoDirectoryEntriesFlag;
            dzn.NoDirectoryNamesFlag = arcParams.NoDirectoryNamesFlag;
            dzn.OldAsLatestFlag = arcParams.OldAsLatestFlag;
            dzn.PathForTempFlag = arcParams.PathForTempFlag;
            dzn.TempPath = arcParams.TempPath;
            dzn.QuietFlag = arcParams.QuietFlag;
            dzn.RecurseFlag = arcParams.RecurseFlag;
            dzn.LargeZIPFilesFlag = arcParams.LargeZIPFilesFlag;
            dzn.ZipSubOptions = arcParams.ZipSubOptions;
            //Multivolume parameter defines
            dzn.MultiVolumeControl = arcParams.MultiVolumeControl;
            dzn.MajorStatusFlag = arcParams.MajorStatusFlag;  //True (MajorStatus Info are sent)
            dzn.MinorStatusFlag = arcParams.MinorStatusFlag;  //True (MinorStatus Info are sent)                
            dzn.MessageCallbackFlag = arcParams.MessageCallbackFlag;   //True (MessageCallback Function will be called)
            dzn.RenameCallbackFlag = arcParams.RenameCallbackFlag;  //True (RenameCallback Function will be called)
            dzn.CompressionFactor = arcParams.CompressionFactor;
        }
        
        /// <summary>
        /// Unzip counterpart: copies each DeArchivatorParams field onto CDUnZipNET and leaves
        /// ZIPFile, Destination and ActionDZ to the caller.
        /// </summary>
        static void setParams(CDUnZipNET duzn, DeArchivatorParams arcParams)
        {
	        duzn.UseEncodedBinary = arcParams.UseEncodedBinary;
	        duzn.WaitSeconds = arcParams.WaitSeconds;
	        duzn.BackgroundProcessFlag = arcParams.BackgroundProcessFlag;

	        //Encryption/Decryption Parameters
	        duzn.DecryptCode = arcParams.DecryptCode;
	        duzn.DecryptFlag = arcParams.DecryptFlag;

	        duzn.Filespec = arcParams.Filespec;
	        duzn.ExtProgTitle = arcParams.ExtProgTitle;
	        duzn.UnZIPIndex = arcParams.UnZIPIndex;

	        duzn.FreshenFlag = arcParams.FreshenFlag;
	        duzn.UpdateFlag = arcParams.UpdateFlag;
	        // ReturnCount and ReturnString are pushed in as well, so the component starts each run
	        // with the parameter object's values rather than keeping its own.
	        duzn.ReturnCount = arcParams.ReturnCount;

	        duzn.ReturnString = arcParams.ReturnString;
	        duzn.OverwriteFlag = arcParams.OverwriteFlag;

	        duzn.TestFlag = arcParams.TestFlag;
	        duzn.QuietFlag = arcParams.QuietFlag;   
	        duzn.AllQuiet = arcParams.AllQuiet;

	        duzn.RecurseFlag = arcParams.RecurseFlag;
	        duzn.NoDirectoryItemsFlag = arcParams.NoDirectoryItemsFlag;
	        duzn.NoDirectoryNamesFlag = arcParams.NoDirectoryNamesFlag;  
	        duzn.ConvertLFToCRLFFlag = arcParams.ConvertLFToCRLFFlag;
	        duzn.DiagnosticFlag = arcParams.DiagnosticFlag;
	        duzn.RenameCallbackFlag = arcParams.RenameCallbackFlag;
	        duzn.UnzipSubOptions = arcParams.UnzipSubOptions;
		
	        //Returned by CDUnZipNET.ActionDZ=GETUNZIPFILELISTEX only
	        duzn.zi_attr = arcParams.zi_attr;
	        // The zi_ item fields are copied too, so the component receives their declared
	        // defaults, such as zi_Index -1, before the action.
	        duzn.zi_cMethod = arcParams.zi_cMethod;
	        duzn.zi_cOption = arcParams.zi_cOption;
	        duzn.zi_cPathType = arcParams.zi_cPathType;
	        duzn.zi_crc_32 = arcParams.zi_crc_32;
	        duzn.zi_cSize = arcParams.zi_cSize;
	        duzn.zi_DateTime = arcParams.zi_DateTime;
	        duzn.zi_DateTimeEx = arcParams.zi_DateTimeEx;
	        duzn.zi_FileName = arcParams.zi_FileName;
	        duzn.zi_Index = arcParams.zi_Index;
	        duzn.zi_oSize = arcParams.zi_oSize;
	        duzn.zi_resv1 = arcParams.zi_resv1;
	        duzn.zi_resv2 = arcParams.zi_resv2;
	        // The status and callback flags all default to false in DeArchivatorParams, so
	        // UnZipDirectory runs with them off.
	        duzn.MajorStatusFlag = arcParams.MajorStatusFlag;
	        duzn.MinorStatusFlag = arcParams.MinorStatusFlag;
	        duzn.MessageCallbackFlag = arcParams.MessageCallbackFlag ;	
        } 
    }
}
