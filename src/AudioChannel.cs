/*
 * Plays a list of clip resource paths one after another on a single AudioSource, loading each with
 * Resources.Load just before it plays and unloading it once stopped. PlaySequence resets the
 * channel and starts the first clip. The owner must then call update each frame: it moves to the
 * next clip once the source stops, and while playing it raises playbackUpdate with the playhead.
 * When the index passes the end, onSequenceComplete runs.
 */
using UnityEngine;
using System;

public class AudioChannel  : MonoBehaviour {
		
		public AudioSource source;
		public AudioClip currentClip;
		public string[] currentSequence;
		public int currentIndex;
		public System.Action onSequenceComplete;
		public bool startedPlayingClip;
		/// <summary>
		/// Static and shared by every channel, so subscribers tell channels apart by the int
		/// argument.
		/// </summary>
		public static event Action<float, int> playbackUpdate;
		private int channelIndex;
		
		public AudioChannel(AudioSource _source, int _channelIndex)
		{
			source = _source;
			channelIndex = _channelIndex;		
			currentClip = null;
			currentSequence = null;
			currentIndex = 0;
		    onSequenceComplete = null;
		    startedPlayingClip = false;
		}
		
		
		
		public void update()
		{
		   // Only a clip this channel started counts, so a source that is no longer playing means
		   // that clip has finished.
		   if(startedPlayingClip && source.clip != null){
		   if(!source.isPlaying)
		     this.NextClipInSequence();
		   else
		   {
		   	  if(playbackUpdate != null)
		   	    playbackUpdate(((float)source.timeSamples)/((float)source.clip.frequency),channelIndex);
		   }     
		   }
		}
		
		
		void PlayCurrentClip()
        {
        	StopCurrentClip();		    	    	
        	this.currentClip = Resources.Load(currentSequence[currentIndex]) as AudioClip;        	
	       	if (this.currentClip == null)
	       	{
		      Debug.Log("NULL CLIP: " + currentSequence[currentIndex]);
		      // A name that fails to load recurses into NextClipInSequence, so a run of missing
		      // names is skipped within one call.
		      this.NextClipInSequence();
	       	}
	       	else{
		      source.clip = this.currentClip;
		      source.Play();
		      this.startedPlayingClip = true;
	       	}
        }
       
         
        
       
        
        void StopCurrentClip()
        {                    	
			this.startedPlayingClip = false;
        	if(source.clip != null){
	            if (source.isPlaying)
	            {
	  	      	    source.Stop();
	            }            
	  	        source.clip = null;
            }
            if (this.currentClip != null)
            {
                Resources.UnloadAsset(this.currentClip);
                this.currentClip = null;
            }
        }
        
        
        void NextClipInSequence()
        {
        	StopCurrentClip();		    	
	        // Pre-increment moves the index past the clip just stopped before the bounds check.
	        if (++this.currentIndex < this.currentSequence.Length)
	        {	     	
	            this.PlayCurrentClip();
	        }
	        else    
	        {
                this.internalSequenceComplete();
            }
        }
        
        void internalSequenceComplete()
	    {
	        if (this.onSequenceComplete != null)
	        {
                this.onSequenceComplete();
            }
	    }
        	
        
	    public void StopSequence()
	    {
	    	this.StopCurrentClip();
	        this.currentIndex = 0;
	        this.currentSequence = null;
	        this.onSequenceComplete = null;
	    }
	    
	    
        // Plays a sequence of audio clips
	    public void PlaySequence(string[] newSequence, System.Action _onSequenceComplete)
	    {
	        this.StopSequence();
	        this.currentSequence = newSequence;
	        this.onSequenceComplete = _onSequenceComplete;
	        this.PlayCurrentClip();
	    }	    
}
