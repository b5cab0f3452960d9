using System.Security.Cryptography;

/// <summary>
/// Random numbers from the system's cryptographic generator.
/// </summary>
public static class StrongRandom
{
    /// <summary>
    /// A number from min up to, not including, max.
    /// </summary>
    public static int RandInt(int min, int max)
    {
        return RandomNumberGenerator.GetInt32(min, max);
    }
}
