/*
 * Abstract base for web services, holding a shared 30-second timeout constant.
 */
using System.Net.Http;
using System.Net.Http.Headers;

namespace VelraTra.Services
{
    public abstract class BaseWebService
    {
        protected const int TimeOutSeconds = 30;        

        protected BaseWebService() {}
    }
}
