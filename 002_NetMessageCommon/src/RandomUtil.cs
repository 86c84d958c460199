public class RandomUtil
{
    /// <summary>
    /// Both bounds included: Random(1, 3) gives 1, 2 or 3.
    /// </summary>
    public static int Random(int min, int max)
    {
        return System.Random.Shared.Next(min, max + 1);
    }
}
