/*
 * Owns one AudioChannel per configured AudioSource and turns clip names into Resources paths
 * before handing them to a channel. The PlaySequence overloads fill in defaults (main channel, no
 * callback, MainNav.currentLanguage) and funnel into the AudioClipInfo version. That version
 * builds paths of the form Voiceover/<scene folder>/<language folder>/<name>, leaving out the
 * language folder for scenes listed in foldersNoLanguage. Effect events from several scripts are
 * routed to the FX channel, and Update polls every channel.
 */
using UnityEngine;
using System;

public class AudioManager : MonoBehaviour {
	
	
	/// <summary>
	/// One entry per scene, indexed by scene number minus one; clipNames lists the clips that have
	/// an English-Ashkenazi recording for that scene.
	/// </summary>
	[System.Serializable]
    public class HasAshkenaziSceneClass
    {
	    public string[] clipNames;
    }
	// Index in audioSources is the channel number    
	public static int CHANNEL_MAIN = 0;
	public static int CHANNEL_AUX = 1;
	public static int CHANNEL_MUSIC = 2;
	public static int CHANNEL_FX = 3;
	
	public HasAshkenaziSceneClass[] HasAshkenaziScenes;	
	public string[] sceneFolderNames;	
	public AudioSource[] audioSources;
	/// <summary>
	/// Scene numbers whose clips sit directly under the scene folder, with no language subfolder.
	/// </summary>
	public int[] foldersNoLanguage;
	
    private AudioChannel[] audioChannels;
    
    
    private bool MUTE = false;
			
	void Awake () {	
	  // Channels are built in Awake so they exist before Start methods subscribe handlers or call
	  // PlaySequence.
	  audioChannels = new AudioChannel[this.audioSources.Length];
	  for(int i = 0; i < this.audioSources.Length; i++)
	  {
	  	audioChannels[i] = new AudioChannel(audioSources[i],i);
	  	if(MUTE)
	  	  audioSources[i].volume = 0;
	  }
	}
	
	void Start()
	{	    
	  // Each subscription is removed in OnDestroy; otherwise the static events would keep calling
	  // a destroyed manager.
	  MainMenuScript.OnAudioEvent += playEffect;	
	  Scene2Nav.OnAudioEvent += playEffect;	
	  Scene3Nav.OnAudioEvent += playEffect;	
	  Scene4Nav.OnAudioEvent += playEffect;
	  CoinHolderScript.OnAudioEvent += playEffect;	  
	  StartButtonScript.OnAudioEvent += playEffect;	  	
	}
	
	void OnDestroy()
	{
	  MainMenuScript.OnAudioEvent -= playEffect;
	  Scene2Nav.OnAudioEvent -= playEffect;
	  Scene3Nav.OnAudioEvent -= playEffect;
	  Scene4Nav.OnAudioEvent -= playEffect;
	  CoinHolderScript.OnAudioEvent -= playEffect;
	  StartButtonScript.OnAudioEvent -= playEffect;
	}
	
	private void playEffect(string clipName)
	{     	
		// Scene number 13 selects sceneFolderNames[12] for every effect, and each effect replaces
		// whatever the FX channel was playing.
		PlaySequence(new string[]{clipName}, 13, AudioManager.CHANNEL_FX);
	}
	
	/// <summary>
	/// Channels are stopped by index, so music keeps playing only if its source sits at index
	/// CHANNEL_MUSIC.
	/// </summary>
	public void StopAllSequencesExceptMusic()
	{
		for(int i = 0; i < this.audioChannels.Length; i++)
		{
			if(i != AudioManager.CHANNEL_MUSIC)
			{
				this.StopSequence(i);
			}
		}
	}
	public void StopSequence()
	{
       this.audioChannels[CHANNEL_MAIN].StopSequence();
    }
    
    
    public void StopSequence(int channel)
	{
       this.audioChannels[channel].StopSequence();
    }
    
    // Plays a sequence of audio clips (channel 0)
	public void PlaySequence(string[] clipNames, int sceneNumber)
	{
	   this.PlaySequence(clipNames, sceneNumber, CHANNEL_MAIN, null);
	} 
	
	
	// Plays a sequence of audio clips
	public void PlaySequence(string[] clipNames, int sceneNumber, int channel)
	{
	   this.PlaySequence(clipNames, sceneNumber, channel, null);
	}
	
	// Plays a sequence of audio clips (channel 0)
	public void PlaySequence(string[] clipNames, int sceneNumber, System.Action _onSequenceComplete)
	{
	   this.PlaySequence(clipNames, sceneNumber, CHANNEL_MAIN, _onSequenceComplete);
	}    	
	
