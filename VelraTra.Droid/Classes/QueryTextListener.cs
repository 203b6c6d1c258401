/*
 * Forwards every change of a search view's query text to the supplied callback, for example to
 * filter a list as the user types.
 */
using System;

using Android.Support.V7.Widget;

using Java.Lang;

namespace VelraTra.Droid.Classes
{
    public class QueryTextListener : Java.Lang.Object, SearchView.IOnQueryTextListener
    {
        private readonly Action<string> _setFilterText;

        public QueryTextListener(Action<string> setFilterText)
        {
            _setFilterText = setFilterText;
        }

        public bool OnQueryTextChange(string query)
        {
            _setFilterText(query);
            return true;
        }

        public bool OnQueryTextSubmit(string query)
        {
            // Submitting does nothing beyond reporting the event as handled.
            return true;
        }
    }
}
