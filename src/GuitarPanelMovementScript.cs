/*
 * Moves a panel sideways in step with a scroll value. Start measures the panel's width from its
 * world corners. MovePanel shifts it by the change in value times that width.
 */
using UnityEngine;

public class GuitarPanelMovementScript : MonoBehaviour
{
    #region Public Fields

    public GameObject GuitarPanel;

    #endregion

    #region Private Fields

    float Min;
    float Max;

    float TotalWidth;

    /// <summary>
    /// The first move is measured from 1.
    /// </summary>
    float OldScrollValue = 1f;

    #endregion

    #region Overriden Methods

    // Use this for initialization
    void Start()
    {
        var corners = new Vector3[4];
        this.GuitarPanel.GetComponent<RectTransform>().GetWorldCorners(corners);

        // GetWorldCorners lists bottom-left first and bottom-right last, so these are the left and
        // right edges.
        this.Min = corners[0].x;
        this.Max = corners[corners.Length - 1].x;

        this.TotalWidth = this.Max > this.Min ? this.Max - this.Min : this.Min - this.Max;
    }

    // Update is called once per frame
    void Update()
    {


    }

    #endregion

    #region Public Methods

    public void MovePanel(float scrollValue)
    {
        // For example, going from 1 to 0.75 with a width of 800 gives 0.25 and moves the panel 200
        // units along positive x.
        var distance = this.OldScrollValue - scrollValue;
        this.OldScrollValue = scrollValue;

        var myVector = new Vector3(distance * TotalWidth, 0);

        gameObject.transform.Translate(myVector);
    }

    #endregion

}
