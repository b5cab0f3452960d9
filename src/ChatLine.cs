/*
 * Shows chat text in one TextMeshPro label and controls its visibility through a CanvasGroup. A
 * coroutine shows the text fully for five real seconds and then fades it out over three.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class ChatLine : MonoBehaviour
{
	public TextMeshProUGUI text;
	public CanvasGroup CanvasGroup;

	private bool fading;

	public void SetUp(string nick, string text)
	{
		this.text.text += $"<b>{nick.Truncate(12)}</b>: {text}\n";
	}

	public void SetText(string nick, string text)
	{
		if (String.IsNullOrEmpty(nick))
		{
			SystemCall(text);
		}
		else
		{
			this.text.text = $"<b>{nick.Truncate(12)}</b>: {text}";

			this.text.ForceMeshUpdate();
		}
	}

	public void SystemCall(string text)
	{
		this.text.text += $"{text}\n";
	}

	public void Empty()
	{
		text.text = String.Empty;
	}

	public void SetVisible(bool visible)
	{
		// While the fade coroutine runs, a hide request is ignored so the fade can finish, but a
		// show request stops it and sets alpha directly.
		if (!visible && fading) return;

		fading = false;
		StopAllCoroutines();
		CanvasGroup.alpha = visible ? 1 : 0;
	}

	public void ShowAndFade()
	{
		StartCoroutine(ShowAndFadeAnim());
	}

	IEnumerator ShowAndFadeAnim()
	{
		fading = true;
		CanvasGroup.alpha = 1;
		yield return new WaitForSecondsRealtime(5);

		float passed = 0;

		while (passed < 3)
		{
			passed += Time.unscaledDeltaTime;
			// passed / 3 is the fade fraction, so 1.5 seconds into the fade gives alpha 0.5.
			CanvasGroup.alpha = Mathf.Lerp(1, 0, passed / 3);
			yield return null;
		}

		fading = false;
	}

	private void OnDisable()
	{
		// Disabling the object cuts a running fade short and leaves the line invisible.
		if (fading)
		{
			StopAllCoroutines();
			CanvasGroup.alpha = 0;
		}
	}
}
