namespace Example
{
    /// <summary>Scenes 4 to 39: trials 0 to 35.</summary>
    public static class TrialScene
    {
        public static void Build(int trial) { }
    }
}
