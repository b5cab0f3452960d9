/*
 * Networked drawing surface. Strokes the local drawer finishes are stored and sent to the server
 * through the owning player, and strokes received from others are spawned under the line parent.
 * Configure runs at each turn change: it calls ExecuteClear, sets whether this client draws and
 * shows or hides the drawing UI. Undo and clear are only forwarded to the player's commands here.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Mirror;

public class SyncDrawModule : DrawModule
{
    public bool IsDrawing { get; private set; } = false;

    public SyncDGPlayer player;

    public GameObject DrawUI;

    public AudioClip[] PenStrokes;

    void Update()
    {
        // Per-frame stroke handling runs only while this client is the drawer, so guessers never
        // tick.
        if (!IsDrawing) return;
        OnUpdateTick();
    }

    public void Configure(bool drawer)
    {
        Cursor.SetCursor(drawer ? DrawCursor : DefaultCursor, Vector2.zero, CursorMode.Auto);

        ExecuteClear(true);
        IsDrawing = drawer;
        DrawUI.SetActive(IsDrawing);

        DrawHelpers.Reset(short.MinValue);
    }

    protected override void OnUndo()
    {
        player.CmdDrawCallUndo();
    }
    protected override void OnClear()
    {
        player.CmdDrawCallClear();
    }
    protected override void OnFinishDrawingCurrent(IEnumerable<Vector2> reducedPoints)
    {
        LineInformation newLI = new LineInformation()
        {
            Points = reducedPoints.ToArray(),
            Brush = SelectedBrush,
            Tone = ColorTone,
            Color = DrawColor,
            RGBColor = RGBColor.ToHex()
        };

        // The stroke is kept locally before it is sent, so the drawer's own history includes it
        // even when no network session is running.
        StoredPoints.Add(newLI);

        // A command is issued only while a server or client is active.
        if (NetworkServer.active || NetworkClient.active)
            player.CmdDrawAddLine(newLI);
    }

    //External access via players
    public void ReceiveLine(LineInformation v, GlobalVars.PlayerColor c)
    {
        // Each received stroke plays a random pen sound at volume 0.2, is spawned in the sender's
        // colour c and is recorded in StoredPoints.
        soundAudioSource.PlayOneShot(PenStrokes.RandomElement(), 0.2f);
        CheckInvisible(DrawHelpers.SpawnDrawElement(v, c, LineParent));
        StoredPoints.Add(v);
    }

    protected override void OnReceiveLineInfo(LineInformation v)
    {
        // Unlike ReceiveLine, this path uses the local player's colour and does not add the line
        // to StoredPoints.
        CheckInvisible(DrawHelpers.SpawnDrawElement(v, DGPlayer.LocalPlayer.Color, LineParent));
    }
}
