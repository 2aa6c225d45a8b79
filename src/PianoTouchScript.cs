/*
 * Drives the guitar play screen. Start builds the sound-index-to-MIDI table, sets the layout and
 * background, and starts PlaySong on a background thread when a song is chosen. That thread hands
 * the notes to a learn or play manager, which writes the shouldBePlayed and correctlyPlayed arrays
 * this script shares. In listen mode, LateUpdate turns each newly due note into a synth note-on.
 * When the thread sets songFinished, Update loads a result scene, and each scene-changing button
 * first stops the manager through StopSecondary.
 */
using Assets.PianoAsset;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Timers;
using UnityEngine.UI;


public class PianoTouchScript : MonoBehaviour {

    public const int SOUNDS_COUNT = 144;
    /// <summary>
    /// Length of the arrays indexed by MIDI note number, so every value in midiNote must stay below
    /// 87.
    /// </summary>
    public const int MAX_MIDI_SOUND = 87;
	
	public static PianoTouchScript Instance;

	public GameObject Buttons;
	public GameObject Guitar;
	public GameObject Background;
	public Sprite[] Backgrounds;
	public GameObject[] Letters;

	public bool hideHeader = true;

	public float midiSustain = 1.0f;
	private int movedowntopbar;

	private int yOffset;
	private int animationSpaceHeight;
	public bool songFinished;
	public SongRecorder recorder;

	private bool[] playedSound = new bool[SOUNDS_COUNT];

	[HideInInspector]
	public bool[] shouldBePlayed = new bool[MAX_MIDI_SOUND];

	[HideInInspector]
	public bool[] correctlyPlayed = new bool[MAX_MIDI_SOUND];

	/// <summary>
	/// Listen-mode latch per MIDI note, set once a note-on was sent while the note stays due, so
	/// the note sounds once until its flag drops.
	/// </summary>
	private bool[] autoPlay = new bool[MAX_MIDI_SOUND];

	private List<NoteRect> noteRects = new List<NoteRect> ();

	private int songId;
	public GUIStyle style;
	private Texture2D[] LetterNotes;

	AudioSource clickSoundSource;
	AudioSource openingSound;

	static bool letterNotesSwitch = true;
	public static int version = 0;
	public static object Lock = new object();
	/// <summary>
	/// Maps a sound index to a MIDI note number; it is filled in Start and read by PlayModeManager
	/// through NoteRect.ParentKeyId.
	/// </summary>
	public static int[] midiNote;

	private Rect RectHead;
	private int[] animatedPointsProgress = new int[SOUNDS_COUNT];
	private Rect leftSlider;
	private Rect rightSlider;

	//GUI button Rects
	private Rect learnSongsPos;
	private Rect schedulerPos;
	private Rect tutorial;
	private Rect instrumentPos;
	private Rect letterPos;
    private Rect recordPos;
    private Rect pausePos;
    private Rect listenPos;
	private Rect[] letter = new Rect[6];
	public static bool isThatTheFirstScene = true;
	

	private int midiInstrumentIndex = 1;
	private StringScript[] Strings;

    /// <summary>
    /// Holds the running learn or play manager, set from the song thread under secondaryLock and
    /// told to quit before scene changes.
    /// </summary>
    private IForceQuittableThread secondary;
    private object secondaryLock = new object();

	public int SongId {
		get {
			return songId;
		}
		set {
			songId = value;
		}
	}

