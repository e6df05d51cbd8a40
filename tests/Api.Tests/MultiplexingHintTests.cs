/*
 * Checks that MultiplexingHintFactory reads a header value written by a group hint or a client-id
 * hint back as a hint of that same type with an equal value.
 */
using ObsaDex.CloudServices.Api.MultiplexingHint;
using Xunit;

namespace Api.Tests
{
	public class MultiplexingHintTests
	{
		[Fact]
		public void FactoryReadsBackTheHintThatWroteTheHeader()
		{
			var factory = new MultiplexingHintFactory();

			var group = factory.CreateFromHeaderValue(new ClientGroupMultiplexingHint("team").GetValue());
			var client = factory.CreateFromHeaderValue(new ClientIdMultiplexingHint("app").GetValue());
			// "abc" is in neither hint's written form. It is expected to be read with the value a
			// client-id hint for "abc" would write.
			var bare = factory.CreateFromHeaderValue("abc");

			Assert.IsType<ClientGroupMultiplexingHint>(group);
			Assert.Equal(new ClientGroupMultiplexingHint("team").GetValue(), group.GetValue());
			Assert.IsType<ClientIdMultiplexingHint>(client);
			Assert.Equal(new ClientIdMultiplexingHint("app").GetValue(), client.GetValue());
			Assert.Equal(new ClientIdMultiplexingHint("abc").GetValue(), bare.GetValue());
		}
	}
}
