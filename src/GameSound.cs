/*
 * Plays looping background music and keeps the sound on/off choices in PlayerPrefs, mirrored into
 * GameSetting flags. Start keeps its object across scene loads and stores the instance in a static
 * field. The static methods act on that instance, so until Start runs they can only unload assets
 * or show a tip. setAudioPlay picks a track from a game state and reloads only when the track
 * differs from currentPath. setBackgroundAudioSouce updates currentPath whenever music is opened
 * or closed.
 */
using UnityEngine;

public class GameSound : MonoBehaviour {

    public const string mainbackPath = "sound/main_back";
    public const string zzbackPath = "sound/zz_pk";
    public const int S_OPEN = 0;//缺省0开启
    public const int S_CLOSE = 1;
    public const string S_TAG_BACK = "soundback";
    public const string S_TAG_EFF = "soundeff";

    private static GameSound mGameSound;
    /// <summary>
    /// Holds the path of the clip now loaded, or is empty after music is closed, so the next
    /// setAudioPlay always reloads.
    /// </summary>
    private static string currentPath = mainbackPath;

    void Start()
    {
        DontDestroyOnLoad(gameObject);//跨场景对象
        mGameSound = this;
        //背景
        int sb = getSoundBackground();
        int se = getSoundEffict();
        GameSetting.isSoundBackOpen = sb == S_OPEN ? true : false;
        GameSetting.isSoundEffectOpen = se == S_OPEN ? true : false;
        setBackgroundAudioSouce(sb,mainbackPath);
        Debug.Log("   声音控制\t\t" + "GameSound\t" + "sback:"+sb+"      "+"seffect:"+se+"  \t\t"+"\tisSoundBackOpen:"+GameSetting.isSoundBackOpen+"  isSoundEffectOpen:"+GameSetting.isSoundEffectOpen);
    }
    //背景
    public static int getSoundBackground()
    {
        return PlayerPrefs.GetInt(S_TAG_BACK);
    }
    //音效
    public static int getSoundEffict()
    {
        return PlayerPrefs.GetInt(S_TAG_EFF);
    }

    public static void setDefault()
    {
        if (0 == getSoundBackground() && 0 == getSoundEffict())
        {
            PlayerPrefs.SetInt(S_TAG_BACK, S_OPEN);
            PlayerPrefs.SetInt(S_TAG_EFF, S_OPEN);
            PlayerPrefs.Save();
        }
    }
    //state 1关0开
    public void setSoundBackground(int state)
    {
        Debug.Log("背景音设置:" + state);
        PlayerPrefs.SetInt(S_TAG_BACK, state);
        setBackgroundAudioSouce(state, mainbackPath);
        GameSetting.isSoundBackOpen = state==S_OPEN?true:false;
        PlayerPrefs.Save();
    }
    public void setSoundEffict(int state)
    {
        Debug.Log("音效设置:" + state);
        PlayerPrefs.SetInt(S_TAG_EFF, state);
        // Turning effects on or off only updates the stored value and the flag; nothing is played
        // or stopped here.
        GameSetting.isSoundEffectOpen = state == S_OPEN ? true : false;
        PlayerPrefs.Save();
    }

    public static void setAudioPlay(int gamestate)
    {
        string audioPath = mainbackPath;//当前播放的背景音乐路径
        // Example: with gamestate 3 while main music plays, zzbackPath is picked and differs from
        // currentPath, so the old clip is unloaded and the new one loaded; any state not listed
        // keeps mainbackPath.
        if(gamestate == 1 || gamestate == 32 || gamestate == 16)
        {
            audioPath = mainbackPath;
        }
        else if(gamestate == 3 || gamestate == 2 || gamestate == 5)
        {//百战群雄,地图pk,定时pk
            audioPath = zzbackPath;
        }
        if (audioPath.Equals(currentPath)) { return; }//避免出现同音乐重复加载
        gcAudioClip();
        // This uses the stored preference, so when music is set to closed it unloads instead of
        // playing.
        setBackgroundAudioSouce(getSoundBackground(),audioPath);
    }
    //回收内存音频资源
    public static void gcAudioClip()
    {
        if (null != mGameSound)
        {
            AudioSource audioSource = mGameSound.gameObject.GetComponent<AudioSource>();
            if (null != audioSource)
            {
                // Clearing the clip drops the AudioSource's reference, so UnloadUnusedAssets can
                // release the clip.
                audioSource.mute = true;
                audioSource.clip = null;
            }
        }
        Resources.UnloadUnusedAssets();
    }

    //设置声音播放状态和资源地址
    private static void setBackgroundAudioSouce(int state,string path)
    {
		if(null != mGameSound)
		{
			// A state other than S_OPEN or S_CLOSE changes nothing.
			if(state == S_CLOSE)
			{
	            gcAudioClip();
	            currentPath = string.Empty;
	        }
	        else if (state == S_OPEN)
	        {
	            AudioSource audioSource = mGameSound.gameObject.GetComponent<AudioSource>();
	            if (null == audioSource) { audioSource = mGameSound.gameObject.AddComponent(typeof(AudioSource)) as AudioSource; }
	            currentPath = path;
	            AudioClip audioClip = Resources.Load(path, typeof(AudioClip)) as AudioClip;
	            audioSource.clip = audioClip;
	            audioSource.mute = false;
	            audioSource.loop = true;
	            audioSource.playOnAwake = true;
	            audioSource.volume = 0.4f;
	            audioSource.dopplerLevel = 0;
	            audioSource.minDistance = 0;
	            audioSource.maxDistance = 1;
	            audioSource.Play();
	        }
		}
		else{
			MainCityControl.showTips("setBackgroundAudioSouce.mGameSound = NULL 无法处理声音逻辑 state="+state);
		}
        
    }

    public static void loadSoundObject()
    {
        // Uses the same tag and prefab path as GameSetting.TAG_AUDIO_PLAYER and
        // PREFAB_PATH_AUDIOPLAYER, and creates an instance only when no tagged object is found.
        GameObject gameObject = GameObject.FindGameObjectWithTag("audioPlayer");
        if (null == gameObject)
        {
            GameObject obj = Resources.Load("comm/audioPlayer") as GameObject;
            gameObject = Object.Instantiate(obj) as GameObject;
            obj = null;
        }
    }

    
}
