/*
 * Singleton that instantiates dialog prefabs as children of its own transform and returns the
 * closing action that each dialog's Show hands back. InfoBox.LastText, set by InfoBox.Show, lets a
 * repeat of the same info message be skipped unless forced.
 */
using System;
using UnityEngine;

public class BoxManager : MonoBehaviour
{
	public GameObject InfoBoxFab;
	public GameObject PromptBox;
	public GameObject WaitBox;
	public GameObject LeaveReturnLobbyBox;

	public static BoxManager Instance;

	void Awake()
	{
		// Only the first instance is kept, and a later one removes itself, so Instance is not
		// overwritten.
		if (Instance != null)
		{
			Destroy(this);
			return;
		}

		Instance = this;
	}

	public void ShowInfoBox(string text, bool force = false)
	{
		if(text != InfoBox.LastText | force)
		{
			Spawn(InfoBoxFab).GetComponent<InfoBox>().Show(text);
		}
	}

	public Action ShowPromptBox(string text, System.Action callback, System.Action cancelCallback = null)
	{
		return Spawn(PromptBox).GetComponent<PromptBox>().Show(text, callback, cancelCallback);
	}

	public Action ShowLeaveBox(string text, Action callback, Action cancelCallback = null, Action returnLobbyCallback = null)
	{
		return Spawn(LeaveReturnLobbyBox).GetComponent<QuitOrLobbyBox>().Show(text, callback, cancelCallback, returnLobbyCallback);
	}

	public System.Action ShowWaitBox(System.Action cancelCallback)
	{
		return Spawn(WaitBox).GetComponent<WaitBox>().Show(cancelCallback);
	}

	private GameObject Spawn(GameObject obj)
	{
		return Instantiate(obj, transform);
	}
}
