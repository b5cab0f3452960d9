/*
 * Turns pointer input into Shapes strokes under LineParent and hands finished strokes to
 * subclasses through the abstract and virtual hooks. A subclass calls OnUpdateTick each frame. It
 * opens a Polyline on press, samples points while the button is held, and on release simplifies
 * the stroke and either keeps it or replaces a tiny one with a Disc, then reports it through
 * OnFinishDrawingCurrent. SetActive has to run before drawing starts, because it sets the word,
 * the player colour, the selector panels and the stroke counter used as sorting order.
 * CreatePoints reads the board back into LineInformation records, and RestoreLines replays
 * StoredPoints through OnReceiveLineInfo.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Mirror;
using TMPro;
using Shapes;

public abstract class DrawModule : MonoBehaviour {
    public Transform LineParent;
    public GameObject Buttons;
    public TextMeshProUGUI WordToDraw;
    public AudioClip Erase;
    public DGAudioSource soundAudioSource;
    public Texture2D DrawCursor;
    public Texture2D DefaultCursor;
    public Button UndoButton;
    public ColorImageWithTone[] ToColorSelectors;
    public GameObject ThickBrushSelector;
    public GameObject ThreeToneSelector;
    public GameObject ColorSelector;
    public GameObject RGBSelector;
    public ColorSelectButton[] ColorSelectButtons;

    public Image DeleteWaitRing;

    /// <summary>
    /// Douglas–Peucker tolerance, in world units, applied to every finished stroke.
    /// </summary>
    public float PostSimplify = 0.005f;

    protected bool Paused;

    private Polyline polyLine;
    private GlobalVars.PlayerColor color;
    public string lastWord = string.Empty;
    private Vector2 lastPos = Vector2.zero;
    private bool ButtonEntered;

    protected GlobalVars.DrawBrush SelectedBrush;
    protected GlobalVars.ColorTone ColorTone;
    protected Color RGBColor = Color.black;
    protected GlobalVars.DrawColor DrawColor = GlobalVars.DrawColor.Black;

    /// <summary>
    /// Sorting order for the next shape. Each new line or disc takes the current value and then
    /// increments it, so later shapes draw over earlier ones.
    /// </summary>
    private int strokeCount = 0;

    private bool isDeleting = false;
    private float deleteProgress;

    protected abstract void OnReceiveLineInfo(LineInformation v);

    /// <summary>
    /// Undo, hold-to-clear and stroke completion all run before the Paused and reconnect check
    /// further down, so a stroke that is open when the game pauses still gets finished.
    /// </summary>
    protected void OnUpdateTick() {
        if (GamePause.Paused) {
            return;
        }
        if (Input.GetKey(KeyCode.LeftControl) && Input.GetKeyDown(KeyCode.Z)) {
            Undo();
        }
        // Hold-to-clear is armed by Clear. The ring fills with elapsed seconds and the board is
        // wiped once the fill passes 1, which is after about one second held; releasing the button
        // below cancels it.
        if (isDeleting) {
            deleteProgress += Time.deltaTime;
            DeleteWaitRing.fillAmount = deleteProgress;
            if (deleteProgress > 1.0f) {
                ExecuteClear();
            }
        }
        // Because && binds tighter than ||, this runs on release, or on pause while a stroke is
        // open.
        if (Input.GetMouseButtonUp(0) || Paused && polyLine != null) {
            if (isDeleting) {
                isDeleting = false;
                DeleteWaitRing.fillAmount = 0;
            }
            if (polyLine != null) {
                var redPoints = DouglasPeucker.DouglasPeuckerReduction(ExtractPoints(polyLine), PostSimplify);
                if (redPoints.Count > 0) {
                    // Width plus height of the simplified points decides between a tap and a
                    // stroke. Points spanning 0.02 by 0.03 give 0.05, which is under 0.08, so they
                    // become a single disc at the first point.
                    if ((
                        (from x in redPoints select x.x).Max() -
                        (from x in redPoints select x.x).Min() +
                        (from x in redPoints select x.y).Max() -
                        (from x in redPoints select x.y).Min() < 0.08f
                        )) {
                        // A tap that lands over a UI button is removed and reports nothing.
                        Destroy(polyLine.gameObject);
                        if (!ButtonEntered) {
                            var disc = Instantiate(DrawHelpers.ReturnDisc(SelectedBrush));
                            disc.transform.SetParent(LineParent);
                            disc.transform.position = redPoints[0];
                            // World position places the disc, then local z is zeroed so the disc
                            // sits on the same plane under LineParent.
                            disc.transform.localPosition = new Vector3(disc.transform.localPosition.x, disc.transform.localPosition.y, 0);
                            disc.GetComponent<DrawElementProps>().Tone = ColorTone;
                            disc.GetComponent<DrawElementProps>().Color = DrawColor;
                            disc.GetComponent<DrawElementProps>().RGBColor = RGBColor;
                            disc.GetComponent<DrawElementProps>().Brush = SelectedBrush;
                            disc.GetComponent<Disc>().Color = GlobalVars.GetCorrectColor(color, ColorTone, DrawColor, RGBColor);
                            // The disc takes a fresh sorting slot; the slot taken by the destroyed
                            // polyline is not reused.
                            disc.GetComponent<Disc>().SortingOrder = strokeCount;
                            CheckInvisible(disc);
                            strokeCount += 1;
                            OnFinishDrawingCurrent(redPoints.Take(1));
                        }
                    }
                    else {
                        polyLine.SetPoints(redPoints);
                        CheckInvisible(polyLine.gameObject);
                        OnFinishDrawingCurrent(redPoints);
                    }
                }
            }
            polyLine = null;
        }
        // While paused or while the reconnect prompt is shown, no new stroke starts and the undo
        // button's visibility is left unchanged.
        if (Paused || ReconnectManager.DisconnectPromptDisplayed) {
            return;
        }
        // A press made while ButtonEntered is set (through ButtonEnter and ButtonExit) does not
        // start a stroke.
        if (Input.GetMouseButtonDown(0) && !ButtonEntered) {
            GameObject g = Instantiate(DrawHelpers.ReturnLine(SelectedBrush));
            g.transform.SetParent(LineParent);
            g.transform.localPosition = Vector2.zero;
            polyLine = g.GetComponent<Polyline>();
            polyLine.GetComponent<DrawElementProps>().Tone = ColorTone;
            polyLine.GetComponent<DrawElementProps>().Color = DrawColor;
            polyLine.GetComponent<DrawElementProps>().RGBColor = RGBColor;
            polyLine.GetComponent<DrawElementProps>().Brush = SelectedBrush;
            polyLine.Color = GlobalVars.GetCorrectColor(color, ColorTone, DrawColor, RGBColor);
            polyLine.SortingOrder = strokeCount;
            strokeCount += 1;
        }
        if (Input.GetMouseButton(0) && polyLine != null) {
            Vector2 newPos = (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Points closer than 0.03 to the last added one are skipped to keep the polyline small
            // before simplification; a new stroke always takes its first point.
            if (polyLine.points.Count == 0 || Vector2.Distance(newPos, lastPos) >= 0.03f) {
                lastPos = newPos;
                polyLine.AddPoint(newPos);
            }
        }

        UndoButton.gameObject.SetActive(LineParent.childCount > 0);
    }

    /// <summary>
    /// Static list shared by all instances and read by RestoreLines; nothing in this class adds to
    /// it.
    /// </summary>
    public static List<LineInformation> StoredPoints = new List<LineInformation>();

    public struct LineInformation {
        public Vector2[] Points;
        public GlobalVars.DrawBrush Brush;
        public GlobalVars.ColorTone Tone;
        public GlobalVars.DrawColor Color;
        public int RGBColor;
    }

    /// <summary>
    /// Walks every ShapeRenderer under LineParent in hierarchy order, which for strokes made here
    /// is creation order, since SetParent appends each one as the last child. Polylines contribute
    /// all their points, discs contribute one point taken from transform.position with z dropped,
    /// and other renderer types are skipped.
    /// </summary>
    public List<LineInformation> CreatePoints() {
        var lines = LineParent.GetComponentsInChildren<ShapeRenderer>();
        var ret = new List<LineInformation>();
        for (var i = 0; i < lines.Length; ++i) {
            if (lines[i] is Polyline) {
                var p = lines[i] as Polyline;
                var props = p.gameObject.GetComponent<DrawElementProps>();
                ret.Add(new LineInformation {
                    Points = ExtractPoints(p).ToArray(),
                    Brush = props.Brush,
                    Tone = props.Tone,
                    Color = props.Color,
                    RGBColor = props.RGBColor.ToHex()
                });
            }
            else if (lines[i] is Disc) {
                var props = lines[i].gameObject.GetComponent<DrawElementProps>();
                ret.Add(new LineInformation
                {
                    Points = new Vector2[] { lines[i].transform.position },
                    Brush = props.Brush,
                    Tone = props.Tone,
                    Color = props.Color,
                    RGBColor = props.RGBColor.ToHex()
                });
            }
        }
        return ret;
    }

    /// <summary>
    /// True on a left mouse press or when the first touch begins; GetInputUp does the same for
    /// release and touch end.
    /// </summary>
    bool GetInputDown() {
        return Input.GetMouseButtonDown(0) || Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Began;
    }

    bool GetInputUp() {
        return Input.GetMouseButtonUp(0) || Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Ended;
    }

    /// <summary>
    /// Replays every stored entry through the subclass and returns how many there were, which
    /// SetActive adds to the starting strokeCount.
    /// </summary>
    public int RestoreLines() {
        DrawHelpers.Reset(short.MinValue);
        foreach (LineInformation info in StoredPoints) {
            OnReceiveLineInfo(info);
        }
        return StoredPoints.Count;
    }

    /// <summary>
    /// Existing strokes are cleared only when the word changes, so calling again with the same word
    /// keeps them. A nonzero alreadyPassed replays the stored lines on top.
    /// </summary>
    public void SetActive(string word, GlobalVars.PlayerColor pcolor, int alreadyPassed) {
        if (word != lastWord) {
            foreach (Transform child in LineParent) {
                Destroy(child.gameObject);
            }
        }
        lastWord = word;
        var lines = 0;
        if (alreadyPassed != 0) {
            lines = RestoreLines();
        }
        // Counting starts at short.MinValue (-32768) plus the number restored. For example, 3
        // restored lines give -32765, so new strokes number upward from the bottom of the 16-bit
        // range.
        strokeCount = short.MinValue + lines;
        ThickBrushSelector.SetActive(BrushOptions.AllowMultipleBrushes);
        ThreeToneSelector.SetActive(BrushOptions.AllowedColorMode == BrushOptions.GameColorMode.Tone);
        ColorSelector.SetActive(BrushOptions.AllowedColorMode == BrushOptions.GameColorMode.Multi);
        RGBSelector.SetActive(BrushOptions.AllowedColorMode == BrushOptions.GameColorMode.RGB);
        // Multi mode tints the selectors with the player colour, Tone mode selects tone 0, and any
        // other mode resets the colour to black.
        switch (BrushOptions.AllowedColorMode) {
            case BrushOptions.GameColorMode.Multi: foreach (var selec in ToColorSelectors) { selec.Color(pcolor); } break;
            case BrushOptions.GameColorMode.Tone: SetTone(0); break;
            default: ChangeColor(GlobalVars.DrawColor.Black); break;
        }
        UndoButton.gameObject.SetActive(false);
        ButtonEntered = false;
        Cursor.SetCursor(DrawCursor, Vector2.zero, CursorMode.Auto);
        WordToDraw.text = word;
        this.color = pcolor;
        gameObject.SetActive(true);
        OnSetActive(alreadyPassed);
    }

    /// <summary>
    /// In invisible mode the object must carry a FadeOutDrawElement.
    /// </summary>
    protected void CheckInvisible(GameObject go) {
        if (BrushOptions.SpecialStrokeMode == BrushOptions.SpecialMode.Invisible) {
            go.GetComponent<FadeOutDrawElement>().FadeOut();
        }
    }

    /// <summary>
    /// Only arms the hold-to-clear timer; the wipe itself happens in OnUpdateTick.
    /// </summary>
    public void Clear() {
        deleteProgress = 0;
        isDeleting = true;
    }

    /// <summary>
    /// With sync set to false the board is wiped without calling OnClear.
    /// </summary>
    public void ExecuteClear(bool sync = true) {
        DeleteWaitRing.fillAmount = 0;
        isDeleting = false;
        if (gameObject.activeInHierarchy) {
            soundAudioSource.PlayOneShot(Erase, 1.0f);
        }
        foreach (Transform child in LineParent) {
            Destroy(child.gameObject);
        }
        if (sync) {
            OnClear();
        }
    }

    /// <summary>
    /// Removes the most recent child. Destroy only takes effect at the end of the frame, so
    /// childCount below still counts that child: a count of 1 means the board is now empty, and the
    /// button is hidden.
    /// </summary>
    public void Undo(bool sync = true) {
        if (LineParent.transform.childCount > 0) {
            soundAudioSource.PlayOneShot(Erase, 1.0f);
            Destroy(LineParent.GetChild(LineParent.childCount - 1).gameObject);
            if (sync) {
                OnUndo();
            }
        }
        if (LineParent.transform.childCount == 1) {
            UndoButton.gameObject.SetActive(false);
            ButtonEntered = false;
        }
    }

    public void ButtonEnter() {
        ButtonEntered = true;
    }

    public void ButtonExit() {
        ButtonEntered = false;
    }

    public void EnableThickBrush(int brush) {
        SelectedBrush = (GlobalVars.DrawBrush)brush;
    }

    /// <summary>
    /// Tints the selectors with the player colour shaded by the tone, read from the color field
    /// that SetActive assigns.
    /// </summary>
    public void SetTone(int tone) {
        ColorTone = (GlobalVars.ColorTone)tone;
        foreach (var selec in ToColorSelectors) {
            selec.Color(GlobalVars.GetTonedColor(color, ColorTone));
        }
    }

    /// <summary>
    /// Turns off the highlight on every other colour button; the chosen button's highlight is not
    /// touched here.
    /// </summary>
    public void ChangeColor(GlobalVars.DrawColor d) {
        foreach (var x in ColorSelectButtons.Where(x => x.Color != d)) {
            x.Selector.SetActive(false);
        }
        ColorSelectors(GlobalVars.DrawColorDict[d]);
        DrawColor = d;
    }

    void ColorSelectors(Color c) {
        foreach (var selec in ToColorSelectors) {
            selec.Color(c);
        }
    }

    public void OnRGBColorSet(Color c) {
        RGBColor = c;
        ColorSelectors(c);
    }

    protected virtual void OnSetActive(int alreadyPassed) {
    }

    protected virtual void OnUndo() {
    }

    protected virtual void OnClear() {
    }

    protected virtual void OnFinishDrawingCurrent(IEnumerable<Vector2> reducedPoints) {
    }

    /// <summary>
    /// Copies the x and y of each polyline point into a new list.
    /// </summary>
    protected List<Vector2> ExtractPoints(Polyline pl) {
        return pl.points.Select(x => new Vector2(x.point.x, x.point.y)).ToList();
    }
}
