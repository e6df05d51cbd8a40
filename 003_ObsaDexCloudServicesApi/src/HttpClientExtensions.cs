/*
 * Both public entry points build an HttpContent, either a JSON string or a multipart form, and
 * pass it to the one private SendAsync. SendAsync adds the custom headers and then the provider's
 * authorization headers, sends the request, reads the answer as text and throws on a non-success
 * status. The typed overload then turns that text into T through Deserialize, while the string
 * overload and the file upload hand the text back unchanged. Nothing is shared between calls: each
 * one builds its own request message.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Rest;
using Newtonsoft.Json;
using ObsaDex.CloudServices.OAuthAccessTokenProvider;

namespace ObsaDex.CloudServices.Api
{
	/// <summary>
	/// The request helper every API class uses: sends one call, authorizes it through the token
	/// provider (a null provider sends it anonymously), returns every 2xx answer and turns any other
	/// status into an HttpOperationException, or into what the caller's errorHandler makes of it.
	/// </summary>
	public static class HttpClientExtensions
	{
		/// <summary>
		/// A null body sends no content at all, not the JSON literal null. Because Body comes from
		/// Deserialize, an empty answer such as a 204 yields null for a reference T instead of
		/// failing.
		/// </summary>
		public static async Task<HttpOperationResponse<T>> ExecuteRequestAsync<T>(
			this HttpClient httpClient,
			Uri uri,
			HttpMethod httpMethod,
			object body = null,
			IOauth2AccessTokenProvider accessTokenProvider = null,
			IEnumerable<(string, string)> customHeaders = null,
			CancellationToken? cancellationToken = null,
			Func<HttpOperationException, Exception> errorHandler = null)
		{
			// The body goes out as Json.NET writes it by default: property names as spelled, enums as
			// numbers unless a property asks for its name.
			var content = body == null ? null : new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
			var (request, response, responseText) = await SendAsync(httpClient, uri, httpMethod, content, accessTokenProvider, customHeaders, cancellationToken, errorHandler).ConfigureAwait(false);
			return new HttpOperationResponse<T>
			{
				Request = request,
				Response = response,
				Body = Deserialize<T>(responseText)
			};
		}

		/// <summary>
		/// Delegates with T = string, so Body is the raw response text, even when it is empty, and
		/// it is never parsed as JSON.
		/// </summary>
		public static Task<HttpOperationResponse<string>> ExecuteRequestAsync(
			this HttpClient httpClient,
			Uri uri,
			HttpMethod httpMethod,
			object body = null,
			IOauth2AccessTokenProvider accessTokenProvider = null,
			IEnumerable<(string, string)> customHeaders = null,
			CancellationToken? cancellationToken = null,
			Func<HttpOperationException, Exception> errorHandler = null)
		{
			return httpClient.ExecuteRequestAsync<string>(uri, httpMethod, body, accessTokenProvider, customHeaders, cancellationToken, errorHandler);
		}

		/// <summary>
		/// Sends each (name, fileName, bytes) tuple as one part of a multipart/form-data body.
		/// </summary>
		public static async Task<HttpOperationResponse<string>> ExecuteFileUploadRequestAsync(
			this HttpClient httpClient,
			Uri uri,
			HttpMethod httpMethod,
			IEnumerable<(string name, string fileName, object content)> body,
			IOauth2AccessTokenProvider accessTokenProvider = null,
			IEnumerable<(string, string)> customHeaders = null,
			CancellationToken? cancellationToken = null,
			Func<HttpOperationException, Exception> errorHandler = null)
		{
			var content = new MultipartFormDataContent();
			// Each part's content is cast to byte[], so a part holding any other type throws
			// InvalidCastException before any request goes out.
			foreach (var (name, fileName, bytes) in body)
			{
				content.Add(new ByteArrayContent((byte[])bytes), name, fileName);
			}

			var (request, response, responseText) = await SendAsync(httpClient, uri, httpMethod, content, accessTokenProvider, customHeaders, cancellationToken, errorHandler).ConfigureAwait(false);
			// Body is the raw response text; multipart answers are never deserialized.
			return new HttpOperationResponse<string> { Request = request, Response = response, Body = responseText };
		}

		private static async Task<(HttpRequestMessage, HttpResponseMessage, string)> SendAsync(
			HttpClient httpClient,
			Uri uri,
			HttpMethod httpMethod,
			HttpContent content,
			IOauth2AccessTokenProvider accessTokenProvider,
			IEnumerable<(string, string)> customHeaders,
			CancellationToken? cancellationToken,
			Func<HttpOperationException, Exception> errorHandler)
		{
			var request = new HttpRequestMessage(httpMethod, uri) { Content = content };
			foreach (var (name, value) in customHeaders ?? new List<(string, string)>())
			{
				// The bool that TryAddWithoutValidation returns is ignored, so a header the
				// request collection refuses is dropped without an error.
				request.Headers.TryAddWithoutValidation(name, value);
			}

			// The provider is asked for headers on every call, so any caching or refreshing of the
			// token is left to it.
			if (accessTokenProvider != null)
			{
				(await accessTokenProvider.GetAuthorizationHeadersAsync().ConfigureAwait(false)).PopulateRequestHeaders(request);
			}

			// Only a JSON string body is kept as text for the exception details; a multipart body
			// shows up there as empty.
			var requestText = content is StringContent ? await content.ReadAsStringAsync().ConfigureAwait(false) : string.Empty;
			var response = await httpClient.SendAsync(request, cancellationToken ?? CancellationToken.None).ConfigureAwait(false);
			// The answer is read before the status check, so the body of an error answer is
			// available to the exception built below.
			var responseText = response.Content != null ? await response.Content.ReadAsStringAsync().ConfigureAwait(false) : string.Empty;

			if (!response.IsSuccessStatusCode)
			{
				var ex = new HttpOperationException($"Operation returned an invalid status code '{response.StatusCode}'")
				{
					Request = new HttpRequestMessageWrapper(request, requestText),
					Response = new HttpResponseMessageWrapper(response, responseText)
				};
				// Whatever errorHandler returns is thrown in place of the original exception; the
				// handler can replace the error but cannot swallow it.
				throw errorHandler != null ? errorHandler(ex) : ex;
			}

			return (request, response, responseText);
		}

		private static T Deserialize<T>(string responseText)
		{
			// A string T returns the text as is, even empty or not JSON; the cast through object
			// is what lets a generic method return it as T.
			if (typeof(T) == typeof(string))
			{
				return (T)(object)responseText;
			}

			// Empty or whitespace text gives default(T): null for reference types, and 0 or false
			// for value types.
			if (string.IsNullOrWhiteSpace(responseText))
			{
				return default;
			}

			try
			{
				return JsonConvert.DeserializeObject<T>(responseText);
			}
			catch (JsonException ex)
			{
				// Keeps the text that failed to parse alongside the Json.NET error, so the caller
				// can see what the service actually sent.
				throw new SerializationException("Unable to deserialize the response.", responseText, ex);
			}
		}
	}
}
