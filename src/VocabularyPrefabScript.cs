/*
 * Drives one vocabulary tile, whose prefab, static element and card are assigned through its
 * properties by the vocabulary controller. A press followed by a release plays the element's sound
 * for the active user language. The clip is read from the card folder by a coroutine the first
 * time and kept in the audio source, so later taps replay it without reading the file again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class VocabularyPrefabScript : MonoBehaviour 
{
	
	private Card card;
	private GameObject prefab=null;
	private ElementStatic eStatic=null;
	private GameObject mainController=null;
	private bool enabled=true;
	/// <summary>
	/// Set by onDown and cleared by onRelease, so a release without a press on this tile first is
	/// ignored.
	/// </summary>
	private bool down=false;
	// Set while loadSoundAndPlay reads the clip, so a second tap does not read and play it again.
	private bool loadingSound=false;
	
	
	public AudioSource audioSourceStatic=null;
	public tk2dSprite sprImagen;
	public tk2dTextMesh txtFonetica;
	public tk2dTextMesh txtTraduccion;	
	public tk2dSprite sprCaja;
	
	
	// Use this for initialization
	void Start() 
	{
	}
	
	
	// Update is called once per frame
	void Update() 
	{
	}	
	
	
	public void showStatics()
	{
		prefab.transform.localPosition=new Vector3(eStatic.PosInitialX, eStatic.PosInitialY, eStatic.PosInitialZ);
	}
	
	
	public void showStaticAtPosition(Vector3 position)
	{
		prefab.transform.localPosition=position;
	}
	
	
	public void onDown()
	{
		down=true;
	}
	
	
	public void onRelease()
	{
		if(!down)
		{
			return;
		}
		
		down=false;
		if(eStatic.getSoundForLanguage(GameState.Instance.ActiveUserLanguaje).Length>0)
		{
			// The scale effect runs only when the element has a sound for the active language.
			sprCaja.gameObject.GetComponent<ButtonScript>().effectScale(prefab, false);
			playSound();
		}
		else
		{
			Debug.Log("No hay sonido...");
		}
	}
	
	
	public IEnumerator loadSound()
	{
		// A clip already in the audio source means nothing to load; this coroutine only fills the
		// clip and does not play it.
		if(this.audioSourceStatic.clip){ yield break;}
		
		string strAudio=eStatic.getSoundForLanguage(GameState.Instance.ActiveUserLanguaje);
		if(strAudio.Length>0)
		{
			WWW www = new WWW("file://" + card.FolderLocation + "/" + strAudio);
			while(!www.isDone){ yield return null; }
			this.audioSourceStatic.clip = www.GetAudioClip(false);
			www.Dispose();
		}
	}
	
	
	public IEnumerator loadSoundAndPlay()
	{
		if(this.audioSourceStatic.clip){ yield break;}
		
		string strAudio=eStatic.getSoundForLanguage(GameState.Instance.ActiveUserLanguaje);
		if(strAudio.Length>0)
		{	
			loadingSound = true;
			WWW www = new WWW("file://" + card.FolderLocation + "/" + strAudio);
			// Waits one frame at a time until the read ends, then keeps the clip in the audio
			// source and plays it.
			while(!www.isDone){ yield return null; }
			this.audioSourceStatic.clip = www.GetAudioClip(false);
			www.Dispose();
			loadingSound = false;
			this.audioSourceStatic.Play();
		}
	}

	
	public void playSound()
	{
		if(eStatic.getSoundForLanguage(GameState.Instance.ActiveUserLanguaje).Length==0)			// Active user
		{
			return;
		}
		else if(this.audioSourceStatic.isPlaying)
		{
			return;
		}
		
		if(!this.audioSourceStatic.clip)
		{
			// While a read is under way the tap is dropped; the running coroutine plays the clip
			// once it arrives.
			if(!loadingSound) StartCoroutine(loadSoundAndPlay());
		}
		else
		{
			this.audioSourceStatic.Play();
		}
	}
	
	
	/// <summary>
	/// After the delay this plays only a clip that is already loaded and not playing; it never
	/// starts a load.
	/// </summary>
	public IEnumerator playSoundWithDelay(float delay)
	{
		yield return new WaitForSeconds(delay);
		
		if(this.audioSourceStatic.clip && !this.audioSourceStatic.isPlaying)
		{
			this.audioSourceStatic.Play();
		}
	}
	
	
	public void stopSound()
	{
		if(this.audioSourceStatic.isPlaying)
		{
			this.audioSourceStatic.Stop();
		}
	}


	public GameObject Prefab
	{
		get { return this.prefab; }
		set { prefab = value; }
	}
	
	
	public ElementStatic Static
	{
		get { return this.eStatic; }
		set { eStatic = value; }
	}
	
	
	public GameObject MainController
	{
		get { return this.mainController; }
		set { mainController = value; }
	}	
	
	
	public bool Enabled
	{
		get { return this.enabled; }
		set { enabled = value; }
	}
	
	
	public Card Card
	{
		get { return this.card; }
		set { card = value; }
	}	
}
