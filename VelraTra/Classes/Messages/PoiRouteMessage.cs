/*
 * Messenger message carrying a DirectionsModel to subscribers; the property stays settable after
 * construction.
 */
using VelraTra.Models;
using MvvmCross.Plugins.Messenger;

namespace VelraTra.Classes.Messages
{
    public class PoiRouteMessage : MvxMessage
    {
        public DirectionsModel Directions { get; set; }

        public PoiRouteMessage(object sender, DirectionsModel directions) : base(sender)
        {
            Directions = directions;
        }
    }
}
