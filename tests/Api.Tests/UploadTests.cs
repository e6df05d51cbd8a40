/*
 * Checks ExpectedChunkCalculator: 10 bytes in chunks of 4 gives indexes 0, 1 and 2 of 4, 4 and 2
 * bytes, and 0 bytes gives no chunks.
 */
using System.Linq;
using ObsaDex.CloudServices.Api.Apis.Upload;
using Xunit;

namespace Api.Tests
{
	public class UploadTests
	{
		[Fact]
		public void ExpectedChunkCalculatorSplitsIntoFullChunksAndARest()
		{
			var chunks = new ExpectedChunkCalculator(4).Calculate(10);

			Assert.Equal(new long[] { 0, 1, 2 }, chunks.Select(c => c.Index));
			Assert.Equal(new[] { 4, 4, 2 }, chunks.Select(c => c.SizeInBytes));
			Assert.Empty(new ExpectedChunkCalculator(4).Calculate(0));
		}
	}
}
