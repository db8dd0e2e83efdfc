using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace LORNEVEX.Shared.Air
{
    public partial class AirConnection
    {
        /// <summary>
        /// Where the cloud is reached. Empty (the default, unless the AIR_CLOUD_ADDRESS environment
        /// variable is set) keeps the cloud's own addresses; otherwise every cloud address
        /// https://host/path goes to {CloudAddress}/host/path, for example a stand-in cloud on this
        /// machine.
        /// </summary>
        public static string CloudAddress { get; set; } = Environment.GetEnvironmentVariable("AIR_CLOUD_ADDRESS") ?? "";

        internal static Uri CloudUri(Uri uri)
        {
            if (CloudAddress == "")
            {
                return uri;
            }
            return new Uri(CloudAddress.TrimEnd('/') + "/" + uri.Host + uri.PathAndQuery);
        }

        /// <summary>
        /// The HTTP handler of every AirConnection client: it sends each request to CloudUri.
        /// </summary>
        private class CloudHandler : HttpClientHandler
        {
            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                request.RequestUri = CloudUri(request.RequestUri);
                return base.SendAsync(request, cancellationToken);
            }
        }
    }
}
