using System.Collections.Generic;
using System.IO;
using System.Linq;

/// <summary>
/// Hands out the words to draw: from the host's chosen custom word list, or else from the default
/// word list file shipped in the Words folder next to the game.
/// </summary>
public static class WordLoader
{
    public struct CustomWordList
    {
        public HashSet<string> words;
        public string name;
    }

    /// <summary>
    /// The custom word list in use, or null for the default words.
    /// </summary>
    public static CustomWordList? CustomWords { get; private set; }

    private static List<string> defaultWords;

    /// <summary>
    /// The default words, read once from "Words/Default words.txt" (one word a line; empty lines
    /// and # lines are skipped).
    /// </summary>
    private static List<string> DefaultWords
    {
        get
        {
            if (defaultWords == null)
            {
                string folder = Path.GetDirectoryName(typeof(WordLoader).Assembly.Location);
                string file = Path.Combine(folder, "Words", new EnglishLocalisation().DefaultWordlist + ".txt");
                defaultWords = File.ReadAllLines(file).Select(x => x.Trim())
                    .Where(x => x.Length > 0 && x[0] != '#').Distinct().ToList();
            }
            return defaultWords;
        }
    }

    public static void AssignCustomWords(HashSet<string> words, string name)
    {
        CustomWords = new CustomWordList { words = words, name = name };
    }

    public static void RemoveCustomWords()
    {
        CustomWords = null;
    }

    /// <summary>
    /// Gives as many arrays as lists asks, of wordsEach words each; no word is given twice.
    /// </summary>
    public static List<string[]> GetWords(int lists, int wordsEach)
    {
        List<string> pool = CustomWords.HasValue ? CustomWords.Value.words.ToList() : DefaultWords.ToList();
        pool.Shuffle();

        List<string[]> result = new List<string[]>();
        for (int i = 0; i < lists; i++)
        {
            result.Add(pool.Skip(i * wordsEach).Take(wordsEach).ToArray());
        }
        return result;
    }
}
