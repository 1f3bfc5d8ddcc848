using System.Drawing;

namespace EQAlign.controls
{
    /// <summary>
    /// Coordinates are in the sender's own pixel space; callers convert to image coordinates.
    /// </summary>
    public delegate void UserImgClick(object sender, int x, int y);
    public delegate void UserImgMove(object sender, int x, int y);
    public delegate void UserImgDoubleClick(object sender, int x, int y);
    //User select/Tracks a subframe in the image
    public delegate void SubFrameTacked(object sender, Rectangle frame);
}
