namespace ObsaDex.CloudServices.Api.SystemWrapper
{
	/// <summary>
	/// A stream that can only be read.
	/// </summary>
	public interface IReadOnlyStreamWrap
	{
		long Length { get; }

		int Read(byte[] buffer, int offset, int count);

		void Close();
	}
}
