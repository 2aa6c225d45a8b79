using UnityEngine;
using Assets;

//All variables used to pass song's id and mode type to GuitarScene by another scene
public class SongVariables : MonoBehaviour
{
    /// <summary>
    /// -1 means no song is selected; result and menu scenes reset it to -1.
    /// </summary>
    public static int currentSongId = -1;
    public static bool learn = false;
    public static bool listen = false;
    public static int difficulty = 3;



    /// <summary>
    /// -1 means no result is pending; ResultSceneUtils resets both values after showing them.
    /// </summary>
    public static int resultStars = -1;
    public static int resultScore = -1;

    public static byte currentInstrumentId = 25;

    public static int lastRecordingId = -1;

    public static object NoteLock = new object();

}
