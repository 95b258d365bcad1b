/*
 * Round-trips settings through IniHelper against a fresh temporary file for each test. Typed
 * values are read back, rewriting one key must not disturb others, missing files or keys yield the
 * caller's defaults, and a date is parsed from stored digits.
 */
using System;
using System.IO;
using NeteaseCloudMusic.Utils;
using Xunit;

namespace Tests
{
    public class IniHelperTests : IDisposable
    {
        public IniHelperTests()
        {
            // xUnit builds a new instance per test, so each test gets its own file and no test
            // sees another's keys.
            IniHelper.filePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".ini");
        }

        public void Dispose()
        {
            // File.Delete does not throw when the test never created the file.
            File.Delete(IniHelper.filePath);
        }

        [Fact]
        public void WrittenValuesReadBack()
        {
            // The text holds ';', '=', a space and Chinese characters, all of which must come back
            // unchanged.
            IniHelper.WriteSetting("Main", "Text", "a;b=c 中文设置");
            IniHelper.WriteSetting("Main", "Int", 42);
            IniHelper.WriteSetting("Main", "Bool", true);
            IniHelper.WriteSetting("Main", "Double", 1.5);
            Assert.Equal("a;b=c 中文设置", IniHelper.GetSetting("Main", "Text"));
            Assert.Equal(42, IniHelper.GetIntSetting("Main", "Int"));
            Assert.True(IniHelper.GetBoolSetting("Main", "Bool"));
            Assert.Equal(1.5, IniHelper.GetDoubleSetting("Main", "Double"));
        }

        [Fact]
        public void RewritingAKeyKeepsTheOthers()
        {
            IniHelper.WriteSetting("A", "x", "1");
            IniHelper.WriteSetting("A", "y", "2");
            IniHelper.WriteSetting("B", "x", "3");
            // Rewriting A.x must leave A.y and the same key name in section B untouched.
            IniHelper.WriteSetting("A", "x", "4");
            Assert.Equal("4", IniHelper.GetSetting("A", "x"));
            Assert.Equal("2", IniHelper.GetSetting("A", "y"));
            Assert.Equal("3", IniHelper.GetSetting("B", "x"));
        }

        [Fact]
        public void MissingFileOrKeyGivesDefaults()
        {
            Assert.Equal(DateTime.MaxValue, IniHelper.GetDateSetting("Main", "Missing"));
            // The first pass runs before any file exists; the second writes another key first, so
            // the file exists but lacks the key.
            foreach (bool fileExists in new[] { false, true })
            {
                if (fileExists)
                {
                    IniHelper.WriteSetting("Main", "Other", "x");
                }
                Assert.Equal("def", IniHelper.GetSetting("Main", "Missing", "def"));
                Assert.Equal(7, IniHelper.GetIntSetting("Main", "Missing", 7));
                Assert.True(IniHelper.GetBoolSetting("Main", "Missing", true));
                Assert.Equal(2.5, IniHelper.GetDoubleSetting("Main", "Missing", 2.5));
            }
        }

        [Fact]
        public void DateReadsBackFromItsText()
        {
            // The fourteen digits read as year, month, day, hour, minute and second.
            IniHelper.WriteSetting("Main", "Date", "20261213193005");
            Assert.Equal(new DateTime(2026, 12, 13, 19, 30, 5), IniHelper.GetDateSetting("Main", "Date"));
        }
    }
}
