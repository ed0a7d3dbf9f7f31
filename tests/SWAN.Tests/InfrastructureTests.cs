/*
 * Unit tests for the infrastructure helpers: the line-by-line parameter reader and its error
 * messages, moving files into a zip archive, the message chain of FOCUSException, and the
 * once-per-value notification guard. Each test builds its input in memory or in a fresh temporary
 * folder, so none depends on another.
 */
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using SWAN.Infrastructure.Errors;
using SWAN.Infrastructure.IOHelpers;
using Xunit;

namespace SWAN.Tests
{
    public class InfrastructureTests
    {
        [Fact]
        public void ParseHelperReadsNamedValuesSkippingCommentsAndBlankLines()
        {
            // The '*' line and the blank line are skipped, and the spaces before "Width:" are
            // allowed.
            var reader = new StringReader("* comment\n\n  Width: 1.5\nCount: 3\nName: Pond one\nFlag: yes\n");
            // All four reads consume the same reader in turn, so each label must match the next
            // parameter line.
            Assert.Equal(1.5f, ParseHelper.GetSingleParameterValue(reader, "Width:"));
            Assert.Equal(3, ParseHelper.GetIntegerParameterValue(reader, "Count:"));
            Assert.Equal("Pond one", ParseHelper.GetStringParameterValue(reader, "Name:"));
            Assert.True(ParseHelper.GetBoolParameterValue(reader, "Flag:"));
            // Once every parameter line is read, asking for the next one gives null.
            Assert.Null(ParseHelper.GetNextParameterLine(reader));
        }

        [Fact]
        public void ParseHelperNamesTheExpectedParameterInItsErrors()
        {
            // A line with another label is rejected, and the whole line is quoted in the message.
            var wrongName = Assert.Throws<FOCUSException>(() => ParseHelper.GetDoubleParameterValue(new StringReader("Depth 2"), "Width"));
            Assert.Equal("Expected parameter 'Width', but found line 'Depth 2'", wrongName.Message);

            // The only line is a comment, which is skipped, so the reader reaches the end of the
            // input.
            var atEnd = Assert.Throws<FOCUSException>(() => ParseHelper.GetStringParameterValue(new StringReader("* only a comment"), "Width"));
            Assert.Equal("Expected parameter 'Width', but found the end of the parameter file", atEnd.Message);

            // "3.0" is not an integer, and the message names the label exactly as it was passed.
            var notNumber = Assert.Throws<FOCUSException>(() => ParseHelper.GetIntegerParameterValue(new StringReader("Count 3.0"), "Count"));
            Assert.Equal("Count must be a valid integer", notNumber.Message);

            var notBool = Assert.Throws<FOCUSException>(() => ParseHelper.GetBoolFromYesNo("maybe"));
            Assert.Contains("'maybe'", notBool.Message);
        }

        [Fact]
        public void NullableDoubleIsPutBackWhenTheLineBelongsToAnotherParameter()
        {
            using var stream = new MemoryStream(Encoding.UTF8.GetBytes("Crop: Maize\n"));
            using var reader = new StreamReader(stream);
            // The line belongs to another label, so it is not consumed and the next read still
            // finds "Crop:".
            Assert.Null(ParseHelper.GetNullableDoubleParameterValue(reader, "File Format Version:"));
            Assert.Equal("Maize", ParseHelper.GetStringParameterValue(reader, "Crop:"));
        }

        [Fact]
        public void ZipMovesTheFilesListedBeforeTheArchiveIsWrittenAndKeepsTheArchive()
        {
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "a.txt"), "a");
            // With pattern "*" and archive name "a", a.txt is moved into a.zip in the same folder.
            new ZipArchiveHelper(new FileService(), new DirectoryHelper()).MoveFilesToZipArchive(folder, ["*"], "a");

            // Only the archive is left, and its single entry shows it was not swept into itself.
            Assert.Equal([Path.Combine(folder, "a.zip")], Directory.GetFiles(folder));
            using (var zip = new ZipArchive(File.OpenRead(Path.Combine(folder, "a.zip"))))
            {
                Assert.Equal(["a.txt"], zip.Entries.Select(x => x.Name));
            }
            Directory.Delete(folder, true);
        }

        [Fact]
        public void FocusExceptionJoinsOnlyDirectlyNestedFocusMessages()
        {
            var chain = new FOCUSException("outer", new FOCUSException("inner", new IOException("io")));
            // The two messages are joined by a blank line, and the chain stops at the IOException.
            Assert.Equal("outer" + Environment.NewLine + Environment.NewLine + "inner", chain.UserPresentableMessage);

            var broken = new FOCUSException("outer", new IOException("io", new FOCUSException("hidden")));
            // A FOCUSException nested under a non-FOCUS exception is not reached.
            Assert.Equal("outer", broken.UserPresentableMessage);
        }

        [Fact]
        public void GuardedMessageIsAskedOnceUntilTheWatchedValueChanges()
        {
            var key = new object();
            // Keyed by an object and a watched value: it gives true the first time for a value and
            // false on repeats until the value changes.
            Assert.True(GuardedNotificationMessage.CanAskMessage(key, "a"));
            Assert.False(GuardedNotificationMessage.CanAskMessage(key, "a"));
            Assert.True(GuardedNotificationMessage.CanAskMessage(key, "b"));
            Assert.False(GuardedNotificationMessage.CanAskMessage(key, "b"));

            var always = new Identity(key, alwaysAsk: true);
            // An Identity made with alwaysAsk true passes every time.
            Assert.True(GuardedNotificationMessage.CanAskMessage(always));
            Assert.True(GuardedNotificationMessage.CanAskMessage(always));
        }
    }
}
