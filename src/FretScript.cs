/*
 * A fret button on one string. A tap plays the string's note plus Offset, triggers the string's
 * vibrate animation and, unless the string is busy, flashes the tap circle in a random colour.
 * OnTap raises the string's OnBusy event, and every fret on that string subscribes to it, so each
 * raise flips the busy flag of all of them. FretHandler sets IsHighlighted during Update.
 * LateUpdate shows it as half-transparent blue for that frame and then clears it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class FretScript : MonoBehaviour
{
    #region Public Fields

    public int Offset;
    public GameObject String;
    public GameObject main;
    public GameObject TapCircle;

    private bool IsBusy { get; set; }

    [HideInInspector]
    public static int MatchingSounds = 0;

    #endregion

    #region Private Fields
    
    [SerializeField] StringScript stringController;

    bool isHighlighted;

    private Animator TapCircleAnimator;
    private Image TapCircleImage;

    int randomValue = 0;
    Color[] colorTable;

    #endregion

    #region Overriden Methods

    // Use this for initialization
    void Start()
    {
        this.stringController = String.GetComponent<StringScript>();

        colorTable = new Color[] { Color.black, Color.blue, Color.clear, Color.cyan, Color.gray, Color.green, Color.grey, Color.magenta, Color.red, Color.white, Color.yellow };

        this.TapCircleImage = TapCircle.GetComponent<Image>();
        this.TapCircleAnimator = TapCircleImage.GetComponent<Animator>();

        StartCoroutine(GenerateNextRandomValue());

        stringController.OnBusy += SwitchBusyFlag;
        IsBusy = false;
    }

    /// <summary>
    /// Toggles rather than sets, so busy lasts until the next OnBusy raise on the same string.
    /// </summary>
    private void SwitchBusyFlag()
    {
        IsBusy = !IsBusy;
    }

    public IEnumerator GenerateNextRandomValue()
    {
        // With 11 colours this gives 0 to 9, and 10 only when Random.value is exactly 1. The
        // coroutine runs this line as soon as it is started, before its first yield.
        randomValue = (int)(UnityEngine.Random.value * (colorTable.Length-1));
        yield return null;
    }

    public void OnTap()
    {

        // Skipped while the string is busy, so no colour or animation is shown and no new colour
        // is drawn.
        if (!IsBusy)
        {
            stringController.RaiseOnBusy();
            this.TapCircleImage.color = colorTable[randomValue];
            this.TapCircleAnimator.SetTrigger("Tapped");

            StartCoroutine(GenerateNextRandomValue());
         }

    }

    /// <summary>
    /// LateUpdate runs after every Update in the frame, so a highlight set by FretHandler is shown
    /// once and then reset.
    /// </summary>
    void LateUpdate()
    {
        Color color = Color.blue;

        if (isHighlighted)
        {
            color.a = 0.5f;
            this.isHighlighted = false;
        }
        else
        {
            color.a = 0f;
        }

        this.gameObject.GetComponent<Image>().color = color;
    }
    #endregion

    #region Public Methods

    public StringScript StringController
    {
        get { return stringController; }
        set { stringController = value; }
    }

    public bool IsHighlighted
    {
        get { return isHighlighted; }
        set { isHighlighted = value; }
    }

    /// <summary>
    /// The note plays and the string vibrates even when OnTap ignores the tap because the string is
    /// busy.
    /// </summary>
    public void EventFunction()
    {
        StringController.PlayNote(Offset);
         
        String.GetComponent<Animator>().SetTrigger("Vibrate");

        OnTap();
    }

    void OnDestroy()
    {
        stringController.OnBusy -= SwitchBusyFlag;
    }

    #endregion


}
