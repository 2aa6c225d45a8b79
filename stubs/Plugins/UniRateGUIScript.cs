// Stand-in for the app-store rating plug-in: prints that a rating prompt was asked for.
using UnityEngine;

public class UniRateGUIScript : MonoBehaviour
{
    public static void StartRating(int score)
    {
        Debug.Log("Rating prompt asked for (score " + score + ")");
    }
}
