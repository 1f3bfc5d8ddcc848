/*
 * Each block kind's value is its GIF introducer byte; the versions are plain indices.
 */
namespace GifCreator
{
    public enum GIFBlockType
    {
        ImageDescriptor = 44,
        Extension = 33,
        Trailer = 59
    }

    public enum GIFVersion
    {
        GIF87a = 0,
        GIF89a = 1
    }
}
