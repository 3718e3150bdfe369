namespace Common
{
    /// <summary>
    /// Levels of the test profiles (TestProfile) that the procedure dialogs compare against.
    /// From VERBOSE on (the protected profiles), the parameters of a test are given by its
    /// profile and are shown read-only.
    /// </summary>
    public static class TestProfiles
    {
        public const TestProfile VERBOSE = TestProfile.Protected1;
    }
}
