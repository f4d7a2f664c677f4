using System;
using System.IO;
using System.Linq;
using TeamServer.Archivator;
using Xunit;

namespace Leaf.Tests
{
    /// <summary>019's Archivator over the DynaZip stand-in, in temp folders with spaces in their names.</summary>
    public class ArchivatorTests : IDisposable
    {
        readonly string root = Path.Combine(Path.GetTempPath(), "Leaf Tests", Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            Directory.Delete(root, true);
        }

        string Write(string relative, string text)
        {
            string path = Path.Combine(root, relative);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            return path;
        }

        static string[] Tree(string dir)
        {
            return Directory.GetFiles(dir, "*", SearchOption.AllDirectories)
                .Select(f => f.Substring(dir.Length) + "=" + File.ReadAllText(f)).OrderBy(s => s).ToArray();
        }

        [Fact]
        public void ZipDirectory_then_UnZipDirectory_gives_the_same_files()
        {
            string src = Path.Combine(root, "my logs");
            Write("my logs/a.log", "first");
            Write("my logs/sub dir/b.txt", "second");
            Directory.CreateDirectory(Path.Combine(src, "empty"));
            string zip = Path.Combine(root, "logs.zip"), target = Path.Combine(root, "deep", "out");

            Archivator.ZipDirectory(src, zip, false);
            Archivator.UnZipDirectory(zip, target);

            Assert.Equal(Tree(src), Tree(target));
            Assert.True(Directory.Exists(Path.Combine(target, "empty")));
        }

        [Fact]
        public void ZipFile_as_AboutForm_calls_it_replaces_the_archive_with_the_bare_file()
        {
            string zip = Path.Combine(root, "OutShare.zip"), target = Path.Combine(root, "out");
            Archivator.ZipFile(new FileInfo(Write("old.txt", "old")), zip, true);

            Archivator.ZipFile(new FileInfo(Write("logs/sub/OutShare.log", "log text")), zip, true);
            Archivator.UnZipDirectory(zip, target);

            Assert.Equal(new[] { Path.DirectorySeparatorChar + "OutShare.log=log text" }, Tree(target));
        }

        [Fact]
        public void Refused_runs_leave_an_existing_archive()
        {
            string zip = Write("kept.zip", "kept");
            FileInfo log = new FileInfo(Write("a.log", "log"));

            Assert.Throws<Exception>(() => Archivator.ZipDirectory(Path.Combine(root, "missing"), zip, true));
            Assert.Throws<Exception>(() => Archivator.ZipFile(log, zip, false));
            Assert.Throws<Exception>(() => Archivator.UnZipDirectory(Path.Combine(root, "missing.zip"), root));
            Assert.Equal("kept", File.ReadAllText(zip));
        }
    }
}
