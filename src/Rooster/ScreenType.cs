/*
 * Two screen orientations, landscape or portrait, as one enum.
 */
namespace Rooster
{
    public enum ScreenType
    {
        LandScape,
        Portrait
    }
}
