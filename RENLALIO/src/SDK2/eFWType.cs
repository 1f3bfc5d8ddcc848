namespace SDK2
{
    /// <summary>The kinds of filter wheel: none, the camera's own, one turned by hand, or ASCOM.</summary>
    public enum eFWType { None, OnCamera, Manual, Ascom }
}
