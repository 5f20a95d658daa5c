public class StringUtils
{
    /// <summary>
    /// Seconds as "mm:ss", e.g. 75 gives "01:15".
    /// </summary>
    public static string ConvertSecondToTimer(int seconds)
    {
        return string.Format("{0:00}:{1:00}", seconds / 60, seconds % 60);
    }
}
