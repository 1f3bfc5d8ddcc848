namespace SDK2
{
    /// <summary>Settings shared by the SDK: the ASCOM id of the filter wheel chosen.</summary>
    public static class SDK
    {
        public static string AscomFWID = string.Empty;
    }
}
