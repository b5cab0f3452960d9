/*
 * Lobby panel where each player picks draw time, color mode, brush count and special stroke mode,
 * and the server collects the picks as votes. Each choice is saved in PlayerPrefs, and Start
 * replays the saved choice through the buttons' own click handlers to restore the labels and the
 * face. When the client starts, the local choice is sent through CmdVote keyed by Steam ID, and
 * the server recalculates BrushOptions after each vote; in private matches only the host votes.
 * The host owns the allow-voting toggle, which is saved and sent to every client by RPC to decide
 * who sees the vote button.
 */
using Mirror;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class VoteGameModeBox : NetworkBehaviour
{
	/// <summary>
	/// Holds one vote per Steam ID on the server: time mode, color mode, whether thick brushes are
	/// allowed, and special mode. A later vote from the same ID replaces the earlier one.
	/// </summary>
	public Dictionary<ulong, (BrushOptions.TimeMode, BrushOptions.GameColorMode, bool, BrushOptions.SpecialMode)> SettingVotes;

	public TextMeshProUGUI TimeText;
	public TextMeshProUGUI ColorText;
	public TextMeshProUGUI BrushText;
	public TextMeshProUGUI SpecialModeText;
	public TextMeshProUGUI TitleText;

	public DifficultyFace Face;

	public Button SlowTimeButton;
	public Button NormalTimeButton;
	public Button FastTimeButton;

	public Button SingleColorButton;
	public Button ToneColorButton;
	public Button MultiColorButton;
	public Button RGBColorButton;

	public Button OneBrushButton;
	public Button TwoBrushButton;

	public Button NormalModeButton;
	public Button InvisModeButton;

	public Toggle AllowVoteToggle;

	public BrushOptions BrushOptions;

	#region variables

	private BrushOptions.GameColorMode AllowedColorMode
	{
		get
		{
			// If the key is missing the value falls back to Single; otherwise the stored int is
			// cast straight to the enum.
			if (PlayerPrefs.HasKey("colormode"))
				return (BrushOptions.GameColorMode)PlayerPrefs.GetInt("colormode");

			return BrushOptions.GameColorMode.Single;
		}
		set
		{
			PlayerPrefs.SetInt("colormode", (int)value);
		}
	}

	private BrushOptions.SpecialMode SpecialStrokeMode
	{
		get
		{
			if (PlayerPrefs.HasKey("specialstroke"))
				return (BrushOptions.SpecialMode)PlayerPrefs.GetInt("specialstroke");

			return BrushOptions.SpecialMode.Normal;
		}
		set
		{
			PlayerPrefs.SetInt("specialstroke", (int)value);
		}
	}

	private BrushOptions.TimeMode GameTimeMode
	{
		get
		{
			if (PlayerPrefs.HasKey("gametimemode"))
				return (BrushOptions.TimeMode)PlayerPrefs.GetInt("gametimemode");

			return BrushOptions.TimeMode.Normal;
		}
		set
		{
			PlayerPrefs.SetInt("gametimemode", (int)value);
		}
	}

	/// <summary>
	/// A missing key reads as false, so a fresh install starts with one pen; PersistentAllowVoting
	/// below follows the same rule.
	/// </summary>
	private bool AllowThickBrush
	{
		get
		{
			return PlayerPrefs.HasKey("thickbrush") && PlayerPrefs.GetInt("thickbrush") == 1;
		}
		set
		{
			PlayerPrefs.SetInt("thickbrush", value ? 1 : 0);
		}
	}

	public bool PersistentAllowVoting
	{
		get
		{
			return PlayerPrefs.HasKey("allowvote") && PlayerPrefs.GetInt("allowvote") == 1;
		}
		set
		{
			PlayerPrefs.SetInt("allowvote", value ? 1 : 0);
		}
	}

	#endregion


	private void Awake()
	{
		// Created here so that every vote handler finds an empty dictionary rather than null.
		SettingVotes = new Dictionary<ulong, (BrushOptions.TimeMode,
			BrushOptions.GameColorMode, bool, BrushOptions.SpecialMode)>();
	}

	private void Start()
	{
		// Handlers have to be registered before SetButtons, because it restores the saved settings
		// by invoking these same onClick events; in the reverse order those invokes would do
		// nothing.
		RegisterHandlers();
		SetButtons();
	}

	public override void OnStartClient()
	{
		// Only the host can change the voting toggle; other clients follow it through
		// RpcSetVoteAllowed.
		AllowVoteToggle.interactable = isServer;

		if(isServer && SteamLobbyHandler.Instance.PrivateMatch)
		{
			TitleText.text = Localisation.Active.UIDictionary[TranslateText.TranslateKey.PleaseConfigureSettings];
		}
		else
		{
			TitleText.text = Localisation.Active.UIDictionary[TranslateText.TranslateKey.PleaseVoteOnSettings];
		}


		// In a private match a client that is not the host casts no vote, so only the host's
		// settings feed the recalculation.
		if (!SteamLobbyHandler.Instance.PrivateMatch || isServer)
			CastVote();

		if (isServer)
		{
			AllowVoteToggle.isOn = PersistentAllowVoting;
			BrushOptions.RecalculateSettings();
			RpcSetVoteAllowed(PersistentAllowVoting);
		}
	}

	public static string GetTimeText(BrushOptions.TimeMode time)
	{
		switch (time)
		{
			// default shares the Normal case, so an unknown stored value shows the normal draw
			// time.
			default:
			case BrushOptions.TimeMode.Normal:
				return Localisation.Active.VoteBoxTime(GlobalVars.DRAW_TIME_NORMAL);
			case BrushOptions.TimeMode.Fast:
				return Localisation.Active.VoteBoxTime(GlobalVars.DRAW_TIME_FAST);
			case BrushOptions.TimeMode.Slow:
				return Localisation.Active.VoteBoxTime(GlobalVars.DRAW_TIME_SLOW);
		}
	}

	public static string GetColorText(BrushOptions.GameColorMode colorMode)
	{
		switch (colorMode)
		{
			default:
			case BrushOptions.GameColorMode.Single:
				return Localisation.Active.SingleColor;
			case BrushOptions.GameColorMode.Tone:
				return Localisation.Active.ToneColor;
			case BrushOptions.GameColorMode.Multi:
				return Localisation.Active.MultiColor;
			case BrushOptions.GameColorMode.RGB:
				return Localisation.Active.RGBColorMode;

		}
	}

	public static string GetBrushText(bool thickAllowed)
	{
		if (thickAllowed)
		{
			return Localisation.Active.MultipleBrushes;
		}
		else
		{
			return Localisation.Active.JustOnePen;
		}
	}

	public static string GetSpecialModeText(BrushOptions.SpecialMode specialMode)
	{
		switch(specialMode)
		{
			default:
			case BrushOptions.SpecialMode.Normal:
				return Localisation.Active.NormalMode;
			case BrushOptions.SpecialMode.Invisible:
				return Localisation.Active.InvisibleMode;
		}
	}

	public void ReconfigureTime()
	{
		this.TimeText.text = GetTimeText(GameTimeMode);
	}

	private void SetTime(BrushOptions.TimeMode time)
	{
		// Each setter plays the click sound, saves the choice, updates its label and rebuilds the
		// face from all four saved values, so the face shows the whole combination and not only
		// the changed setting.
		Lobby.Instance.MenuClick();
		GameTimeMode = time;
		this.TimeText.text = GetTimeText(time);
		this.Face.ConfigureFace(GameTimeMode, AllowedColorMode, AllowThickBrush, SpecialStrokeMode);
	}

	private void SetColorMode(BrushOptions.GameColorMode colorMode)
	{
		Lobby.Instance.MenuClick();
		AllowedColorMode = colorMode;
		this.ColorText.text = GetColorText(colorMode);
		this.Face.ConfigureFace(GameTimeMode, AllowedColorMode, AllowThickBrush, SpecialStrokeMode);
	}

	private void SetBrush(bool allowThickBrush)
	{
		Lobby.Instance.MenuClick();
		AllowThickBrush = allowThickBrush;
		this.BrushText.text = GetBrushText(allowThickBrush);
		this.Face.ConfigureFace(GameTimeMode, AllowedColorMode, AllowThickBrush, SpecialStrokeMode);
	}

	private void SetSpecialMode(BrushOptions.SpecialMode specialMode)
	{
		Lobby.Instance.MenuClick();
		SpecialStrokeMode = specialMode;
		this.SpecialModeText.text = GetSpecialModeText(specialMode);
		this.Face.ConfigureFace(GameTimeMode, AllowedColorMode, AllowThickBrush, SpecialStrokeMode);
	}

	private void RegisterHandlers()
	{
		SlowTimeButton.onClick.AddListener(delegate { SetTime(BrushOptions.TimeMode.Slow); });
		NormalTimeButton.onClick.AddListener(delegate { SetTime(BrushOptions.TimeMode.Normal); });
		FastTimeButton.onClick.AddListener(delegate { SetTime(BrushOptions.TimeMode.Fast); });

		SingleColorButton.onClick.AddListener(delegate { SetColorMode(BrushOptions.GameColorMode.Single); });
		ToneColorButton.onClick.AddListener(delegate { SetColorMode(BrushOptions.GameColorMode.Tone); });
		MultiColorButton.onClick.AddListener(delegate { SetColorMode(BrushOptions.GameColorMode.Multi); });
		RGBColorButton.onClick.AddListener(delegate { SetColorMode(BrushOptions.GameColorMode.RGB); });

		OneBrushButton.onClick.AddListener(delegate { SetBrush(false); });
		TwoBrushButton.onClick.AddListener(delegate { SetBrush(true); });

		NormalModeButton.onClick.AddListener(delegate { SetSpecialMode(BrushOptions.SpecialMode.Normal); });
		InvisModeButton.onClick.AddListener(delegate { SetSpecialMode(BrushOptions.SpecialMode.Invisible); });

	}

	private void SetButtons()
	{
		// Each switch invokes the button that matches the saved value; a stored value outside
		// these cases invokes nothing and leaves that label and the face as they were.
		switch (GameTimeMode)
		{
			case BrushOptions.TimeMode.Normal:
				NormalTimeButton.onClick.Invoke();
				break;
			case BrushOptions.TimeMode.Fast:
				FastTimeButton.onClick.Invoke();
				break;
			case BrushOptions.TimeMode.Slow:
				SlowTimeButton.onClick.Invoke();
				break;
		}

		switch (AllowedColorMode)
		{
			case BrushOptions.GameColorMode.Single:
				SingleColorButton.onClick.Invoke();
				break;
			case BrushOptions.GameColorMode.Tone:
				ToneColorButton.onClick.Invoke();
				break;
			case BrushOptions.GameColorMode.Multi:
				MultiColorButton.onClick.Invoke();
				break;
			case BrushOptions.GameColorMode.RGB:
				RGBColorButton.onClick.Invoke();
				break;
		}

		if (AllowThickBrush)
			TwoBrushButton.onClick.Invoke();
		else
			OneBrushButton.onClick.Invoke();

		switch (SpecialStrokeMode)
		{
			case BrushOptions.SpecialMode.Normal:
				NormalModeButton.onClick.Invoke();
				break;
			case BrushOptions.SpecialMode.Invisible:
				InvisModeButton.onClick.Invoke();
				break;
		}
	}

	public void CastVote()
	{
		// The vote carries the local player's Steam ID so the server keeps one entry per player.
		CmdVote(Steamworks.SteamUser.GetSteamID().m_SteamID, GameTimeMode, AllowedColorMode, AllowThickBrush, SpecialStrokeMode);
	}

	/// <summary>
	/// requiresAuthority = false lets any client, not only the object's owner, call this on the
	/// server.
	/// </summary>
	[Command(requiresAuthority = false)]
	private void CmdVote(ulong id, BrushOptions.TimeMode gameTimeMode, BrushOptions.GameColorMode allowedColorMode, bool allowThickBrush, BrushOptions.SpecialMode specialStrokeMode)
	{
		SettingVotes[id] = (gameTimeMode, allowedColorMode, allowThickBrush, specialStrokeMode);
		BrushOptions.RecalculateSettings();
	}

	public void SetAllowVote()
	{
		if (isServer)
		{
			// Saved so that OnStartClient starts the next lobby with the same choice.
			var allow = AllowVoteToggle.isOn;
			PersistentAllowVoting = allow;
			RpcSetVoteAllowed(allow);
		}
	}

	[ClientRpc]
	private void RpcSetVoteAllowed(bool votesEnabled)
	{
		// Each client sets its toggle to the host's value.
		if (votesEnabled != AllowVoteToggle.isOn) AllowVoteToggle.isOn = votesEnabled;

		Lobby.Instance.VoteGameModeButton.GetComponent<TextMeshProUGUI>().text = Localisation.Active.UIDictionary[TranslateText.TranslateKey.Vote];

		// The host always keeps the button and recalculates the settings, and the button reads
		// Configure when voting is off; other clients see the button only while voting is allowed.
		if (isServer)	// A bit ugly but ok
		{
			BrushOptions.RecalculateSettings();
			Lobby.Instance.VoteGameModeButton.SetActive(true);

			if (!votesEnabled)
				Lobby.Instance.VoteGameModeButton.GetComponent<TextMeshProUGUI>().text = 
					Localisation.Active.UIDictionary[TranslateText.TranslateKey.Configure];
		}
		else
		{
			Lobby.Instance.VoteGameModeButton.SetActive(votesEnabled);
		}
	}
}
