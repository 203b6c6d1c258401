/*
 * Messenger message telling subscribers that a location was chosen. It carries the location's
 * name, location and tenant strings along with the sender, and all three stay settable after
 * publishing.
 */
using MvvmCross.Plugins.Messenger;

namespace VelraTra.Classes.Bundle
{
    public class LocationMessage : MvxMessage
    {
        public LocationMessage(object sender, string name, string location, string tenant)
            : base(sender)
        {
            Name = name;
            Location = location;
            Tenant = tenant;
        }

        public string Name { get; set; }

        public string Location { get; set; }

        public string Tenant { get; set; }
    }
}
