namespace ZentaTor
{
    /// <summary>
    /// Declaration order sets the underlying values, Movie = 0 up to Intelligent = 5.
    /// </summary>
    public enum LocalProfile
    {
        Movie,
        Music,
        Game,
        Voice,
        Advanced,
        Intelligent
    }
}