	void Start () {
		
		Instance = this;

		IFullScreenAdSource adSource = FullScreenAdSource.Instance();
		adSource.RequestInterstitial ();

		if (PlayerPrefs.GetInt ("WasTutorial", 0) == 0) {
			PlayerPrefs.SetInt ("WasTutorial", 1);
			Application.LoadLevel ("Tutorial");
		}

        shouldBePlayed = new bool[MAX_MIDI_SOUND];
        correctlyPlayed = new bool[MAX_MIDI_SOUND];

        midiNote = new int[SOUNDS_COUNT];
        // First MIDI note of each of the six strings; FillMidiNotes counts upward from each.
        int[] firstNotes = { 39, 44, 49, 54, 58, 63 };
        for (int i = 0; i < firstNotes.Length; i++)
        {
            FillMidiNotes(i, firstNotes[i]);
        }

		PlaySongsAd.EnableAds ();
		for (int i = 0; i < SOUNDS_COUNT; i++) {
			playedSound[i] = false;
			shouldBePlayed[midiNote[i]] = false;
			correctlyPlayed[midiNote[i]] = false;
			autoPlay[midiNote[i]] = false;
		}

		Strings = FindObjectsOfType<StringScript> ();
		// Status byte 192 | 1 is MIDI Program Change on channel 1, selecting the instrument stored
		// in SongVariables.
		CSharpSynthScript.ShortMessage((byte)(192 | midiInstrumentIndex), SongVariables.currentInstrumentId, 0); // Program Change
		
		clickSoundSource = gameObject.AddComponent<AudioSource>();
		clickSoundSource.clip = Resources.Load("MenuSounds/Button1") as AudioClip;
		
		openingSound = gameObject.AddComponent<AudioSource>();
		openingSound.clip = Resources.Load("MenuSounds/Open") as AudioClip;

		LetterNotes = Resources.LoadAll<Texture2D>("note_icons");
		
		openingSound.Play ();
		
		// On a 1000-pixel-high screen yOffset is 200, so in play mode the bar moves down 400 and
		// the note animation area is 600 high.
		yOffset = Screen.height / 5;  //originally 5
		if(SongVariables.currentSongId!=-1 || hideHeader){
			if(!SongVariables.learn){
				hideHeader = true;
				movedowntopbar = yOffset * 2;
				animationSpaceHeight = yOffset + movedowntopbar;
			}
			else{
				// Learn mode uses a fixed 90-pixel offset and leaves animationSpaceHeight at 0.
				movedowntopbar = 90;
			}
			if(SongVariables.currentSongId!=-1){
				// animationSpaceHeight is set before this thread starts because PlaySong reads it
				// to size the notes.
				Thread secondThread = new Thread(new ParameterizedThreadStart(PlaySong));
                secondThread.Start(SongTextDatabase.Instance().GetSongById(SongVariables.currentSongId));
			}
		}
		else{
		//header at top  - for play mode
			movedowntopbar = 90;
		}

		if (PlayerPrefs.HasKey (ApplicationGlobals.SELECTED_BACKGROUND)) {
			int currentBgIndex = PlayerPrefs.GetInt (ApplicationGlobals.SELECTED_BACKGROUND);
			// A negative saved index, like a missing key, picks a random background, since
			// RoundToInt(Random.value * (Length - 1)) falls in 0..Length-1.
			if (currentBgIndex < 0) {
				Background.GetComponent<Image>().sprite = Backgrounds [Mathf.RoundToInt (Random.value * (Backgrounds.Length - 1))];
			} else {
				Background.GetComponent<Image>().sprite = Backgrounds [currentBgIndex];
			}
		} else {
			Background.GetComponent<Image>().sprite = Backgrounds [Mathf.RoundToInt(Random.value * (Backgrounds.Length - 1))];
		}

		Buttons.GetComponent<Animator> ().SetTrigger ("MenuSlideIn");
		Guitar.GetComponent<Animator> ().SetTrigger ("GuitarSlideIn");

		if (SongVariables.learn) {
			FindObjectOfType<Slider> ().value = -1;
		}
	}

    void Update()
    {
		// songFinished is written by the PlaySong thread, and the scene is loaded here on the main
		// thread.
		if (songFinished && !SongVariables.listen) {
			if(SongVariables.learn){
				Application.LoadLevel("ResultLearnScene");
			} else{
				Application.LoadLevel("ResultScene");
			}
		} 
    }

	void VibrateString(int index){
		for (int i = 0; i < Strings.Length; i++) {
			// Each string's note is clamped to at least 1, and the first string whose
			// STRING_SOUNDS_COUNT sounds from that note include index vibrates. For example, note
			// 24 and index 30 give -6, which matches when STRING_SOUNDS_COUNT exceeds 6.
			int note = (int)Strings[i].note <= 0 ? 1 : (int)Strings[i].note;
			int noteIndex = note - index;
			
			if(noteIndex <= 0 && noteIndex > -StringScript.STRING_SOUNDS_COUNT) {
				Strings[i].gameObject.GetComponent<Animator>().SetTrigger("Vibrate");
				break;
			}
		}
	}

