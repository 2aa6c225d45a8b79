// Stand-in for the synthesizer plug-in: there is no sound device, so each MIDI message is printed
// decoded (note on/off with note and velocity, program change with channel and program).
using UnityEngine;

public class CSharpSynthScript : MonoBehaviour
{
    public static void ShortMessage(byte status, byte data1, byte data2)
    {
        int channel = status & 0x0f;
        switch (status & 0xf0)
        {
            case 0x90:
                Debug.Log(data2 == 0 ? "Synth: note off ch=" + channel + " n=" + data1 : "Synth: note on ch=" + channel + " n=" + data1 + " v=" + data2);
                break;
            case 0x80:
                Debug.Log("Synth: note off ch=" + channel + " n=" + data1);
                break;
            case 0xc0:
                Debug.Log("Synth: program change ch=" + channel + " program=" + data1);
                break;
            default:
                Debug.Log("Synth: status=" + status + " " + data1 + " " + data2);
                break;
        }
    }
}
