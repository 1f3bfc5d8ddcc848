/*
 * Declares five event delegates: four pass only a sender, the fifth an unsigned property id and
 * int value.
 */
using System;

namespace RENLALIOCam.dialogs
{
    public delegate void DsiConfigEvent(object sender);
    public delegate void SBIGOptionsEvent(object sender);
    public delegate void SBIGSetPointEvent(object sender);
    public delegate void ArtemisConfigEvent(object sender);
    public delegate void EOSPropertyEvent(UInt32 propertyId, int propertyValue);
}
