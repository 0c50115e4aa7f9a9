/*
 * Plays a music loop, effects, collision effects and the engine through AudioSources that are
 * either assigned or added to the Main Camera on first use, loading clips by name from a Sounds
 * folder under Resources. Requests only set fields and flags; Update advances the fades each frame
 * and, when no fade or mute is active, rewrites each source's volume from the static manager
 * volumes. A new music loop is queued by fading the old one out, after which Update starts it and
 * fades it in.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	public AudioSource loopAudioSource;
	public AudioSource fxAudioSource;
	public AudioSource fxCollisionAudioSource;
	public AudioSource engineAudioSource;
	/// <summary>
	/// Shared by every instance; SetSoundState sets them, and Update copies them onto the sources
	/// on every idle frame.
	/// </summary>
	public static float managerFxVolume;
	public static float managerEngineVolume;
	public static float managerSoundVolume;
	public float fadeInTime;
	public float fadeOutTime;
	
	bool fadeOutLoop;
	bool fadeIn;
	
	/// <summary>
	/// Last clip loaded by any Add method; StartLoopSound plays this, so an Add call made while a
	/// loop is fading out changes which clip starts next.
	/// </summary>
	Object soundName;
	float maxVolume;
	bool fadeOutComplete;
	bool startNewLoop;
	bool stopAllSounds;
	public static bool soundOn;
	bool fadeOutFx;
	bool fadeOutEngine;
	
	public static void SetSoundState()
	{
		
		// Starts false, so the first call turns sound on and each further call flips it.
		soundOn = !soundOn;
		
		if(soundOn)
		{
			managerFxVolume = 0.5f;
			
			managerSoundVolume = 0.4f;
			
			managerEngineVolume = 0.3f;
		}
		else
		{
			managerFxVolume = 0.0f;
			
			managerSoundVolume = 0.0f;
			
			managerEngineVolume = 0.0f;
		}
	}
	
	// Use this for initialization
	void Start () {
		// Toggles the shared state rather than setting it, so every SoundManager that starts flips
		// sound again; both fade times are then fixed, replacing any inspector values.
		SetSoundState();
		//increment to change speed of sound change
		fadeInTime = 5.0f;
		fadeOutTime = 1.0f;
	}
	
	// Update is called once per frame
	void Update () {

		if(fadeOutLoop)
		{
			FadeOutSound(loopAudioSource, fadeOutTime);
		}

		if (fadeOutFx)
		{
			FadeOutSound(fxAudioSource,fadeOutTime);
		}

		if(fadeOutEngine)
		{
			FadeOutSound(engineAudioSource,fadeOutTime);
		}
		
		if(fadeIn)
		{
			FadeInSound(loopAudioSource, fadeInTime);
		}
		
		// fadeOutComplete is set by whichever of the three fades finishes, startNewLoop only by
		// AddLoopSound; when both hold, the queued clip starts at the 0 volume FadeOutSound left
		// and fades in.
		if(fadeOutComplete && startNewLoop)
		{
			fadeOutComplete = false;
			startNewLoop = false;
			fadeIn = true;
			StartLoopSound();
		}

		// With no fade or mute active this runs every frame, so a volume set directly by an Add or
		// play method lasts at most until the next idle frame.
		if(!fadeIn && !fadeOutLoop && !stopAllSounds && !fadeOutFx && !fadeOutEngine)
		{
			if(fxAudioSource)
				fxAudioSource.volume = managerFxVolume;
			if(engineAudioSource)
				engineAudioSource.volume = managerEngineVolume;
			if(loopAudioSource)
				loopAudioSource.volume = managerSoundVolume;
		}
	}
	
	
	/// <summary>
	/// With folderName "Sounds" the path is Sounds/name under a Resources folder, and an empty
	/// folder name loads from the Resources root; a missing clip comes back as null from
	/// Resources.Load.
	/// </summary>
	public Object LoadSoundByName(string soundName, string folderName = "")
	{
		Object soundGetLoaded = null;
		if(folderName == string.Empty)
		{
			try
			{
				//load the sound from the Resources folder
				soundGetLoaded = Resources.Load(soundName, typeof(AudioClip));
			}
			catch
			{
				Debug.Log("Error loading " + soundName);
			}
		}
		else
		{
			try
			{
				//load it from the specified folder
				soundGetLoaded = Resources.Load(folderName + "/" + soundName, typeof(AudioClip));
			}
			catch
			{
				Debug.Log("Error loading texture " + soundName + " in folder " + folderName);
			}
		}
		
		return soundGetLoaded;
	}
	
	public void AddLoopSound(string sound, bool _fadeIn = true, float _maxVolume = 1.0f, bool loop = true)
	{
		try{
			soundName = LoadSoundByName(sound, "Sounds");
		
			maxVolume = _maxVolume;
			
			if(loopAudioSource == null)
			{
				loopAudioSource = GameObject.Find("Main Camera").AddComponent<AudioSource>();
				loopAudioSource.playOnAwake = false;
			}
		
				
			if(!stopAllSounds)
				loopAudioSource.volume = _maxVolume * managerSoundVolume;
				
			if(!_fadeIn)
			{
				StartLoopSound(loop);
				return;
			}
				
			// If music is already playing, the new clip waits in soundName while the old loop
			// fades out and Update starts it; otherwise it starts now at volume 1, which already
			// exceeds the fade target, so FadeInSound ends next frame and Update sets
			// managerSoundVolume.
			if(loopAudioSource.isPlaying)
			{
				fadeOutLoop = true;
				fadeOutComplete = false;
				startNewLoop = true;
				
			}
			else
			{
				loopAudioSource.volume = 1.0f;
				fadeIn = true;
				StartLoopSound(loop);
			}
		}
		catch{
			Debug.Log("something is wrong with " + sound);
		}
	}

	public void AddEngineSound(string sound , bool loop = true)
	{
		try{
			soundName = LoadSoundByName(sound, "Sounds");
			
			if(engineAudioSource == null)
			{
				engineAudioSource = GameObject.Find("Main Camera").AddComponent<AudioSource>();
			}
			// No volume is set here; Update gives the engine source managerEngineVolume on its
			// next idle frame.
			engineAudioSource.clip = (AudioClip)soundName;
			engineAudioSource.loop = loop;
			engineAudioSource.playOnAwake = true;
			
			engineAudioSource.Play();
		}
		catch{
			Debug.Log("something is wrong with " + sound);
		}
	}

	public void AddFxSound(string sound, bool loop = false, float _maxVolume = 1.0f)
	{
		try{
			soundName = LoadSoundByName(sound, "Sounds");
			
			if(fxAudioSource == null)
			{
				fxAudioSource = GameObject.Find("Main Camera").AddComponent<AudioSource>();
			}
			fxAudioSource.clip = (AudioClip)soundName;
			fxAudioSource.volume = 0;
			fxAudioSource.loop = loop;
			// Scaled by the music volume; Update replaces it with managerFxVolume on the next
			// frame with no fade active.
			fxAudioSource.volume = _maxVolume * managerSoundVolume;
			fxAudioSource.Play();
		}
		catch{
		}
	}

	public void AddFxCollisionSound(string sound, bool loop = true, float _maxVolume = 1.0f)
	{
		try{
			soundName = LoadSoundByName(sound, "Sounds");
			
			if(fxCollisionAudioSource == null)
			{
				fxCollisionAudioSource = GameObject.Find("Main Camera").AddComponent<AudioSource>();
			}
			// Update never touches this source, so its volume stays at _maxVolume times
			// managerSoundVolume and the mute, fade and StopAllSounds methods leave it playing;
			// stopFxCollisionSounds pauses it.
			fxCollisionAudioSource.clip = (AudioClip)soundName;
			fxCollisionAudioSource.volume = 0;
			fxCollisionAudioSource.loop = loop;
			fxCollisionAudioSource.volume = _maxVolume * managerSoundVolume;
			fxCollisionAudioSource.Play();
		}
		catch{
		}
	}
	
	void StartLoopSound(bool loop = true)
	{	
		loopAudioSource.clip = (AudioClip)soundName;
		loopAudioSource.loop = loop;
		loopAudioSource.Play();
	}
	
	public void StopSoundsWithFade()
	{
		if(loopAudioSource!=null)
		fadeOutLoop = true;
		
		if(fxAudioSource!=null)
		fadeOutFx = true;

		if(engineAudioSource!=null)
		fadeOutEngine = true;
	}
	
	public void MuteAllSounds()
	{
		// Needs the loop, fx and engine sources all to exist; the flag keeps Update from restoring
		// volumes and FadeInSound from raising them until ResumeAllSounds clears it.
		stopAllSounds = true;
		loopAudioSource.volume = 0;
		if(loopAudioSource.isPlaying)
			loopAudioSource.Pause();
		fxAudioSource.volume = 0;
		if(fxAudioSource.isPlaying)
			fxAudioSource.Pause();
		engineAudioSource.volume = 0;
		if(engineAudioSource.isPlaying)
			engineAudioSource.Pause();
	}

	public void StopAllSounds()
	{
		try{
			// Unlike MuteAllSounds this sets no flag, so Update restores the volumes on its next
			// idle frame while the sources stay paused.
			loopAudioSource.volume = 0;
			if(loopAudioSource.isPlaying)
				loopAudioSource.Pause();
			fxAudioSource.volume = 0;
			if(fxAudioSource.isPlaying)
				fxAudioSource.Pause();
		}
		catch{
		}
	}
	//METODA DE STERGERE SUNETE 
	public void DestroyAllSounds()
	{
		if(loopAudioSource)
		{
			loopAudioSource.volume = 0;
			if(loopAudioSource.isPlaying)
				loopAudioSource.clip = null;
		}
		
		if(fxAudioSource)
		{
			fxAudioSource.volume = 0;
			if(fxAudioSource.isPlaying){
				fxAudioSource.clip = null;
			}
		}
			if(engineAudioSource){
						engineAudioSource.volume = 0;
						if(engineAudioSource.isPlaying)
								engineAudioSource.clip = null;
		}
		
		// Stops every AudioSource in the scene, not only the ones this manager holds, the
		// collision source included.
		AudioSource[] OtherSounds = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
		foreach(AudioSource sounds in OtherSounds){
			sounds.Stop ();
		}
		
		fadeOutFx = false;
		
	}
	
	public void ResumeAllSounds()
	{
		// Acts only after MuteAllSounds; the fx volume is restored at once, the others on the next
		// idle Update.
		if(stopAllSounds){
			stopAllSounds = false;
			loopAudioSource.Play();
			fxAudioSource.volume = managerFxVolume;
			fxAudioSource.Play ();
			engineAudioSource.Play();
		}
	}
	
	void FadeOutSound(AudioSource targetAudioSource, float fadeTime)
	{
		if(targetAudioSource!=null)
		{
			// Fades linearly by deltaTime/fadeTime per frame, so with fadeOutTime 1 a loop at 0.4
			// reaches 0.1 in about 0.3 s and is then set to 0, stopped and its clip cleared.
			if(targetAudioSource.volume > 0.1f)
			{
				targetAudioSource.volume -= (Time.deltaTime / fadeTime);
			
			}
			else
			{
				targetAudioSource.volume = 0;
				fadeOutComplete = true;
				targetAudioSource.Stop();
				targetAudioSource.clip = null;
				if(targetAudioSource == loopAudioSource){
					fadeOutLoop = false;
				}
				else if(targetAudioSource == fxAudioSource){
					fadeOutFx = false;
				}
				else {
					// Any source other than the loop or fx source lands here, so this branch ends
					// the engine fade.
					fadeOutEngine = false;
				}
			}
		}
	}
	
	void FadeInSound(AudioSource targetAudioSource, float fadeTime)
	{
		float managerSoundVolume;
		
		// The local variable shadows the static field: music fades toward the music volume, any
		// other source toward the fx volume.
		if(targetAudioSource == loopAudioSource) {
			managerSoundVolume = SoundManager.managerSoundVolume;
		}
		else{
			managerSoundVolume = SoundManager.managerFxVolume;
		}
		if(!stopAllSounds)
		{
			// After a fade-out the loop starts at 0 and, with fadeInTime 5, gains 0.2 per second,
			// reaching maxVolume 1 times 0.4 in about 2 s.
			if(targetAudioSource.volume < maxVolume * managerSoundVolume)
			{
				targetAudioSource.volume += (Time.deltaTime / fadeTime);
			}
			else
			{
				fadeIn = false;
			}
		}
		else
		{
			fadeIn = false;
		}
	}
	
	public void stopFxSounds(){
		if(fxAudioSource!=null)
			fxAudioSource.Pause();
	}

	public void stopFxCollisionSounds(){
		if(fxCollisionAudioSource!=null)
			fxCollisionAudioSource.Pause();
	}

	public void stopEngineSounds(){
		if(engineAudioSource!=null)
			engineAudioSource.Pause();
	}

	/// <summary>
	/// Stop rewinds the music, while the other stop methods only pause their sources.
	/// </summary>
	public void stopLoopSounds(){
		if(loopAudioSource!=null)
			loopAudioSource.Stop();
	}
	public void playFxSounds(){
		if(fxAudioSource!=null){
			fxAudioSource.Play();
			// Update resets this 0.1 to managerFxVolume on the next idle frame.
			fxAudioSource.volume = 0.1f;
		}
	}

	public void playEngineSounds(){
		if(engineAudioSource!=null)
			engineAudioSource.Play();
	}

	public void playLoopSounds(){
		print ("PLAY MAIN SOUNDS");
		if(loopAudioSource!=null)
			loopAudioSource.Play();
	}



}
