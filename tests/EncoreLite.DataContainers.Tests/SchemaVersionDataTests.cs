/*
 * Pins how SchemaVersionData reacts to the stored schema version. Older versions flag every list
 * for refresh, the current version flags none, and newer versions are refused.
 */
using Xunit;

namespace EncoreLite.DataContainers.Tests
{
    public class SchemaVersionDataTests
    {
        [Theory]
        [InlineData(1, 30)]
        [InlineData(2, 17)]
        public void OlderStoredVersionRefreshesEveryList(int major, int minor)
        {
            // Both version pairs count as older, so a higher minor under major 1 does not outrank
            // major 2.
            var back = Formatter.Old<SchemaVersionData>("schemaVersionMajor", major, "schemaVersionMinor", minor);

            Assert.True(back.RefreshAccessoryList);
            Assert.True(back.RefreshDeviceList);
            Assert.True(back.RefreshHumidifierList);
            Assert.True(back.RefreshMaskList);
            Assert.True(back.RefreshMessageList);
        }

        [Fact]
        public void CurrentVersionReadsBackWithNothingToRefresh()
        {
            var back = Formatter.RoundTrip(new SchemaVersionData());

            Assert.False(back.RefreshAccessoryList || back.RefreshDeviceList || back.RefreshHumidifierList
                || back.RefreshMaskList || back.RefreshMessageList);
        }

        [Theory]
        [InlineData(2, 19)]
        [InlineData(3, 0)]
        public void NewerStoredVersionIsRefused(int major, int minor)
        {
            // A higher minor under the same major, such as 2.19, is refused just like a higher
            // major.
            Formatter.AssertRefused(() => Formatter.Old<SchemaVersionData>("schemaVersionMajor", major, "schemaVersionMinor", minor));
        }
    }
}