	public void PlaySequence(string[] clipNames, int sceneNumber, int channel, System.Action _onSequenceComplete)
	{    	
	   this.PlaySequence(clipNames, sceneNumber, channel,  _onSequenceComplete, MainNav.currentLanguage);    
	}
	
	
	public void PlaySequence(string[] clipNames, int sceneNumber, int channel, System.Action _onSequenceComplete, int targetLanguage)
	{    	
		int i;
		AudioClipInfo[] infos = new AudioClipInfo[clipNames.Length];
		for(i = 0; i < clipNames.Length; i++)
		{
		    infos[i] = this.getClipInfo(clipNames[i], sceneNumber);
		}
		
		
		
		
	   this.PlaySequence(infos, channel, _onSequenceComplete, targetLanguage);    
	}
	
	
	public AudioClipInfo getClipInfo(string clipName, int sceneNumber)
	{
		AudioClipInfo info = new AudioClipInfo();
		info.name = clipName;
		info.sceneNumber = sceneNumber;
		return info;     
	}
	
	public void PlaySequence(AudioClipInfo[] clips)
	{
	   this.PlaySequence(clips, CHANNEL_MAIN, null);
	}
	
	
	// Plays a sequence of audio clips (channel 0)
	public void PlaySequence(AudioClipInfo[] clips, System.Action _onSequenceComplete)
	{
	   this.PlaySequence(clips, CHANNEL_MAIN, _onSequenceComplete);
	}   
	
	
	public void PlaySequence(AudioClipInfo[] clips, int channelIndex, System.Action _onSequenceComplete)
	{    	
	   this.PlaySequence(clips, channelIndex,  _onSequenceComplete, MainNav.currentLanguage);    
    
	}
	
	
	public void PlaySequence(AudioClipInfo[] clips, int channelIndex, System.Action _onSequenceComplete, int targetLanguage)
	{    	
		
		// An out-of-range channelIndex throws here, before any path is built.
		AudioChannel channel = this.audioChannels[channelIndex];
		string[] clipNames = new string[clips.Length];
		AudioClipInfo clip;
		int i;
		for(i = 0; i < clips.Length; i++)
		{
			
		    clip = clips[i];
		    clipNames[i] = this.getClipName(clip.name, clip.sceneNumber, targetLanguage);
		    
		}
		// The channel stops its current sequence first, so the previous onSequenceComplete is
		// dropped without being called.
		channel.PlaySequence(clipNames, _onSequenceComplete);    
	}
	
	private string getClipName(string clipName, int sceneNumber, int targetLanguage)
	{
		
		
		string languageFolder = String.Empty;
		
		// Array.IndexOf returns -1 when sceneNumber is not listed. Scene numbers start at 1: scene
		// 3 with Hebrew and clip "intro" gives Voiceover/<sceneFolderNames[2]>/Hebrew/intro.
		if(Array.IndexOf(this.foldersNoLanguage, sceneNumber) == -1){
			switch(this.getTargetLanguageForClip(clipName, sceneNumber, targetLanguage))
		    {
			   case MainNav.LANGUAGE_ENGLISH_ASHKENAZI:
			       {
				       languageFolder = "English-Ashkenazi";
				       
				   }
			       break;
			   case MainNav.LANGUAGE_ENGLISH_SEFARDI:
			       {
			           languageFolder = "English-Sephardi";			          
			       }
			       break;
			   case MainNav.LANGUAGE_HEBREW:
			       {
			           languageFolder = "Hebrew";				       
			       }
			       break;
			   default:
			       break;
			
			}
			clipName = "Voiceover/" +  this.sceneFolderNames[sceneNumber-1] + "/" + languageFolder + "/"+ clipName;
		}else{
			clipName = "Voiceover/" +  this.sceneFolderNames[sceneNumber-1] + "/" + clipName;
		}
		return clipName;
	}
	
	private int getTargetLanguageForClip(string clipName, int sceneNumber, int targetLanguage)
	{
		// Ashkenazi falls back to Sephardi for any clip not listed for that scene; other languages
		// pass through unchanged.
		if(targetLanguage == MainNav.LANGUAGE_ENGLISH_ASHKENAZI && Array.IndexOf(this.HasAshkenaziScenes[sceneNumber-1].clipNames, clipName) == - 1)
		   targetLanguage = MainNav.LANGUAGE_ENGLISH_SEFARDI;
		
		return targetLanguage;
	}
	
	
    void Update () 
    { 
	    // A channel only advances or reports progress when it is polled here, once per frame.
	    for(int i = 0; i < this.audioChannels.Length; i++)
	    {
		   this.audioChannels[i].update();	
	    }
    }
}
