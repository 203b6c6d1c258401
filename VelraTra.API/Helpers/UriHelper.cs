/*
 * Joins the configured gateway root, an optional tenant segment, the path and an optional query
 * into one address string.
 */
using System.Text.RegularExpressions;
using VelraTra.Core.Services;

namespace VelraTra.API.Helpers
{
    /// <summary>
    /// Builds gateway addresses from the "BaseGatewayUrl" setting: {gateway}/{tenant}{path}?{query}.
    /// </summary>
    public class UriHelper : IUriHelper
    {
        public const string BaseGatewayUrlKey = "BaseGatewayUrl";

        private readonly IAppConfigurationService _appConfigurationService;

        public UriHelper(IAppConfigurationService appConfigurationService)
        {
            _appConfigurationService = appConfigurationService;
        }

        public string BuildGatewayUri(string path, string tenant, string query)
        {
            var gateway = _appConfigurationService.GetAppConfigValue(BaseGatewayUrlKey, false).TrimEnd('/');
            var fullPath = string.IsNullOrEmpty(tenant) ? "/" + path : "/" + tenant + "/" + path;
            // Collapses repeated slashes in the tenant and path only, leaving the "//" after the
            // gateway's scheme alone: tenant "metro" with path "/mobile/user" gives
            // "/metro//mobile/user", then "/metro/mobile/user".
            fullPath = Regex.Replace(fullPath, "/{2,}", "/");

            return string.IsNullOrEmpty(query) ? gateway + fullPath : gateway + fullPath + "?" + query;
        }
    }
}
