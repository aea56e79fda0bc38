/*
 * Writes a Wtv conversion request file through Factory and reads it back, checking that each field
 * comes out unchanged. Sharing the "Conversion folder" collection with the agent tests stops xUnit
 * from running them in parallel against the same request files.
 */
using System;
using System.IO;
using mireTec.Shared.Conversion;
using mireTec.Shared.Conversion.Messages;
using Xunit;

namespace mireTec.Tests
{
    [Collection("Conversion folder")]
    public class ConversionTests
    {
        [Fact]
        public void ConvertToRequestRoundTrips()
        {
            Guid id = Guid.NewGuid();
            Factory.WriteConversionRequestFile(id, MessageConstants.ConversionRequestType.Wtv, "http://127.0.0.1/a.mpg", "/tmp/a.wtv", 1234, "A title", TimeSpan.FromMinutes(3), "About");

            Assert.True(File.Exists(Factory.GetRequestFilePath(id.ToString())));
            ConversionRequest request = Factory.ReadRequest(id.ToString());

            ConversionRequestConvertTo convertTo = Assert.IsType<ConversionRequestConvertTo>(Assert.Single(request.Items));
            Assert.Equal(id.ToString(), convertTo.fileIdentifier);
            Assert.Equal("Wtv", convertTo.type);
            Assert.Equal("http://127.0.0.1/a.mpg", convertTo.source);
            Assert.Equal("/tmp/a.wtv", convertTo.outputPath);
            Assert.Equal(1234, convertTo.contentLength);
            Assert.Equal("A title", convertTo.contentTitle);
            // The duration is kept as TimeSpan text, so three minutes is compared as "00:03:00".
            Assert.Equal(TimeSpan.FromMinutes(3).ToString(), convertTo.contentDuration);
        }
    }
}
