// Stand-in of the ASCOM platform's guide directions (the platform is Windows software, not in
// the repo).
namespace ASCOM.DeviceInterface
{
    public enum GuideDirections { guideNorth, guideSouth, guideEast, guideWest }
}
