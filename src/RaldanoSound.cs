/*
 * Plays audio clips loaded from Resources through six AudioSource slots on this GameObject, plus
 * one extra source whose loop flag holds a queued request. createAudioClip must size the clip,
 * name and path tables before load, play or searchID use them. play takes the first idle slot.
 * When all slots are busy, a BGM request takes over slot 0, while an SE request is held and
 * retried by Update after the delay time. Update also frees slots whose source has stopped and
 * steps the shared volume during a fade.
 */
using System.IO;
using UnityEngine;

public class RaldanoSound : MonoBehaviour
{
  public const int TYPE_se = 0;
  public const int TYPE_bgm = 1;

  const int MAX_slot = 6;
  public AudioClip[] _audio;
  AudioSource[] _se = new AudioSource[MAX_slot];	// 内部のAudioSource
  string[] _filename;
  string[] _path;
  int _maxAudio;
  /// <summary>
  /// Whether each slot was started as TYPE_se or TYPE_bgm, read by stopSE and stopBGM to choose
  /// which slots to stop.
  /// </summary>
  int[] _type = new int[MAX_slot];
  /// <summary>
  /// Clip id playing in each slot, or -1 when the slot is free; play, pause, the stop methods and
  /// the fade loops act only on slots not at -1.
  /// </summary>
  int[] _playID = new int[MAX_slot];
  Delay _delay;
  Fade _fade;
  /// <summary>
  /// Volume given to each newly started slot and stepped during a fade; setVolume and the fade
  /// clamps keep it in 0..1.
  /// </summary>
  float _volume = 1f;
  /// <summary>
  /// One pending SE request that found no free slot: flag turns holding on, and sec is the wait
  /// before it is retried.
  /// </summary>
  struct Delay
  {
    public AudioSource audio;
    public int playID;
    public int type;
    public float timer;
    public bool flag;
    public float sec;
  }
  /// <summary>
  /// Fade state: v is the volume change per frame toward the target volume, and sec bounds the
  /// fade's length.
  /// </summary>
  struct Fade
  {
    public bool active;
    public float volume;
    public float v;
    public float timer;
    public float sec;
  }

  void Awake()
  {
    _delay.audio = gameObject.AddComponent<AudioSource>();// 外部のAudioSource
    // Holding of overflowing SE requests is on by default, with a 0.5 s wait.
    delay(true, 0.5f);
    for (int i = 0; i < MAX_slot; i++) {
      _se[i] = gameObject.AddComponent<AudioSource>();
      _playID[i] = -1;
    }
    _maxAudio = 0;
    _fade.active = false;

    audioParam(_delay.audio);
    for (int i = 0; i < _se.Length; i++) {
      audioParam(_se[i]);
    }
  }

  void Update()
  {
    for (int i = 0; i < _se.Length; i++) {
      // A stopped source that is back at time 0 frees its slot; a paused one keeps a nonzero time,
      // so its slot stays held.
      if (isFinish(i)) {
        _playID[i] = -1;
      }
    }

    if (_delay.flag) {
      if (_delay.playID != -1) {
        _delay.timer += Time.deltaTime;
        // The pending id is cleared after the retry whatever play returned, so a retry that again
        // finds every slot busy is dropped.
        if (_delay.timer > _delay.sec) {
          play(_delay.playID, _delay.audio.loop, _delay.type);
          _delay.playID = -1;
        }
      }
    }

    if (_fade.active) {
      _volume -= _fade.v;
      // Either clamp ends the fade on this frame by pushing the timer up to sec.
      if (_volume < 0f) {
        _volume = 0f;
        _fade.timer = _fade.sec;
      }
      if (_volume > 1f) {
        _volume = 1f;
        _fade.timer = _fade.sec;
      }
      for (int i = 0; i < MAX_slot; i++) {
        if (_playID[i] != -1) {
          _se[i].volume = _volume;
        }
      }
      _fade.timer += Time.deltaTime;
      if (_fade.timer >= _fade.sec) {
        // The target volume is applied to playing slots and used by slots started after the fade.
        _volume = _fade.volume;
        for (int i = 0; i < MAX_slot; i++) {
          if (_playID[i] != -1) {
            _se[i].volume = _volume;
          }
        }
        _fade.active = false;
      }
    }
  }

  /// <summary>
  /// Discards any earlier tables, then allocates n empty entries; ids passed to load and play must
  /// lie in 0..n-1.
  /// </summary>
  public void createAudioClip(int n)
  {
    freeAudioClip();

    _maxAudio = n;
    _audio = new AudioClip[_maxAudio];
    _filename = new string[_maxAudio];
    for (int i = 0; i < _filename.Length; i++) {
      _filename[i] = string.Empty;
    }
    _path = new string[_maxAudio];
    for (int i = 0; i < _path.Length; i++) {
      _path[i] = string.Empty;
    }
  }

  public void freeAudioClip()
  {
    if (_audio != null) {
      for (int i = 0; i < _audio.Length; i++) {
        unload(i);
      }
      _audio = null;
    }
    if (_filename != null) {
      for (int i = 0; i < _filename.Length; i++) {
        _filename[i] = null;
      }
      _filename = null;
    }
    if (_path != null) {
      for (int i = 0; i < _path.Length; i++) {
        _path[i] = null;
      }
      _path = null;
    }
    _maxAudio = 0;
  }

  void audioParam(AudioSource a)
  {
    a.panLevel = 0f;
    a.pan = 0f;
    a.dopplerLevel = 0f;
    a.spread = 0f;
    a.ignoreListenerVolume = true;
    a.velocityUpdateMode = AudioVelocityUpdateMode.Fixed;
    a.volume = 1f;
    a.clip = null;
  }

  public void clear()
  {
    _delay.playID = -1;
  }

