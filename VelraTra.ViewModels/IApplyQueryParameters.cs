/*
 * Contract for objects that accept query attributes as a string-keyed dictionary.
 */
using System.Collections.Generic;

namespace VelraTra.ViewModels
{
    public interface IApplyQueryParameters
    {
        void ApplyQueryAttributes(IDictionary<string, object> query);
    }
}
