/*
 * Analytics event-logging contract. Every method also takes tenant and location strings.
 * LogServiceError receives the failing response's Type rather than an instance.
 */
using System;

namespace VelraTra.Dependencies
{
    public interface IAnswersDependency
    {
        void LogLogin(string method, bool success, string tenant, string location);

        void LogCheckout(bool success, string errorCode, string tenant, string location);

        void LogSearch(string area, string query, string tenant, string location);

        void LogServiceError(Type responseType, string errorMessage, string tenant, string location);

        void LogErrorMessage(string message, string tenant, string location);
    }
}
