namespace Example
{
    /// <summary>Scene 41: the moon boss.</summary>
    public static class MoonScene
    {
        public static void Build() { }
    }
}
