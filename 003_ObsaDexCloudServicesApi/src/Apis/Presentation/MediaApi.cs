/*
 * Wraps the media endpoints of the presentation service: create, fetch, complete and delete a
 * media item addressed by its hash. Every method sends through the HttpClient's
 * ExecuteRequestAsync helper with the token provider and MediaExceptionCreator as its error
 * handler, then demands one exact success status. Requests for one item resolve the hash against
 * the base URI built once in the constructor.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.Rest;
using ObsaDex.CloudServices.Api.Apis.Presentation.Model;
using ObsaDex.CloudServices.OAuthAccessTokenProvider;

namespace ObsaDex.CloudServices.Api.Apis.Presentation
{
    public class MediaApi : IMediaApi
    {
        public MediaApi(IOauth2AccessTokenProvider accessTokenProvider, ApiConfig config, HttpClient httpClient)
        {
            m_accessTokenProvider = accessTokenProvider;
            m_httpClient = httpClient;
            // Uri resolution drops the last path segment unless BaseUrl ends in a slash: a base
            // ending in api/ gives api/media/, while one ending in api gives media/ beside it. The
            // trailing slash on media/ makes a later hash append to the path rather than replace
            // the last segment.
            m_baseUri = new Uri(new Uri(config.BaseUrl), "media/");
        }

        public async Task<BaseMediaDto> CreateAsync(CreateMediaRequest createMediaRequest)
        {
            using(var response = await m_httpClient.ExecuteRequestAsync<BaseMediaDto>(
                m_baseUri,
                HttpMethod.Post,
                createMediaRequest,
                m_accessTokenProvider,
                errorHandler: MediaExceptionCreator).ConfigureAwait(false))
            {
                // Only 201 Created counts as success; any other status that reaches this point
                // throws.
                if(response.Response.StatusCode != HttpStatusCode.Created)
                {
                    throw new MediaApiException($"Could not create media (unexpected non-error code): {response.Response.StatusCode}, response: {response.Response.Content}");
                }

                return response.Body;
            }
        }

        public async Task<BaseMediaDto> GetAsync(string hash)
        {
            // The hash is resolved as one relative segment, so abc gives media/abc; a hash with a
            // leading slash would resolve from the host root instead.
            var requestUri = new Uri(m_baseUri, hash);
            using(var response = await m_httpClient.ExecuteRequestAsync<BaseMediaDto>(
                requestUri,
                HttpMethod.Get,
                null,
                m_accessTokenProvider,
                errorHandler: MediaExceptionCreator).ConfigureAwait(false))
            {
                if(response.Response.StatusCode != HttpStatusCode.OK)
                {
                    throw new MediaApiException($"Could not retrieve media (unexpected non-error code): {response.Response.StatusCode}, response: {response.Response.Content}");
                }

                return response.Body;
            }
        }

        public async Task CompleteAsync(string hash, CompleteMediaRequest completeMediaRequest)
        {
            var requestUri = new Uri(m_baseUri, hash);
            using(var response = await m_httpClient.ExecuteRequestAsync<BaseMediaDto>(
                requestUri,
                HttpMethod.Put,
                completeMediaRequest,
                m_accessTokenProvider,
                errorHandler: MediaExceptionCreator).ConfigureAwait(false))
            {
                // Completion must be answered with 202 Accepted; the body type is requested but
                // never read.
                if(response.Response.StatusCode != HttpStatusCode.Accepted)
                {
                    throw new MediaApiException($"Could not complete media (unexpected non-error code): {response.Response.StatusCode}, response: {response.Response.Content}");
                }
            }
        }

        public async Task DeleteAsync(string hash)
        {
            // The try spans the whole request, so the 404 that MediaExceptionCreator turns into
            // MediaNotFoundException ends quietly and repeated deletes do no harm; other failures
            // still propagate.
            try
            {
                var requestUri = new Uri(m_baseUri, hash);
                using(var response = await m_httpClient.ExecuteRequestAsync<BaseMediaDto>(
                    requestUri,
                    HttpMethod.Delete,
                    accessTokenProvider: m_accessTokenProvider,
                    errorHandler: MediaExceptionCreator).ConfigureAwait(false))
                {
                    if(response.Response.StatusCode != HttpStatusCode.NoContent)
                    {
                        throw new MediaApiException($"Could not delete media (unexpected non-error code): {response.Response.StatusCode}, response: {response.Response.Content}");
                    }
                }
            }
            catch(MediaNotFoundException)
            {
                //Delete on a media item that's gone is still considered a success
            }
        }

        /// <summary>
        /// Maps a failed HTTP operation to a typed exception and keeps the original as the inner
        /// exception: 404 becomes MediaNotFoundException, which DeleteAsync relies on, and every
        /// other status becomes MediaApiException.
        /// </summary>
        private static Exception MediaExceptionCreator(HttpOperationException exception)
        {
            if(exception.Response.StatusCode == HttpStatusCode.NotFound)
            {
                return new MediaNotFoundException($"Media not found: {exception.Response.StatusCode}, response: {exception.Response.Content}", exception);
            }
            return new MediaApiException($"Could not retrieve media: {exception.Response.StatusCode}, response: {exception.Response.Content}", exception);
        }

        private readonly IOauth2AccessTokenProvider m_accessTokenProvider;
        private readonly HttpClient m_httpClient;
        private readonly Uri m_baseUri;
    }
}
