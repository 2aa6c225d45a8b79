/*
 * Holds one note's fixed start and MIDI id plus a mutable end time and played, muted and end-set
 * flags.
 */
using UnityEngine;

public class Note
{
	int _start;
	/// <summary>
	/// Stays 0 until End is assigned, and assigning End leaves IsEndTimeSet unchanged.
	/// </summary>
	int _end;
	bool _isPlayed;
	bool _isMuted;
	int _midiId;
	bool _isEndTimeSet;

	public Note (int start, int midiId)
	{
		_start = start;
		_midiId = midiId;
	}

	public int Start {
		get {
			return _start;
		}
	}

	public bool IsEndTimeSet {
		get {
			return _isEndTimeSet;
		}
		set {
			_isEndTimeSet = value;
		}
	}

	public bool IsPlayed {
		get {
			return _isPlayed;
		}
		set {
			_isPlayed = value;
		}
	}

	public bool IsMuted {
		get {
			return _isMuted;
		}
		set {
			_isMuted = value;
		}
	}

	public int End {
		get {
			return _end;
		}
		set {
			_end = value;
		}
	}

	public int MidiId {
		get {
			return _midiId;
		}
	}
}
