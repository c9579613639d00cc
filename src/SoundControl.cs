/*
 * Plays background music and one-shot sound effects in a Unity scene. Clips are loaded by name
 * from a shared sound data source on first use and cached in arrays indexed by enum. Awake must
 * run first: it finds or creates the "SoundRoot" object and attaches one looping BGM AudioSource
 * under it, which the play, stop, pause and resume methods all share. Each sound effect gets its
 * own temporary GameObject under the root. Every public method returns without acting when its
 * saved flag (seFlg or bgmFlg) is off.
 */
using UnityEngine;

public class SoundControl : MonoBehaviour
{
	GameObject SoundObject;
	/// <summary>
	/// Indexed by the SOUND_LIST_BGM value, so entries must stay in the same order as the enum; the
	/// name at that position is passed to soundData.Load.
	/// </summary>
	static string[] bgmName = new string[]{
	"BGM_004",
	"BGM_005",
	"BGM_006",
	"BGM_007",
	"BGM_008",
	"BGM_009",
	"BGM_010",
	"BGM_012",
	"BGM_014",};
		
	/// <summary>
	/// MAX is not a track: its value, 9, equals the entry count, sizes SoundDataBGM and bounds the
	/// index check in SoundPlayBGM.
	/// </summary>
	public enum SOUND_LIST_BGM {
		BGM_004,
		BGM_005,
		BGM_006,
		BGM_007,
		BGM_008,
		BGM_009,
		BGM_010,
		BGM_012,
		BGM_014,
		MAX,
	};
	

	
	GameObject objBGM;
	AudioSource asBGM;
	
	/// <summary>
	/// Must match SOUND_LIST_SE one to one in order, since the enum value picks the name to load.
	/// </summary>
	static string[] seName = new string[]{
	"JI_010",
	"JI_011",
	"JI_012",
	"JI_013",
	"JI_014",
	"JI_015",
	"SE_022",
	"SE_023",
	"SE_024",
	"SE_025",
	"SE_026",
	"SE_027",
	"SE_030",
	"SE_032",
	"SE_033",
	"SE_034",
	"SE_035",
	"SE_036",
	"SE_037",
	"SE_038",
	"SE_040",
	"SE_042",
	"SE_042_1",
	"SE_042_2",
	"SE_042_3",
	"SE_042_4",
	"SE_042_5",
	"SE_043",
	"SE_044",
	"SE_045",
	"SE_045_1",
	"SE_045_2",
	"SE_045_3",
	"SE_045_4",
	"SE_045_5",
	"SE_045_6",
	"SE_045_7",
	"SE_045_8",
	"SE_046",
	"SE_047",
	"SE_048",
	"SE_049",
	"SE_050",
	"SE_051",
	"SE_051_1",
	"SE_051_2",
	"SE_051_3",
	"SE_051_4",
	"SE_052",
	"SE_053",
	"SE_054",
	"SE_055",
	"SE_056",
	"SE_057",
	"SE_058",
	"SE_059",
	"SE_060",
	"SE_061",
	"SE_062",
	"SE_063",
	"SE_064",
	"SE_065",
	"SE_066",
	"SE_067",
	"SE_068",
	"SE_069",
	"SE_070",
	"SE_071",
	"SE_072",
	"SE_073",
	"SE_074",
	"SE_075",
	"SE_076",
	"SE_077",
	"SE_078",
	"SE_093",
	"SE_096",
	"SE_099",
	"SE_102",
	"SE_105",
	"SE_108",
	"SE_111",
	"SE_112",
	"SE_113",
	"SE_114",
	"SE_116",
	"SE_119",
	"SE_120",
	"SE_121",
	"SE_122",
	"SE_123",
	"SE_124",
	"SE_129",
	"SE_130",
	"SE_133",
	"SE_134",
	"SE_142",
	"SE_143",
	"SE_144",
	"SE_146",
	"SE_149",
	"SE_152",
	"SE_152_2",
	"SE_152_3",
	"SE_155",
	"SE_159",
	"SE_171",
	"SE_172",
	"SE_173",};
	
