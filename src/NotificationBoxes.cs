/*
 * Dialog components spawned by BoxManager. Each Show fills in the text and stores callbacks, and
 * the prompt and wait boxes return a delegate that closes the box from code. In PromptBox and its
 * QuitOrLobbyBox subclass, a destroyed flag lets only the first click handler or delegate call to
 * run a callback and destroy the object.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class InfoBox : MonoBehaviour
{
	public TextMeshProUGUI Message;
	public static string LastText = String.Empty;

	public void Show(string text)
	{
		// ShowInfoBox compares against this recorded text to skip duplicates.
		LastText = text;
		gameObject.SetActive(true);
		Message.text = text;
	}

	public void OkClick()
	{
		AudioLoader.Instance.MenuClickSound();
		Destroy(this.gameObject);
	}
}


public class PromptBox : MonoBehaviour
{
	public TextMeshProUGUI Messagebox;
	private Action okayCallback, cancelCallback;

	protected bool destroyed;

	public Action Show(string text, Action callback, Action cancelcallback)
	{
		this.Messagebox.text = text;
		this.okayCallback = callback;
		this.cancelCallback = cancelcallback;

		return CancelClick;
	}

	public void OkClick()
	{
		if (!destroyed)
		{
			this.okayCallback();
			AudioLoader.Instance.MenuClickSound();
			destroyed = true;
			Destroy(this.gameObject);
		}
    }

	public void CancelClick()
	{
		if (!destroyed)
		{
			// The cancel callback is optional, while OkClick calls okayCallback without a null
			// check.
			if(cancelCallback != null) this.cancelCallback();
			AudioLoader.Instance.MenuClickSound();

			destroyed = true;
			Destroy(this.gameObject);
		}
	}
}

public class QuitOrLobbyBox : PromptBox
{
	public GameObject ReturnLobbyButton;
	private Action ReturnToLobby;

	public Action Show(string text, Action callback, Action cancelcallback, Action returnToLobbyAction)
	{
		this.ReturnToLobby = returnToLobbyAction;
		// The return-to-lobby button appears only when an action for it was given.
		ReturnLobbyButton.SetActive(returnToLobbyAction != null);
		Show(text, callback, cancelcallback);
		return CancelClick;
	}

	public void ReturnLobbyClick()
	{
		if (!destroyed)
		{
			if (ReturnToLobby != null) this.ReturnToLobby();
			AudioLoader.Instance.MenuClickSound();
			destroyed = true;
			Destroy(this.gameObject);
		}
	}
}

public class WaitBox : MonoBehaviour
{
	public TextMeshProUGUI Message;
	public GameObject Button;

	private Action cancelCallback;

	public Action Show(Action cancelC)
	{
		// Without a cancel callback the button is hidden, so CancelClick is not reached through
		// it.
		if (cancelC == null)
			Button.SetActive(false);

		Message.text = Localisation.Active.UIPleaseWait;
		cancelCallback = cancelC;

		return Disable;
	}

	void Disable()
	{
		try
		{
			Destroy(gameObject);
		}
		catch
		{

		}
	}


	public void CancelClick()
	{
		AudioLoader.Instance.MenuClickSound();
		cancelCallback();
		Disable();
	}
}
