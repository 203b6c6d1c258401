/*
 * Messenger message describing a chosen map point: whether it is a station, whether it came from
 * search, its coordinate, its title and its station id. The same file also declares the
 * ICoordinate latitude/longitude contract, in the root namespace, which the message uses.
 */
using MvvmCross.Plugins.Messenger;

namespace VelraTra.Classes.Messages
{
    public class PoiSelectedMessage : MvxMessage
    {
        public PoiSelectedMessage(object sender, bool isStation, bool isSearch, ICoordinate coordinate, 
            string title, string stationId) : base(sender)
        {
            IsStation = isStation;
            IsSearch = isSearch;
            Coordinate = coordinate;
            Title = title;
            StationId = stationId;
        }

        public bool IsStation { get; set; }
        public bool IsSearch { get; set; }
        public ICoordinate Coordinate { get; set; }
        public string Title { get; set; }
        public string StationId { get; set; }
    }
}

namespace VelraTra
{
    public interface ICoordinate
    {
        double Latitude { get; set; }
        double Longitude { get; set; }
    }
}
