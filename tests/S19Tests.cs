/*
 * Runs Main in list and global mode over a temporary S19 file and checks the logical-to-global
 * conversion for several pages. It also checks the exceptions thrown for an unsupported record
 * type and a cut-off file. Run is also used by SettleTests to drive the settle mode.
 */
using System;
using System.IO;
using Motorola_S19;
using Xunit;

// Main's tests swap Console's streams, so no two tests may run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Mimerel.Tests
{
    public class S19Tests
    {
        // A header, S2 records on pages 0x3C and 0x05, one with a wrong checksum, an S9 and a record after it.
        const string File19 =
            "S00600004844521B\nS2083C80100102030421\nS208050900AABBCCDDDB\nS2050010005596\nS9030000FC\nS2050010005595\n";

        /// <summary>
        /// Redirects Console output and input, calls Main, asserts exit code 0 and returns
        /// everything written. The finally block restores both streams even when Main throws or the
        /// assertion fails, so later tests do not write into this StringWriter.
        /// </summary>
        internal static string Run(string stdin, params string[] args)
        {
            TextWriter oldOut = Console.Out;
            TextReader oldIn = Console.In;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            Console.SetIn(new StringReader(stdin));
            try
            {
                Assert.Equal(0, Program.Main(args));
            }
            finally
            {
                Console.SetOut(oldOut);
                Console.SetIn(oldIn);
            }
            return output.ToString();
        }

        static string WriteFile(string text)
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, text);
            return path;
        }

        [Fact]
        public void ListPrintsEachRecordWithLogicalAndGlobalSection()
        {
            // Splitting on Environment.NewLine leaves an empty string after the last WriteLine,
            // hence the trailing "" in the expected lines. Only the header and the three S2
            // records before the S9 print section lines, and neither the S9 nor the record after
            // it appears.
            string[] lines = Run("", "list", WriteFile(File19)).Split(Environment.NewLine);
            Assert.Equal("\u0006\0\0HDR", lines[0]);
            Assert.Equal(new[] {
                "Valid Header Section=0x48:L , 0x48:G",
                "Valid Data Section=0x3C8010:L , 0x4F0010:G",
                "Valid Data Section=0x50900:L , 0x101500:G",
                "Invalid Data Section=0x1000:L , 0x0:G",
                "" }, lines[1..]);
        }

        [Fact]
        public void GlobalConvertsDataRecordsButNotTheHeader()
        {
            string[] lines = Run("", "global", WriteFile(File19)).Split(Environment.NewLine);
            Assert.Equal(new[] {
                "Valid Header Section=0x48:L , 0x48:G",
                "Valid Data Section=0x4F0010:G",
                "Valid Data Section=0x101500:G",
                "Valid Data Section=0x0:G",
                "" }, lines[1..]);
        }

        /// <summary>
        /// Each pair traces a logical address through the converter. The page sits in the byte
        /// above the low 16 bits, so 0x3C8010 and 0xFF3C8010 both map to 0x4F0010, which shows that
        /// bits above the page byte do not change the result.
        /// </summary>
        [Theory]
        [InlineData(0x3C0700u, 0x000700u)]
        [InlineData(0x050900u, 0x101500u)]
        [InlineData(0x050C10u, 0x13FC10u)]
        [InlineData(0x021010u, 0x002010u)]
        [InlineData(0x052010u, 0x0FE010u)]
        [InlineData(0x054010u, 0x7F4010u)]
        [InlineData(0xFF3C8010u, 0x4F0010u)]
        [InlineData(0x05C010u, 0x7FC010u)]
        public void EachWindowMapsToItsGlobalRange(uint logical, uint global)
        {
            Assert.Equal(global, AddressConverter.ConvertLogicalPToGlobalP(logical));
        }

        [Fact]
        public void UnsupportedAndCutOffRecordsThrow()
        {
            // An S1 record is rejected with NotImplementedException, while a file ending in the
            // middle of a record gives ApplicationException with the message "Corrupted File".
            Assert.Throws<NotImplementedException>(() => new S19Record(WriteFile("S1050010005595\n")));
            ApplicationException cut = Assert.Throws<ApplicationException>(() => new S19Record(WriteFile("S2083C80100102030421\nS20")));
            Assert.Equal("Corrupted File", cut.Message);
        }
    }
}