	void LateUpdate () { //listener

		// Only rising edges of shouldBePlayed send a note-on: 128 + 17 is 0x91, Note On on channel
		// 1, at velocity 127. Its note-off is scheduled midiSustain seconds later, and
		// RaiseOnCorrect reports the note as played.
		if (SongVariables.listen) {
			for(int i=0;i<PianoTouchScript.SOUNDS_COUNT;i++){
				if(shouldBePlayed[midiNote[i]] && !autoPlay[midiNote[i]]){
					CSharpSynthScript.ShortMessage(128+17, (byte)midiNote[i], 127);
					autoPlay[midiNote[i]] = true;
					StartCoroutine(NoteOffEnumerator(i));
					VibrateString(i);
					StringScript.RaiseOnCorrect(midiNote[i]);
				} else if(!shouldBePlayed[midiNote[i]] && autoPlay[midiNote[i]]){
					autoPlay[midiNote[i]] = false;				
				}
			}
		}
	}

	/// <summary>
	/// Checks only sound indexes 0 to 5. The first four held sounds get a delayed note-off; from
	/// the fifth on, Note Off (0x81, channel 1) is sent at once.
	/// </summary>
	void MouseUpMethod () {
		int notesPlayed = 0;
		for (int i = 0; i < 6; i++) {
			if (playedSound[i]) {
				notesPlayed ++;
				if (notesPlayed < 5) {
					StartCoroutine(NoteOffEnumerator(i));
				} else {
					
					CSharpSynthScript.ShortMessage(128+1, (byte)midiNote [i], 0);
					if (recorder.IsRecordingOn() )
					{
						recorder.AddNewTone(midiNote[i], false);
					}
				}

			}
			playedSound [i] = false;
			correctlyPlayed[midiNote[i]] = false;
		}
	}


	/// <summary>
	/// Sends Note Off after midiSustain seconds and records the release when recording is on.
	/// </summary>
	IEnumerator NoteOffEnumerator(int i)
	{
		yield return new WaitForSeconds(midiSustain);
		CSharpSynthScript.ShortMessage(128+1, (byte)midiNote [i], 0);
		if(recorder.IsRecordingOn())
		{
			recorder.AddNewTone(midiNote[i], false);
		}
	}

	void OnGUI ()
	{
	}

    /// <summary>
    /// Runs on the thread started in Start. Every category divides Tempo by 200000, so 400000 gives
    /// 2.0, before CalculateTempo adjusts it for difficulty. Speed 2.0 becomes PlayModeManager's
    /// beat multiplier, so its timer ticks every 20 ms.
    /// </summary>
    public void PlaySong(object songModel)
    {
        float speed = 2.0f;
        int animationSpaceWidth = 5000;
        NoteRectsUtils noteRectUtils = new NoteRectsUtils(midiNote);
        SongModel song = (SongModel) songModel;
        float tempo = 0;
        if (song.Category == 0)
        {
            tempo = song.Tempo / 200000.0f;
        }
        else if (song.Category == 1)
        {
            tempo = song.Tempo / 200000.0f;
        }
        else
        {
            tempo = song.Tempo / 200000.0f;
        }

        noteRects = noteRectUtils.GenerateNotesFromString(song.Notes, speed);
        tempo = noteRectUtils.CalculateTempo(tempo, SongVariables.difficulty);
        noteRectUtils.CalculateNoteSize(noteRects, animationSpaceHeight, animationSpaceWidth);
        ChangeWindowPositionByKeys();

        if (SongVariables.learn)
        {
            LearnModeManager learnModeManager = new LearnModeManager(noteRects);
            learnModeManager.SetShouldBePlayedArray(ref shouldBePlayed);
            learnModeManager.SetCorrectlyPlayedArray(ref correctlyPlayed);
            SetSecondary(learnModeManager);
            learnModeManager.Start();
        }
        else
        {
            PlayModeManager playModeManager = new PlayModeManager(noteRects, speed, animationSpaceWidth, animationSpaceHeight);
            playModeManager.SetTempo(tempo);
            // PlayModeManager keeps these array references, so its writes show up directly in this
            // script's arrays.
            playModeManager.SetShouldBePlayedArray(ref shouldBePlayed, yOffset + movedowntopbar);
            playModeManager.SetCorrectlyPlayedArray(ref correctlyPlayed);
            playModeManager.SetAnimationPointsProgress(ref animatedPointsProgress);
            SetSecondary(playModeManager);
            playModeManager.Start();

            // Spins until the timer finishes the game, either after the last note's end time or
            // after ForceQuit; score and stars then come from the final note states.
            while (!playModeManager.IsGameFinished())
            {
            }
            SongVariables.resultScore = noteRectUtils.CountScore(noteRects);
            SongVariables.resultStars = noteRectUtils.CountStars(noteRects);
        }
        songFinished = true;
        Thread.CurrentThread.Abort();
    }

