/*
 * Carries either a result or an error message. IsError looks only at ErrorMessage, so a
 * whitespace-only message such as " " counts as success even when Result is unset.
 */
namespace VelraTra.Core.Models.Service
{
    public class ServiceResult<T>
    {
        public T Result { get; set; }
        public string ErrorMessage { get; set; }

        public bool IsError => !string.IsNullOrWhiteSpace(ErrorMessage);

        public static ServiceResult<T> FromResult(T result) => new ServiceResult<T>{ Result = result };
        public static ServiceResult<T> FromError(string error) => new ServiceResult<T>{ ErrorMessage = error };
    }
}
