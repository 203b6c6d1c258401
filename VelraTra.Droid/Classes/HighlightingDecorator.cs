/*
 * Puts the same background drawable on every calendar day listed in HighlightedDates. The calendar
 * calls ShouldDecorate for a day and calls Decorate only for days that pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Graphics.Drawables;
using MaterialCalendarLibrary;
using Java.Lang;

namespace VelraTra.Droid.Classes
{
    class HighlightingDecorator : Java.Lang.Object, IDayViewDecorator
    {
        public List<CalendarDay> HighlightedDates { get; set; }
        private Drawable _drawable;

        public HighlightingDecorator(Drawable drawable)
        {
            _drawable = drawable;
            HighlightedDates = new List<CalendarDay>();
        }
        public void Decorate(DayViewFacade p0)
        {
            p0.SetBackgroundDrawable(_drawable);
        }

        public bool ShouldDecorate(CalendarDay p0)
        {
            // Matches by day, month and year values rather than by object reference. An empty list
            // highlights nothing, and duplicate dates change nothing.
            if (HighlightedDates.Any(d => d.Day == p0.Day && d.Month == p0.Month && d.Year == p0.Year))
            {
                return true;
            }
            return false;
        }
    }
}
