/*
 * Carries the identifier of an existing file together with a multiplexing hint, both freely
 * settable.
 */
using ObsaDex.CloudServices.Api.MultiplexingHint;

namespace ObsaDex.CloudServices.Api.Apis.Upload
{
	public class CopyFileDetails
	{
		string file;
		IMultiplexingHint multiplexingHint;
		public string ExistingFileId
		{
			get { return file; }
			set { file = value; }
		}


		public IMultiplexingHint MultiplexingHint
		{
			get { return multiplexingHint; }
			set { multiplexingHint = value; }
		}
	}
}
