/*
 * Declares one method that returns an environment name as a string.
 */
namespace VelraTra.Services
{
    public interface IEnvironmentService
    {
        public string GetEnvironmentName();
    }
}
