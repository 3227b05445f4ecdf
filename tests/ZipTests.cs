using System;
using System.IO;
using System.Text;
using Renvaren.IO.Zip;
using Xunit;

namespace BelnoLor.Tests
{
    public class ZipTests
    {
        [Fact]
        public void ZipStreamWritesAnEntryAndReadsTheSameBytesBack()
        {
            byte[] data = Encoding.ASCII.GetBytes(new string('x', 3000) + "result 42");
            var ms = new MemoryStream();
            var writer = new ZipStream(ms, "j", ZipStreamMode.Write, ZipStream.BestCompression);
            writer.Write(data, 0, data.Length);
            writer.Flush();
            writer.Close();
            byte[] packed = ms.ToArray();
            Assert.True(packed.Length < data.Length);

            var reader = new ZipStream(new MemoryStream(packed), "j", ZipStreamMode.Read);
            var back = new byte[10000];
            int n = reader.Read(back, 0, back.Length);
            Assert.Equal(data.Length, n);
            Array.Resize(ref back, n);
            Assert.Equal(data, back);
        }

        [Fact]
        public void ADamagedOrMissingArchiveIsRefused()
        {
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
