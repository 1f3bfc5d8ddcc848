/*
 * Lists projection types and star regions; a default eStarRegion is East, not None.
 */
namespace RENLALIO.Projection{
public enum eProjectionType{
 CelestialPlanar,
 TerrestrialPlannar,
 Planisphaerium,
 Meridian,
 HA6,
 HA18,
 Polar
}

public enum eStarRegion{
 East,
 West,
 Meridian,
 Pole,
 None
}
}
