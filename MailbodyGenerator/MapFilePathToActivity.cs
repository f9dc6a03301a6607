/*
 * Maps a relative workflow file path to a new instance of its activity, or returns null when the
 * path is unrecognised.
 */
namespace UiPath
{
    public static class MapFilePathToActivity_93063903935340c8aab522ec692cb083
    {
        public static System.Activities.Activity MapFilePathToActivity(string relativePath)
        {
            // Null stays null, and both separator styles become "/", so "a\\b" or "a\b" yields
            // "a/b".
            relativePath = relativePath?.Replace(@"\\", @"\").Replace('\\', '/');

            // The match is exact and case-sensitive.
            if (relativePath == "MailBodyGenerator.xaml")
            {
                return new MailbodyGenerator.MailBodyGenerator();
            }

            return null;
        }
    }
}
