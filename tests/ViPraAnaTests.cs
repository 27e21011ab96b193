/*
 * Checks that LabVIEWExports.ViPraAna returns the exact text of the file at the given path, and
 * throws VIAssemblyException when no file exists there.
 */
using System.IO;
using Xunit;
namespace Tests
{
    public class ViPraAnaTests
    {
        [Fact]
        public void ReturnsTheTextOfTheFileAtEachPath()
        {
            string first = Path.GetTempFileName();
            string second = Path.GetTempFileName();
            File.WriteAllText(first, "first line\nsecond line\n");
            File.WriteAllText(second, "other text");
            Assert.Equal("first line\nsecond line\n", InteropAssembly.LabVIEWExports.ViPraAna(first));
            // A second file with different text shows that each call reads its own path, not an
            // earlier call's result.
            Assert.Equal("other text", InteropAssembly.LabVIEWExports.ViPraAna(second));
            File.Delete(first);
            File.Delete(second);
        }

        [Fact]
        public void MissingFileThrowsVIAssemblyException()
        {
            // The random name is never created, so nothing exists at this path.
            string missing = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Assert.Throws<NationalInstruments.LabVIEW.Interop.VIAssemblyException>(() => InteropAssembly.LabVIEWExports.ViPraAna(missing));
        }
    }
}
