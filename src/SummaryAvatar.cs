/*
 * Shows a player's avatar sprite, tint and nick, and animates a reveal. The reveal resets the
 * avatar to Origin at OriginSize and plays a drum roll. After 2.15 seconds it shows the word,
 * waits a second, then glides to Target at TargetSize over MoveTime and waits one more second.
 * Awake must run first, because the coroutine uses the cached RectTransform and DGAudioSource.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class SummaryAvatar : MonoBehaviour {

    public Image Avatar;
    public TextMeshProUGUI Nick;
    public TextMeshProUGUI Word;

    RectTransform rectTransform;

    DGAudioSource audioSource;

    public Vector2 OriginSize = Vector2.one;
    public Vector2 TargetSize = new Vector2(0.6f, 0.6f);
    public Vector2 Origin;
    public Vector2 Target;
    public float MoveTime = 1.5f;

    public AudioClip DrumRoll;

    void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
        audioSource = GetComponent<DGAudioSource>();
    }

    public void SetAppearance(GlobalVars.PlayerType type, GlobalVars.PlayerColor color, string nick)
    {
        Avatar.sprite = Bootstrap.AvatarDictionary[type];
        Avatar.color = GlobalVars.GetTonedColor(color, GlobalVars.ColorTone.Normal);
        Nick.text = nick;
        Nick.color = Avatar.color;
    }

    public IEnumerator AnimateAppear(GlobalVars.PlayerType type, GlobalVars.PlayerColor color, string nick, string initialWord)
    {
        rectTransform.localScale = OriginSize;
        rectTransform.localPosition = Origin;
        Word.gameObject.SetActive(false);
        Word.text = initialWord;
        // The word takes the same Normal tone of the player's colour that SetAppearance gives the
        // avatar and nick.
        Word.color = GlobalVars.GetTonedColor(color, GlobalVars.ColorTone.Normal);
        SetAppearance(type, color, nick);
        audioSource.PlayOneShot(DrumRoll, 1.0f);
        yield return new WaitForSeconds(2.15f);
        Word.gameObject.SetActive(true);
        yield return new WaitForSeconds(1.0f);
        yield return AnimateMove();
        yield return new WaitForSeconds(1.0f);
    }

    IEnumerator AnimateMove()
    {
        float passed = 0.0f, frac = 1.0f;
        while(passed < MoveTime)
        {
            passed += Time.deltaTime;
            // frac can pass 1 on the last frame, but Vector2.Lerp clamps it, so the move ends
            // exactly at Target. With MoveTime 1.5, a passed value of 0.75 gives frac 0.5, the
            // midpoint.
            frac = passed / MoveTime;
            rectTransform.localPosition = Vector2.Lerp(Origin, Target, frac);
            rectTransform.localScale = Vector2.Lerp(OriginSize, TargetSize, frac);
            yield return null;
        }
    }

}
