/*
 * Exception raised by the asset client, for example when a required token provider is missing.
 */
using System;

namespace ObsaDex.CloudServices.Api.Clients.AssetService
{
	public class AssetClientException : Exception
	{
		public AssetClientException()
		{

		}

		public AssetClientException(string message) : base(message)
		{
		}

		public AssetClientException(string message, Exception inner) : base(message, inner)
		{
		}
	}
}
