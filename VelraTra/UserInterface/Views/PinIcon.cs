/*
 * Picks a map pin image. A down station gets the down pin whatever its bike count; otherwise any
 * electric bikes give the electric pin, and zero or fewer give the acoustic pin.
 */
namespace VelraTra.UserInterface.Views
{
    public struct PinIcon
    {
        public PinIcon(int electricBikeCount, bool stationDown)
        {
            if (stationDown)
            {
                PinIconImgSrc = ImageSource.FromFile("station_down_pin.png");
            }
            else
            {
                PinIconImgSrc = ImageSource.FromFile(electricBikeCount > 0 ? "electric_pin.png" : "acoustic_pin.png");
            }
        }

        public ImageSource PinIconImgSrc { get; }
    }
}
