/*
 * Builds one hidden object per drawn chain part. The local player can flip through them with Left
 * and Right and pick one, or the component can show another player's pick together with their
 * avatar. CreateImages must run before ActivateVoter or DisplayImage, because it fills Images and
 * resets idx to 0. A pick comes from a button or from ChooseRandom when the 15-second timer runs
 * out, and it is sent through player.CmdSendDrawingChoice as the part's DrawID plus its index.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class CuratePicture : MonoBehaviour
{
    public Transform Container;
    public Vector3 ContainerFinalScale = new Vector3(0.35f, 0.35f, 0.35f);
    public Vector3 ContainerFinalLocalPosition = new Vector3(0, 85, -5);

    public GameObject[] Buttons;
    public ChainDGPlayer player;
    public DGAudioSource audioSource;
    public AudioClip buttonClip;
    public Timer timer;
    public SummaryAvatar Avatar;
    public GameObject Trophy;
    public TextMeshProUGUI TitleText;

    List<GameObject> Images;
    /// <summary>
    /// Maps each drawing object to the DrawID of the part it came from, so Trophyfy can report
    /// whose drawing was chosen.
    /// </summary>
    Dictionary<GameObject, ulong> ObjectToPlayer;
    int idx;

    public void CreateImages(List<GameWord.GameChainPart> chain)
    {
        idx = 0;

        Images = new List<GameObject>();
        ObjectToPlayer = new Dictionary<GameObject, ulong>();

        Avatar.gameObject.SetActive(false);
        foreach(Transform child in Container)
        {
            Destroy(child.gameObject);
        }
        // Drawing elements are spawned under an identity transform; only afterwards is the whole
        // container moved and scaled to its final placement.
        Container.transform.localPosition = Vector3.zero;
        Container.transform.localScale = Vector3.one;

        foreach(GameWord.GameChainPart part in chain)
        {
            // Parts without a drawing are skipped, so an image's index can differ from its part's
            // position in chain.
            if(part.Drawing != null)
            {
                var o = new GameObject();
                o.transform.SetParent(Container, false);
                DrawHelpers.Reset(short.MinValue);
                foreach (DrawModule.LineInformation item in part.Drawing)
                    DrawHelpers.SpawnDrawElement(item, part.DrawColor, o.transform);

                Images.Add(o);
                ObjectToPlayer.Add(o, part.DrawID);
                o.SetActive(false);
            }
        }

        Container.transform.localPosition = ContainerFinalLocalPosition;
        Container.transform.localScale = ContainerFinalScale;
    }

    public void ActivateVoter()
    {
        TitleText.text = Localisation.Active.UIDictionary[TranslateText.TranslateKey.ChooseFavouriteDrawing];
        gameObject.SetActive(true);
        Images[0].SetActive(true);
        
        SetButtons(true);

        timer.Activate(15, ChooseRandom);
    }

    /// <summary>
    /// The idx parameter shadows the field, so the index shown here does not change what Left,
    /// Right or Trophyfy use.
    /// </summary>
    public void DisplayImage(int idx, GlobalVars.PlayerType type, GlobalVars.PlayerColor color, string nick, string chooserNick)
    {
        TitleText.text = Localisation.Active.FavouriteDrawing(chooserNick);
        gameObject.SetActive(true);
        Images[idx].SetActive(true);

        SetButtons(false);

        Avatar.SetAppearance(type, color, nick);
        Avatar.gameObject.SetActive(true);
    }

    void SetButtons(bool state)
    {
        foreach(GameObject o in Buttons)
        {
            o.SetActive(state);
        }
    }

    void ChooseRandom()
    {
        // Range with int bounds excludes the upper bound, giving an index from 0 to Count - 1.
        idx = Random.Range(0, Images.Count);
        Trophyfy();
    }

    public void Right()
    {
        audioSource.PlayOneShot(buttonClip, 0.2f);
        Images[idx].SetActive(false);
        idx = (idx + 1) % Images.Count;
        Images[idx].SetActive(true);
    }

    public void Left()
    {
        audioSource.PlayOneShot(buttonClip, 0.2f);
        Images[idx].SetActive(false);
        idx--;
        // Wraps backwards: with 3 images, Left from 0 goes to 2, just as Right from 2 goes to 0.
        if (idx < 0)
            idx = Images.Count - 1;
        Images[idx].SetActive(true);
    }

    public void Trophyfy()
    {
        timer.Deactivate();
        audioSource.PlayOneShot(buttonClip, 0.2f);
        SetButtons(false);
        player.CmdSendDrawingChoice(ObjectToPlayer[Images[idx]], (byte) idx);
    }
}