    private void SetSecondary(IForceQuittableThread manager)
    {
        // Guarded because the song thread sets this field while the buttons read it from the main
        // thread.
        lock (secondaryLock)
        {
            secondary = manager;
        }
    }

    private void ChangeWindowPositionByKeys()
    {
        int maxBlack = MAX_MIDI_SOUND; //keyboard start
        int minBlack = 0;
        int maxWhite = MAX_MIDI_SOUND;
        int minWhite = 0;
        foreach (NoteRect noteRect in noteRects)
        {
            if (noteRect.ParentKeyId < 52) //white keys
            {
                if (noteRect.ParentKeyId < maxWhite)
                {
                    maxWhite = noteRect.ParentKeyId;
                }
                if (noteRect.ParentKeyId > minWhite)
                {
                    minWhite = noteRect.ParentKeyId;
                }
            }
            else
            {
                if (noteRect.ParentKeyId < maxBlack)
                {
                    maxBlack = noteRect.ParentKeyId;
                }
                if (noteRect.ParentKeyId > minBlack)
                {
                    minBlack = noteRect.ParentKeyId;
                }
            }
        }
    }

    private void FillMidiNotes(int iteration, int value)
    {
        // Fills one string's block of STRING_SOUNDS_COUNT sound indexes with ascending notes.
        // Iteration 1 with value 44 gives midiNote[S] = 44, midiNote[S+1] = 45, and so on, where S
        // is STRING_SOUNDS_COUNT.
        for (int j = iteration * StringScript.STRING_SOUNDS_COUNT; j < iteration * StringScript.STRING_SOUNDS_COUNT + StringScript.STRING_SOUNDS_COUNT; j++)
        {
            midiNote[j] = value++;
        }
    }

    /// <summary>
    /// Quitting the manager stops its timer, which also ends the busy wait in PlaySong.
    /// </summary>
    void OnApplicationQuit()
    {
        StopSecondary();
    }

    private void StopSecondary()
    {
        if (secondary != null)
        {
            secondary.ForceQuit();
        }
    }

    public void LearnPlayButton()
    {
		StopSecondary();
        Application.LoadLevel("PlaySongsMenu");
    }

    public void SchedulerButton()
    {
        SongVariables.currentSongId = -1;
		StopSecondary();
        Application.LoadLevel("Scheduler");
    }

	public void RecordingToggle(bool isOn){
		if(!isOn){
			recorder.StopRecording();
		}
		else{
			recorder.StartRecording();
		}
	}

	public void ListenButton(){
		SongVariables.currentSongId = -1;
		StopSecondary();
		Application.LoadLevel ("Recordings");
	}

	/// <summary>
	/// Letter overlays are shown while the toggle is off and hidden while it is on.
	/// </summary>
	public void LettersToggle(bool isOn){
		letterNotesSwitch = !isOn;
		if (Letters.Length > 0) {
			foreach (GameObject letter in Letters) {
				letter.SetActive (letterNotesSwitch);
			}
		}
	}

	public void SwitchScene(string scene){
		StopSecondary();
		Application.LoadLevel(scene);
	}
}
