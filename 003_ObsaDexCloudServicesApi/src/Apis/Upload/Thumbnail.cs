/*
 * Holds metadata for a thumbnail at a fixed URL, and reports whether it is ready by sending a HEAD
 * request there.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.Rest;
using ObsaDex.CloudServices.OAuthAccessTokenProvider;

namespace ObsaDex.CloudServices.Api.Apis.Upload
{
	public class Thumbnail : IThumbnail

	{
		private string _fileId;

		public string FileId
		{
			get => _fileId;
			set => _fileId = value;
		}

		private string _fileName;

		public string FileName
		{
			get => _fileName;
			set => _fileName = value;
		}

		private string _folder;

		public string Folder
		{
			get => _folder;
			set => _folder = value;
		}

		/// <summary>
		/// Set only by the constructor, so a thumbnail's location cannot change after creation.
		/// </summary>
		readonly string _url;

		public string Url => _url;

		private double _timeOffsetInSeconds;

		public double TimeOffsetInSeconds
		{
			get => _timeOffsetInSeconds;
			set => _timeOffsetInSeconds = value;
		}

		private int _height;

		public int Height
		{
			get => _height;
			set => _height = value;
		}

		private int _width;

		public int Width
		{
			get => _width;
			set => _width = value;
		}

		private int _minDimension;

		public int MinDimension
		{
			get => _minDimension;
			set => _minDimension = value;
		}

		public Thumbnail(string url)
		{
			_url = url;
		}

		public async Task<bool> IsReadyAsync(HttpClient httpClient)
		{
			try
			{
				// A null or malformed Url makes the Uri constructor throw here, and that exception
				// is not caught below.
				using (var response = await httpClient.ExecuteRequestAsync(new Uri(Url), HttpMethod.Head).ConfigureAwait(false))
				{
					// Any status other than 200 OK, such as 404 or 202, counts as not ready.
					return response.Response.StatusCode == HttpStatusCode.OK;
				}
			}
			catch (HttpOperationException)
			{
				// An HttpOperationException from the request is reported as not ready, so callers
				// can poll without handling it.
				return false;
			}
		}
	}
}
