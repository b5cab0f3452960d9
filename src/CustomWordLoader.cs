/*
 * Builds selectable custom word lists from text blocks and lets the host apply one to the lobby.
 * CustomWordEntry parses each block line by line, treating lines that start with '#' as metadata
 * and the rest as words, and reports to its WordLoaderPrompt parent when clicked. CustomWordLoader
 * either shows entries in a read-only dummy form or, on Ok, sends the chosen list's name to the
 * Steam lobby and through an RPC and hands its words to WordLoader. Cancel resets all three of
 * these to the default.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Networking;
using UnityEngine.UI;

public class CustomWordEntry : MonoBehaviour
{
	public HashSet<string> WordSet;
	public string Name;
	public TextMeshProUGUI TmpName;
	public TextMeshProUGUI TmpCount;

	public string Topic = String.Empty;
	public string Language = String.Empty;
	public string Description = String.Empty;
	public string AssetIdString = String.Empty;

	private WordLoaderPrompt parent;

	public bool EnoughWords
	{
		get
		{
			// A list counts as usable once it holds 80 distinct words after trimming and
			// filtering.
			return WordSet.Count >= 80;
		}
	}

	public void Click()
	{
		parent.SetCurrent(this);
		GetComponent<Image>().enabled = true;
	}

	public void PointerExit()
	{
		if (parent.Current != this)
			GetComponent<Image>().enabled = false;
	}

	public void Initialise(string textblock, string fileName, WordLoaderPrompt parent)
	{
		this.parent = parent;

		this.Name = fileName;
		TmpName.text = fileName;

		// Trim also removes a trailing '\r' from Windows line endings, so blank lines become empty
		// and are skipped below.
		IEnumerable<string> items = textblock.Split('\n').Select(x => x.Trim());

		WordSet = new HashSet<string>();

		foreach (string item in items)
		{
			if (String.IsNullOrEmpty(item))
				continue;

			if(item[0] == '#')
			{
				ProcessMetaInfo(item);
			}
			else
				WordSet.Add(item.Truncate(15));
		}

		SteamChinaFilter.FilterWords(WordSet);

		TmpCount.text = WordSet.Count.ToString();
	}

	public void InitialiseAsDummy(string name)
	{
		this.Name = name;
		TmpName.text = name;
		TmpCount.text = String.Empty;
		GetComponentInChildren<EventTrigger>().enabled = false;
	}

	private void ProcessMetaInfo(string s)
	{
		// Keys match without regard to case, but the value keeps its own case; for example
		// '#Topic=Animals' sets Topic to 'Animals'.
		if(s.ToLower().IndexOf("#topic=") == 0)
		{
			Topic = s.Remove(0, "#topic=".Length);
			return;
		}

		if (s.ToLower().IndexOf("#language=") == 0)
		{
			Language = s.Remove(0, "#language=".Length);
			return;
		}

		if (s.ToLower().IndexOf("#description=") == 0)
		{
			Description = s.Remove(0, "#description=".Length);
			return;
		}

		if (s.ToLower().IndexOf("#id=") == 0)
		{
			AssetIdString = s.Remove(0, "#id=".Length);
			return;
		}
	}

	public void Deactivate()
	{
		GetComponent<Image>().enabled = false;
	}
}

public class CustomWordLoader : WordLoaderPrompt
{
	public GameObject CancelButton;
	public GameObject MoreButton;

	public GameObject NormalTitle;
	public GameObject DummyTitle;

	void Start ()
	{
		if (!IsDummy)
		{
			LoadFiles(true, true);
        }
    }

	public void LoadFilesDummy(string[] names)
	{
		LoadFilesAsDummy(names);

		CancelButton.SetActive(false);
		MoreButton.SetActive(false);

		NormalTitle.SetActive(false);
		DummyTitle.SetActive(true);
	}

	public void Ok()
	{
		gameObject.SetActive(false);

		if (!IsDummy)
		{
			// With nothing selected, Ok behaves like Cancel and resets the lobby to the default
			// list.
			if (Current == null)
			{
				Cancel();
				return;
			}

			SteamLobbyHandler.Instance.SetLobbyWordlist(Current.Name.Truncate(35));
			WordLoader.AssignCustomWords(Current.WordSet, Current.Name);
			LobbyPlayerInfo.Players.SecondTypes.ElementAt(0).RpcSetCustomWord(Current.Name.Truncate(35));
		}
	}

	public void Cancel()
	{
		SteamLobbyHandler.Instance.SetLobbyWordlistDefault();
		LobbyPlayerInfo.Players.SecondTypes.ElementAt(0).RpcSetCustomWord(String.Empty);

		gameObject.SetActive(false);
		WordLoader.RemoveCustomWords();
	}
}
