namespace EQAlign
{
    /// <summary>
    /// The sounds the program plays: the system's or the user's own files.
    /// </summary>
    public class Sounds
    {
        public enum eSounds { custom, system }
    }
}
