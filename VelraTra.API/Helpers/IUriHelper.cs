namespace VelraTra.API.Helpers
{
    public interface IUriHelper
    {
        /// <summary>
        /// Gateway address of path under the tenant, with the query if any; an empty tenant gives
        /// the path straight under the gateway.
        /// </summary>
        string BuildGatewayUri(string path, string tenant, string query);
    }
}