	/// <summary>
	/// MAX sizes SoundDataSE and is the upper bound checked in SoundPlayOnce.
	/// </summary>
	public enum SOUND_LIST_SE {
		JI_010,
		JI_011,
		JI_012,
		JI_013,
		JI_014,
		JI_015,
		SE_022,
		SE_023,
		SE_024,
		SE_025,
		SE_026,
		SE_027,
		SE_030,
		SE_032,
		SE_033,
		SE_034,
		SE_035,
		SE_036,
		SE_037,
		SE_038,
		SE_040,
		SE_042,
		SE_042_1,
		SE_042_2,
		SE_042_3,
		SE_042_4,
		SE_042_5,
		SE_043,
		SE_044,
		SE_045,
		SE_045_1,
		SE_045_2,
		SE_045_3,
		SE_045_4,
		SE_045_5,
		SE_045_6,
		SE_045_7,
		SE_045_8,
		SE_046,
		SE_047,
		SE_048,
		SE_049,
		SE_050,
		SE_051,
		SE_051_1,
		SE_051_2,
		SE_051_3,
		SE_051_4,
		SE_052,
		SE_053,
		SE_054,
		SE_055,
		SE_056,
		SE_057,
		SE_058,
		SE_059,
		SE_060,
		SE_061,
		SE_062,
		SE_063,
		SE_064,
		SE_065,
		SE_066,
		SE_067,
		SE_068,
		SE_069,
		SE_070,
		SE_071,
		SE_072,
		SE_073,
		SE_074,
		SE_075,
		SE_076,
		SE_077,
		SE_078,
		SE_093,
		SE_096,
		SE_099,
		SE_102,
		SE_105,
		SE_108,
		SE_111,
		SE_112,
		SE_113,
		SE_114,
		SE_116,
		SE_119,
		SE_120,
		SE_121,
		SE_122,
		SE_123,
		SE_124,
		SE_129,
		SE_130,
		SE_133,
		SE_134,
		SE_142,
		SE_143,
		SE_144,
		SE_146,
		SE_149,
		SE_152,
		SE_152_2,
		SE_152_3,
		SE_155,
		SE_159,
		SE_171,
		SE_172,
		SE_173,
		MAX,
	};
	
	/// <summary>
	/// A slot that is already non-null is used as is; an empty slot is filled on first play.
	/// </summary>
	public AudioClip[] SoundDataBGM = new AudioClip[(int)SOUND_LIST_BGM.MAX];
	public AudioClip[] SoundDataSE = new AudioClip[(int)SOUND_LIST_SE.MAX];
	
	void Awake()
	{
		// Reusing an existing SoundRoot lets several SoundControl instances parent their sounds
		// under one object.
		SoundObject = GameObject.Find("SoundRoot");
		if (SoundObject == null) {
			SoundObject = new GameObject("SoundRoot");
		}
		
		objBGM = new GameObject("BGM");
		asBGM = objBGM.gameObject.AddComponent<AudioSource>();
		objBGM.transform.parent = SoundObject.transform;
	}
	
	public void SoundPlayOnce(SOUND_LIST_SE index, float delay = 0f, float Vol = 1f)
	{
		if( !Share.get().save.seFlg )
		{
			return;
		}

		// MAX itself, or anything above it, plays nothing.
		if (index < SOUND_LIST_SE.MAX) {
			AudioClip aClip = SoundDataSE[(int)index];
			
			if( aClip == null )
			{
				// If soundData is null the clip stays null, nothing plays, and the slot stays
				// empty so a later call tries the load again.
				if( Share.get().dataTableManager.soundData != null )
				{
					aClip = (AudioClip)Share.get().dataTableManager.soundData.Load(seName[(int)index]);
					SoundDataSE[(int)index] = aClip;
				}
			}
			
			if (aClip != null) {
				GameObject go = new GameObject(aClip.name);
				
				AudioSource newAudioSource = go.gameObject.AddComponent<AudioSource>();
				newAudioSource.clip = aClip;
				
				newAudioSource.volume = Vol;
				
				// With a delay of 2, PlayDelayed starts the clip 2 seconds later.
				if (delay == 0f) {
					newAudioSource.Play();
				} else {
					newAudioSource.PlayDelayed(delay);
				}

				go.transform.parent = SoundObject.transform;
				// The object is destroyed after the delay plus the clip's length in seconds, for
				// example 1.5 for a 1.5 s clip with no delay.
				Destroy(go, delay + aClip.length);
			}
		}
	}
	
	public void SoundPlayBGM(SOUND_LIST_BGM index, float delay = 0f)
	{
		if( !Share.get().save.bgmFlg )
		{
			return;
		}
		
		if (index < SOUND_LIST_BGM.MAX) {
			AudioClip aClip = SoundDataBGM[(int)index];
			
			if( aClip == null )
			{
				if( Share.get().dataTableManager.soundData != null )
				{
					aClip = (AudioClip)Share.get().dataTableManager.soundData.Load(bgmName[(int)index]);
					SoundDataBGM[(int)index] = aClip;
				}
			}
			
			if (aClip != null) {
				// The one shared source is reused, so starting a track ends the previous one and
				// only one BGM plays at a time.
				asBGM.Stop();			
				asBGM.clip = aClip;
				asBGM.loop = true;				
				if (delay == 0f) {
					asBGM.Play();
				} else {
					asBGM.PlayDelayed(delay);
				}
				objBGM.transform.parent = SoundObject.transform;

			}
		}
	}
	
	public void SoundPStopBGM()
	{
		// Stop, pause and resume are skipped while bgmFlg is off.
		if( !Share.get().save.bgmFlg )
		{
			return;
		}
		asBGM.Stop();
	}
	
	public void SoundPauseBGM()
	{
		if( !Share.get().save.bgmFlg )
		{
			return;
		}
		asBGM.Pause();
	}
	
	public void SoundResumeBGM()
	{
		if( !Share.get().save.bgmFlg )
		{
			return;
		}
		// Play on a paused source continues from where it paused; on a stopped source it starts
		// the clip from the beginning.
		asBGM.Play();
	}
}
