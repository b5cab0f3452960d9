using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Lists the word list files of the word list folder as CustomWordEntry objects to choose from.
/// A file has one word a line and may hold #topic=, #language=, #description= and #id= lines
/// (CustomWordEntry reads them). A list of fewer than 80 words cannot be chosen. On clients the
/// entries are only the host's list names (dummies).
/// </summary>
public class WordLoaderPrompt : MonoBehaviour
{
    /// <summary>
    /// The entry prefab, carrying a CustomWordEntry, an Image and an EventTrigger.
    /// </summary>
    public GameObject Entry;
    public Transform Parent;

    private readonly List<CustomWordEntry> entries = new List<CustomWordEntry>();

    public bool IsDummy { get; private set; }
    public CustomWordEntry Current { get; private set; }

    /// <summary>
    /// The folder the word list files (*.txt) are read from; made when missing.
    /// </summary>
    private static string WordListFolder => Path.Combine(Application.persistentDataPath, "Wordlists");

    public IEnumerable<string> WordListNames => entries.Select(x => x.Name);

    /// <summary>
    /// Chooses entry, unless it has too few words; the entry chosen before loses its highlight.
    /// </summary>
    public void SetCurrent(CustomWordEntry entry)
    {
        if (IsDummy || !entry.EnoughWords)
        {
            return;
        }

        if (Current != null && Current != entry)
        {
            Current.Deactivate();
        }
        Current = entry;
    }

    /// <summary>
    /// Reads every word list file again. With setAvailable, only lists with enough words take
    /// clicks; with selectAll every list is shown, otherwise only those with enough words.
    /// </summary>
    public void LoadFiles(bool setAvailable, bool selectAll)
    {
        Clear();
        Directory.CreateDirectory(WordListFolder);
        foreach (string file in Directory.GetFiles(WordListFolder, "*.txt").OrderBy(x => x))
        {
            CustomWordEntry entry = Instantiate(Entry, Parent).GetComponent<CustomWordEntry>();
            entry.Initialise(File.ReadAllText(file), Path.GetFileNameWithoutExtension(file), this);
            if (!selectAll && !entry.EnoughWords)
            {
                Destroy(entry.gameObject);
                continue;
            }
            if (setAvailable)
            {
                entry.GetComponentInChildren<EventTrigger>(true).enabled = entry.EnoughWords;
            }
            entries.Add(entry);
        }
    }

    /// <summary>
    /// Shows the given list names only, without words: the host's lists on a client.
    /// </summary>
    public void LoadFilesAsDummy(string[] names)
    {
        Clear();
        IsDummy = true;
        foreach (string name in names)
        {
            CustomWordEntry entry = Instantiate(Entry, Parent).GetComponent<CustomWordEntry>();
            entry.InitialiseAsDummy(name);
            entries.Add(entry);
        }
    }

    private void Clear()
    {
        foreach (CustomWordEntry entry in entries)
        {
            Destroy(entry.gameObject);
        }
        entries.Clear();
        Current = null;
    }
}
