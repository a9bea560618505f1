/*
 * Loads audio clips by key from the app's packaged assets, caches them, and plays them either as
 * one-shot effects or as background music. Effects go through Play and _Play, which fetch the clip
 * with GrabSound and wrap it in an AWrap. Update then ticks every AWrap and destroys the ones that
 * report dead. Music alternates between two sources: PlayBGM makes the other source the main one
 * and lets the old one fade, and _PlayBGM installs the clip only if no newer request has arrived.
 * When JunkBox holds keys, a track close to its end moves on to the next entry.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.iOS;

/// <summary>
/// Owns one persistent GameObject whose AudioSource plays a clip once. It holds back Play until the
/// clip data has loaded, and reports dead when playback finishes or a fade reaches silence.
/// </summary>
public class AWrap
{
	public bool dead;
	public bool fadeAway;
	
	private GameObject go;
	private AudioSource source;
	private float volume;
	private bool played;
	public AWrap(AudioClip clip, float _volume = 1, float pitch = 1, bool ignoreAL = false)
	{
		_volume = Mathf.Clamp01(_volume);
		dead = false;
		go = new GameObject("Audio: " + clip.name);
		GameObject.DontDestroyOnLoad(go);
		source = go.AddComponent<AudioSource>();
		source.clip = clip;
		source.volume = volume = _volume;
		source.pitch = pitch;
		source.loop = false;

		if (ignoreAL)
			source.ignoreListenerPause = true;

		if (source.clip.loadState == AudioDataLoadState.Loaded)
		{
			source.Play();
			played = true;
		}
	}
	public void Update()
	{
		if (played)
		{
			if (fadeAway)
			{
				source.volume = volume = Mathf.Clamp01(volume - Time.deltaTime * 2);
			}
			// A sound is never marked dead while the listener is paused, so paused sounds are
			// kept. A fade that reaches 0 volume ends the sound either way.
			dead = (!source.isPlaying && !AudioListener.pause) || volume == 0;
		}
		else
		{
			// Play is called once, on the first frame the clip is loaded.
			if (source.clip.loadState == AudioDataLoadState.Loaded)
			{
				source.Play();
				played = true;
			}
			dead = false;
		}
			
	}
	public void Destroy()
	{
		GameObject.Destroy(go);
	}
}

public class SoundManager : MonoBehaviour
{
	private AudioSource BGMSourceFade;
	public AudioSource BGMSourceMain;
	public AudioSource BGMSource1;
	public AudioSource BGMSource2;
	public static SoundManager Instance;

	/// <summary>
	/// Holds the key of the newest BGM request, so a load that finishes for an older key is
	/// ignored.
	/// </summary>
	static string latestBGMRequest = string.Empty;
	private bool killAllRequest = false;

	[HideInInspector] public string BGM_MENU = "BGM_MENU";
	[HideInInspector] public string BGM_GAME_1 = "BGM_GAME_1";
	[HideInInspector] public string BGM_GAME_2 = "BGM_GAME_2";

	public static List<string> JunkBox = new List<string>();
	private static int JunkBoxIndex = 0;

	[HideInInspector] public string ClipButtonClick = "ButtonClick";
	[HideInInspector] public string ClipCityComplete = "CityComplete";
	[HideInInspector] public string ClipClickAppear = "ClickAppear";
	[HideInInspector] public string ClipClickDown = "ClickDown";
	[HideInInspector] public string ClipClickUp = "ClickUp";
	[HideInInspector] public string ClipCombine = "Combine";
	[HideInInspector] public string ClipFire = "Fire";
	[HideInInspector] public string ClipGameOver = "GameOver";
	[HideInInspector] public string ClipLaugh = "Laugh";
	[HideInInspector] public string ClipShuffle = "Shuffle";
	[HideInInspector] public string ClipShuffle2 = "Shuffle2";
	[HideInInspector] public string ClipTrash = "Trash";
	[HideInInspector] public string ClipTutorialComplete = "TutorialComplete";
	[HideInInspector] public string ClipUFO = "UFO";
	[HideInInspector] public string ClipUndo = "Undo";

	[HideInInspector] public string ClipCowMoo = "CowMoo";
	[HideInInspector] public string ClipDinoFire = "DinoFire";
	[HideInInspector] public string ClipDinoStomp = "DinoStomp";
	[HideInInspector] public string ClipMeteorStrike = "MeteorStrike";
	[HideInInspector] public string ClipMeteorFall = "MeteorFall";
	[HideInInspector] public string ClipPaperFlip = "PaperFlip";

	List<AWrap> aWraps = new List<AWrap>();
	
	static Dictionary<string, AudioClip> audioClips = new Dictionary<string, AudioClip>();
	static Dictionary<string, bool> loading = new Dictionary<string, bool>();
	public static void Play(string clip)
	{
		if (!PanelOptions.IsSFXEnable)
			return;

		if (Instance == null)
			return;
		Instance.StartCoroutine(Instance._Play(clip));
	}
	
	public class AudioClipHandler
	{
		public AudioClip clip;		
	}
	
	public IEnumerator _Play(string clip, float volume = 1, float pitch = 1, bool ignoreAL = false)
	{
		if (!MatchCitySettings.IsSoundOn ())
			yield break;
		
		AudioClipHandler handler = new AudioClipHandler();
		
		yield return StartCoroutine(GrabSound(clip, handler));

		// Every effect plays at 80% of the requested volume; for example, the default 1 becomes
		// 0.8.
		AWrap aWrap = new AWrap(handler.clip, volume*.8f, pitch, ignoreAL);
		aWraps.Add(aWrap);
	}

	static bool LoadedAllSFX = false;
	public void LoadAllSFX()
	{
		LoadedAllSFX = true;
	}
	public static void PlayJunkBox()
	{
		JunkBoxIndex = 0;
		// JunkBox must hold at least one key.
		PlayBGM(JunkBox[JunkBoxIndex]);
	}

	public static void  PlayBGM (string _BGM)
	{
		// Swaps roles: the current main becomes the fading source, and the other of BGMSource1 and
		// BGMSource2 becomes main. The new main stays silent and empty until its clip arrives.
		Instance.BGMSourceFade = Instance.BGMSourceMain;
		if (Instance.BGMSourceMain == Instance.BGMSource2)
			Instance.BGMSourceMain = Instance.BGMSource1;
		else
			Instance.BGMSourceMain = Instance.BGMSource2;
		
		Instance.BGMSourceMain.time = 0;
		Instance.BGMSourceMain.clip = null;
		Instance.BGMSourceMain.volume = 0;

		latestBGMRequest = _BGM;
		Instance.StartCoroutine(_PlayBGM(_BGM));
	}

	static IEnumerator _PlayBGM (string _BGM)
	{
		AudioClipHandler handler = new AudioClipHandler();
		yield return Instance.StartCoroutine(GrabSound(_BGM, handler));

		// If PlayBGM was called again during the load, this clip is dropped and the newer
		// coroutine installs its own.
		if (latestBGMRequest.Equals (_BGM)) {
			Instance.BGMSourceMain.clip = handler.clip;
			Instance.BGMSourceMain.volume = 1f;
			
			if (PanelOptions.IsBGMEnable)
			{
				Instance.BGMSourceMain.Play ();
			}
		}
		
		ScreenHider.Show ();
	}
	
	public static IEnumerator GrabSound(string key, AudioClipHandler source = null)
	{
		// Concurrent requests for one key share a single download. The first request marks the key
		// as loading and fetches it, and later requests poll every 0.05 s until the cache holds
		// the clip.
		if (!audioClips.ContainsKey(key))
		{
			if (!loading.ContainsKey (key))
			{
				loading.Add(key, true);
				
				string path = Application.dataPath;
				path = System.IO.Path.Combine(path, "StreamingAssets");
				path = "jar:file://" + Application.dataPath + "!/assets/";
				path = System.IO.Path.Combine(path, "Audio");
				// Keys that start with "BGM_" resolve to the BGM folder as .mp3, and all other
				// keys resolve to SFX as .wav; for example, "Fire" becomes Audio/SFX/Fire.wav.
				path = System.IO.Path.Combine(path, key.StartsWith("BGM_") ? "BGM" : "SFX");
				path = System.IO.Path.Combine(path, key + (key.StartsWith("BGM_") ? ".mp3" : ".wav"));
				WWW www = new WWW(path);
				www.threadPriority = ThreadPriority.Low;
				yield return www;

				AudioClip clip = www.GetAudioClip(false);
				yield return clip;

				audioClips.Add(key, clip);
				loading.Remove(key);
			}
			else
			{
				while (audioClips.ContainsKey(key) == false)
				{
					yield return new WaitForSeconds(.05f);
				}
			}
		}

		if (source != null)
		{
			source.clip = audioClips[key];			
		}
	}
	
	public void Awake()
	{
		DontDestroyOnLoad(this.gameObject);
		Instance = this;
	}
	
	// Use this for initialization
	public void Start () {
		Debug.Log( "Facebook's Init() called");
		StartCoroutine(PostInstallEvent.LogLogin());
	}
	
	public void KillAllRequest()
	{
		killAllRequest = true;
	}
	
	public void KillAll()
	{
		killAllRequest = false;
		for(int i = 0; i < aWraps.Count; ++i)
		{
			aWraps[i].fadeAway = true;
		}
	}
	
	// Update is called once per frame
	public void Update ()
	{
		if (PanelOptions.IsBGMEnable && BGMSourceMain.clip && (BGMSourceMain.time > BGMSourceMain.clip.length -3) && JunkBox.Count > 0)
		{
			// This fires in the last three seconds of a track. The new main holds no clip until
			// its load completes, so the check does not fire again in the meantime. With three
			// entries the index cycles 0, 1, 2, 0.
			JunkBoxIndex = (JunkBoxIndex+1) % JunkBox.Count;
			PlayBGM(JunkBox[JunkBoxIndex]);
		}
		if (BGMSourceFade != null)
		{
			// Volume drops by one unit per second, so a full-volume track fades out in about a
			// second.
			BGMSourceFade.volume -= Time.deltaTime;
		}
		
		// KillAllRequest only sets this flag, so the fade-out starts on the next Update.
		if (killAllRequest)
		{
			KillAll ();
		}
		
		for(int i = 0; i < aWraps.Count; ++i)
		{
			aWraps[i].Update ();
			
			if (aWraps[i].dead)
			{
				aWraps[i].Destroy();
				
				// Decrementing i after removal keeps the element that shifts into slot i from
				// being skipped.
				aWraps.RemoveAt(i--);
			}
		}
		
		if (PanelOptions.IsBGMEnable && BGMSourceMain.clip != null && !BGMSourceMain.isPlaying)
		{
			BGMSourceMain.Play ();
		}

		if (((!PanelOptions.IsBGMEnable) && (BGMSource1.clip != null)) && (BGMSource1.isPlaying == true))
			BGMSource1.Pause ();

		if (((!PanelOptions.IsBGMEnable) && (BGMSource2.clip != null)) && (BGMSource2.isPlaying == true))
			BGMSource2.Pause ();
	}	

	public void Pause()
	{
		AudioListener.pause = true;
	}
	
	public void Resume()
	{
		AudioListener.pause = false;
	}
}
