/*
 * Plain data component holding one note's animation progress, index and timing values.
 */
using UnityEngine;

public class NoteForAnimation : MonoBehaviour  {

    public float progress;
    public int index;
    public int duration;
    public int playTime;
    public int timeAfter;

    public NoteForAnimation()
    {
     
    }
}
