/*
 * Checks the model's compression round trip, and that opening a zip archive fails on a file that
 * is not an archive or doesn't exist.
 */
using System;
using System.IO;
using System.Text;
using Renvaren.IO.Zip;
using Sigma.Model.Utilities;
using Xunit;

namespace BelnoLor.Tests
{
    public class ZipTests
    {
        [Fact]
        public void TheModelsCompressionWritesAnEntryAndReadsTheSameBytesBack()
        {
            // A long run of one character makes the data compress well, so the packed result must
            // be shorter.
            byte[] data = Encoding.ASCII.GetBytes(new string('x', 3000) + "result 42");
            var compression = new RescoDataCompression();
            byte[] packed = compression.Compress(data, null);
            Assert.True(packed.Length < data.Length);
            Assert.Equal(data, compression.Decompress(packed));
        }

        [Fact]
        public void ADamagedOrMissingArchiveIsRefused()
        {
            // A fresh GUID name keeps runs from colliding in the shared temp folder.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".zip");
            File.WriteAllBytes(path, Encoding.ASCII.GetBytes("this is not a zip archive at all"));
            try
            {
                Assert.Throws<ArchiveCorruptedException>(() => ZipArchive.Open(path));
                Assert.Throws<FileNotFoundException>(() => ZipArchive.Open(path + ".missing"));
            }
            finally { File.Delete(path); }
        }
    }
}