  public int play(int id, bool loop = false)
  {
    return play(id, loop, TYPE_se);
  }

  public int play(string filename, bool loop = false)
  {
    return play(searchID(filename), loop, TYPE_se);
  }

  /// <summary>
  /// Returns the slot used, or -1 when the id is out of range or the request was held or dropped.
  /// </summary>
  public int play(int id, bool loop, int type)
  {
    if (!isArrayCheck(id)) {
      return -1;
    }

    for (int i = 0; i < MAX_slot; i++) {
      if (_playID[i] == -1) {
        _se[i].clip = _audio[id];
        _se[i].loop = loop;
        _se[i].volume = _volume;
        _playID[i] = id;
        _type[i] = type;
        _se[i].Play();
        return i;
      }
    }

    // With all six slots busy, an SE request waits in _delay if holding is on and is otherwise
    // dropped; a BGM request stops whatever slot 0 holds and replaces it.
    if (type != TYPE_bgm) {
      if (_delay.flag) {
        _delay.audio.loop = loop;
        _delay.playID = id;
        _delay.type = type;
        _delay.timer = 0f;
      }
    }
    else {
      _se[0].Stop();
      _se[0].clip = _audio[id];
      _se[0].loop = loop;
      _se[0].volume = _volume;
      _playID[0] = id;
      _type[0] = type;
      _se[0].Play();
      return 0;
    }
    return -1;
  }

  public void load(int id, string filename)
  {
    if (!isArrayCheck(id)) {
      return;
    }

    unload(id);
    _audio[id] = (AudioClip)Resources.Load(filename);
    // For "sound/se/hit" the name table gets "hit" and the path table gets "sound/se".
    _filename[id] = Path.GetFileName(filename);
    _path[id] = filename.Substring(0, filename.LastIndexOf('/'));
  }

  public void unload(int id)
  {
    if (!isArrayCheck(id)) {
      return;
    }
    if (_audio != null) {
      Resources.UnloadAsset(_audio[id]);
      _audio[id] = null;
    }
  }

  public void unloadAll()
  {
    if (_audio != null) {
      for (int i = 0; i < _audio.Length; i++) {
        unload(i);
      }
    }
  }

  /// <summary>
  /// Also drops a held request; the stopped slots are freed by Update's finish check on a later
  /// frame.
  /// </summary>
  public void stopSE()
  {
    for (int i = 0; i < MAX_slot; i++) {
      if (_playID[i] != -1) {
        if (_type[i] == TYPE_se) {
          _se[i].Stop();
        }
      }
    }
    clear();
  }

  public void stopBGM()
  {
    for (int i = 0; i < MAX_slot; i++) {
      if (_playID[i] != -1) {
        if (_type[i] == TYPE_bgm) {
          _se[i].Stop();
        }
      }
    }
    clear();
  }

  public void stopAll()
  {
    stopSE();
    stopBGM();
  }

  /// <summary>
  /// Passing false resumes every held slot with Play; slots are chosen by their id, not by their
  /// type.
  /// </summary>
  public void pause(bool stop = true)
  {
    for (int i = 0; i < MAX_slot; i++) {
      if (_playID[i] != -1) {
        if (stop) {
          _se[i].Pause();
        }
        else {
          _se[i].Play();
        }
      }
    }
  }

  bool isFinish(int i)
  {
    if (_playID[i] != -1) {
      if (_se[i].isPlaying == false) {
        if (_se[i].time <= 0f) {
          return true;
        }
      }
    }
    return false;
  }

  public bool isPlay()
  {
    for (int i = 0; i < MAX_slot; i++) {
      if (_se[i].isPlaying) {
        return true;
      }
    }
    return false;
  }

  /// <summary>
  /// Clamps to 0..1 and sets every slot, idle ones too, so later plays start at this level.
  /// </summary>
  public void setVolume(float vol)
  {
    vol = (vol < 0f) ? 0f : vol;
    vol = (vol > 1f) ? 1f : vol;
    for (int i = 0; i < MAX_slot; i++) {
      _se[i].volume = vol;
    }
    _volume = vol;
  }

  public void setFadeVolume(float vol, float sec)
  {
    _fade.active = true;
    _fade.volume = vol;
    // Step = distance / frames expected in sec at this call's frame time: volume 1 to 0 over 2 s
    // at deltaTime 1/30 gives 60 frames and v = 1/60. A rising fade makes v negative.
    _fade.v = (_volume - vol) / ((1f / Time.deltaTime) * sec);
    _fade.sec = sec;
    _fade.timer = 0f;
  }

  bool isArrayCheck(int id)
  {
    if (id < 0 || id >= _audio.Length) {return false;}
    return true;
  }

  AudioClip getAudioClip(int id)
  {
    if (isArrayCheck(id) == false) {
      print("[NG]audioClip id=" + id);
      return null;
    }
    return _audio[id];
  }

  public float getTotalTime(int id)
  {
    return getAudioClip(id).length;
  }

  public float getTime(int slot)
  {
    return _se[slot].time;
  }

  public void setTime(int slot, float time)
  {
    _se[slot].time = time;
  }

  /// <summary>
  /// Prefix match on stored file names, first index wins: "hit" finds an earlier "hit_big" before
  /// "hit".
  /// </summary>
  public int searchID(string filename)
  {
    if (_filename != null) {
      for (int i = 0; i < _filename.Length; i++) {
        if (_filename[i].StartsWith(filename)) {
          return i;
        }
      }
    }
    print("[NG]searchID(" + filename + ")");
    return -1;
  }

  /// <summary>
  /// Changing the settings discards any held request.
  /// </summary>
  public void delay(bool flag, float sec)
  {
    _delay.flag = flag;
    _delay.timer = 0f;
    _delay.sec = sec;
    _delay.playID = -1;
  }
}
