namespace Example
{
    /// <summary>Scene 3: the tutorial.</summary>
    public static class TutorialScene
    {
        public static void Build() { }
    }
}
