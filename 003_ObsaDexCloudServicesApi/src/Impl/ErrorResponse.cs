/*
 * Holds one message string, which the DataMember attribute names "message" for serialization.
 */
using System.Runtime.Serialization;

namespace ObsaDex.CloudServices.Api.Impl
{
	internal class ErrorResponse
	{
		private string m_Message;

		[DataMember(Name = "message")]
		public string Message
		{
			get
			{
				return m_Message;
			}
			set
			{
				m_Message = value;
			}
		}
	}
}
