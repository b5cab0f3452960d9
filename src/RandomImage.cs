/*
 * Each time the object is enabled, it shows a random sprite from Choices.
 */
using UnityEngine;
using UnityEngine.UI;

public class RandomImage : MonoBehaviour {

    public Sprite[] Choices;

    void OnEnable()
    {
        GetComponent<Image>().sprite = Choices.RandomElement();
    }
}
