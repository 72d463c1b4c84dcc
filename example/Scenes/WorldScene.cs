namespace Example
{
    /// <summary>Scene 40: a generated world (Star or Survival).</summary>
    public static class WorldScene
    {
        public static void Build() { }
    }
}
