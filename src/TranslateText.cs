/*
 * Sets its object's TextMeshProUGUI text to the active language's string for TranslationKey, and
 * sets it again whenever the language changes. Each component adds itself to
 * Localisation.TranslationObservers in Start and removes itself in OnDestroy. If no language is
 * active at Start, the text stays unchanged until InformLanguageChanged is called.
 * TranslateTextAdjust overrides InformLanguageChanged to resize the object after the base update.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class TranslateText : MonoBehaviour {

    /// <summary>
    /// When set, each update also forces canvases and the nearest parent layout group to recompute,
    /// so the layout fits the new string length.
    /// </summary>
    public bool RefreshCanvas;
    public TranslateKey TranslationKey;

    /// <summary>
    /// Unity stores enum fields by numeric value, so reordering or inserting members changes which
    /// key saved components refer to.
    /// </summary>
    public enum TranslateKey
    {
        Public,
        Private,
        Sound,
        Chat,
        Music,
        PleaseChooseWord,
        SaveScreenshot,
        PleaseDraw,
        ChooseFavouriteDrawing,
        Title,
        WaitPlayers,
        WhatIsThis,
        DoesItMatch,
        ItIsMatched,
        NumRounds,
        CustomWords,
        Settings,
        ChainLength,
        ThreeShades,
        ThickBrush,
        FastMode,
        Resolution,
        FullScreen,
        Clear,
        Load,
        Save,
        Delete,
        Publish,
        Words,
        Topic,
        Language,
        Description,
        ReallyClearAll,
        FileSaved,
        FileSaveError,
        ReallyDeleteFile,
        ViewAgreement,
        Proceed,
        SteamInfo,
        ReallyExit,
        MoreFiles,
        MeetOthers,
        PleaseVoteOnSettings,
        Vote,
        PleaseConfigureSettings,
        Configure,
        Update,
        ProceedUpdate,
        Updated,
        CopiedClipboard,
        EnterRoomCode,
        InvalidRoomCode,
        AutoSaveScreenshot,
        SureYouWantToSubmit,
        Host,
        Join,
        RoomCode,
        SyncModeHint,
        ChainModeHint,
        Guess,
        HostHasPaused,
        NotEnoughPlayers,
        TheWordWas,
        AllowVoting,
        QuitForGood,
        ReturnToLobby,
        ShowMyWordlists,
        OwnersWordList,
        AllowPlayerWords,
        PlayersCanChooseChain,
        PlayersCanChooseSync,
        PleaseTypeOwnWord,
        GetRandomWord,
        DoYouWantThisWord,
        RejectGivenWord
    }

    void Start()
    {
        Localisation.TranslationObservers.Add(this);
        if (Localisation.Active != null)
        {
            InformLanguageChanged();
        }
    }

    void OnDestroy()
    {
        Localisation.TranslationObservers.Remove(this);
    }

    public virtual void InformLanguageChanged()
    {
        // Indexing throws if the dictionary lacks the key, and the component must carry a
        // TextMeshProUGUI.
        GetComponent<TextMeshProUGUI>().text = Localisation.Active.UIDictionary[TranslationKey];
        if (RefreshCanvas)
        {
            Canvas.ForceUpdateCanvases();
            LayoutGroup lgt;
            if((lgt = GetComponentInParent<LayoutGroup>()) != null)
            {
                // Turning the group off and on again makes it rebuild its layout.
                // GetComponentInParent also checks this object itself.
                lgt.enabled = false;
                lgt.enabled = true;
            }
        }
    }
}
