/*
 * Adds a PATCH call to HttpClient. A null client or content, or a null or empty URI, is first
 * logged through VellelorAnswers and then thrown as ArgumentNullException. Otherwise a PATCH
 * request carrying the content is built and handed to SendAsync.
 */
using VelraTra.Classes;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace VelraTra.Extensions
{
    public static class HttpClientExtensions
    {
        public static Task<HttpResponseMessage> PatchAsync(this HttpClient client, string requestUri, HttpContent content)
        {
            if (client == null)
            {
                VellelorAnswers.LogErrorMessage("ArgumentNullException: PatchAsync-client");
                throw new ArgumentNullException("client");
            }

            if (string.IsNullOrEmpty(requestUri))
            {
                VellelorAnswers.LogErrorMessage("ArgumentNullException: PatchAsync-requestUri");
                throw new ArgumentNullException("requestUri");
            }

            if (content == null)
            {
                VellelorAnswers.LogErrorMessage("ArgumentNullException: PatchAsync-content");
                throw new ArgumentNullException("content");
            }

            var request = new HttpRequestMessage(new HttpMethod("PATCH"), requestUri) { Content = content };

            // The task is returned without awaiting, so network failures and error status codes
            // reach the caller and are not logged here.
            return client.SendAsync(request);
        }
    }
}
