using UnityEngine;

/// <summary>
/// Menu sound (Share.scSoundmenu), modelled on SoundControl: one looping BGM source and a
/// short-lived source per effect. Clips come from the sound bundle under the enum member's name.
/// </summary>
public class SoundControl_menu : MonoBehaviour
{
	public enum SOUND_LIST_BGM {
		NO_002,		// ガチャ
		NO_003,		// メニュー
		NO_004,
		/// <summary>MAX must stay last; it sizes SoundDataBGM.</summary>
		MAX,
	};

	public enum SOUND_LIST_SE {
		NO_004, NO_005, NO_006, NO_007, NO_008, NO_009, NO_010, NO_011, NO_012, NO_013,
		NO_014, NO_015, NO_016, NO_017, NO_018, NO_019, NO_020, NO_021, NO_022, NO_023,
		NO_024, NO_025, NO_026, NO_027, NO_028, NO_029,
		/// <summary>MAX must stay last; it sizes SoundDataSE.</summary>
		MAX,
	};

	public AudioClip[] SoundDataBGM = new AudioClip[(int)SOUND_LIST_BGM.MAX];
	public AudioClip[] SoundDataSE = new AudioClip[(int)SOUND_LIST_SE.MAX];

	GameObject SoundObject;
	GameObject objBGM;
	AudioSource asBGM;

	void Awake()
	{
		SoundObject = new GameObject("SoundRootMenu");
		SoundObject.transform.parent = transform;
		objBGM = new GameObject("BGM");
		asBGM = objBGM.AddComponent<AudioSource>();
		objBGM.transform.parent = SoundObject.transform;
	}

	// 未ロードならサウンドバンドルから読む.
	private AudioClip load(AudioClip[] data, int index, string name)
	{
		if (data[index] == null && Share.get().dataTableManager.soundData != null) {
			data[index] = (AudioClip)Share.get().dataTableManager.soundData.Load(name);
		}
		return data[index];
	}

	public void SoundPlayOnce(SOUND_LIST_SE index, float Vol = 1f)
	{
		if (!Share.get().save.seFlg || index >= SOUND_LIST_SE.MAX) {
			return;
		}
		AudioClip aClip = load(SoundDataSE, (int)index, index.ToString());
		if (aClip != null) {
			GameObject go = new GameObject(aClip.name);
			AudioSource source = go.AddComponent<AudioSource>();
			source.clip = aClip;
			source.volume = Vol;
			source.Play();
			go.transform.parent = SoundObject.transform;
			Destroy(go, aClip.length);
		}
	}

	public void SoundPlayBGM(SOUND_LIST_BGM index)
	{
		if (!Share.get().save.bgmFlg || index >= SOUND_LIST_BGM.MAX) {
			return;
		}
		AudioClip aClip = load(SoundDataBGM, (int)index, index.ToString());
		if (aClip != null) {
			asBGM.Stop();
			asBGM.clip = aClip;
			asBGM.loop = true;
			asBGM.Play();
		}
	}

	public void SoundPStopBGM()
	{
		// SoundControl同様、BGMオフ時は何もしない
		if (!Share.get().save.bgmFlg) {
			return;
		}
		asBGM.Stop();
	}
}
