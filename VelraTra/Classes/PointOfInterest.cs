/*
 * Describes a point of interest by its coordinates, name and PoiType category.
 */
using System;
using VelraTra.Models;

namespace VelraTra.Classes
{
    public class PointOfInterest : Object
    {
        public Coordinates Coordinates { get; set; }

        public string Name { get; set; }

        public PoiType Type { get; set; }
    }
}
