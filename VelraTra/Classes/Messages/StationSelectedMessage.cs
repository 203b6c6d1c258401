/*
 * Messenger message carrying a StationViewModel reference, so subscribers receive the same
 * instance the sender holds.
 */
using VelraTra.ViewModels.Stations;
using MvvmCross.Plugins.Messenger;

namespace VelraTra.Classes.Messages
{
    public class StationSelectedMessage : MvxMessage
    {
        public StationSelectedMessage(object sender, StationViewModel station) : base(sender)
        {
            Station = station;
        }

        public StationViewModel Station { get; set; }
    }
}
