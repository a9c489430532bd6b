/*
 * Metronome screen. The tempo is chosen from the bpms table with the slider or the up and down
 * buttons, and indice tracks the position. StartMetronome computes the beat interval and restarts
 * the DoTick coroutine, which plays the sound, flashes the light and swings the needle on every
 * beat. The active flag gates StartMetronome, and toogleOn flips it. GameState.Instance.CurrentBPM
 * holds the tempo while running and -1 when switched off, and Start turns the metronome back on
 * when it is not -1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MentonomoScript : MonoBehaviour {
	public GameObject onBtn;
	public GameObject offBtn;
	public GameObject luzActive;
	public GameObject luzActive2;

	public GameObject aguja;
	private bool active;
	public GameObject metronomoScreen;
	public Text dial;
	public Text name;

	public AudioSource sound;
	public Text activoTxt;
	public Text inactivoTxt;
	public Text metronomoTxt;
	public RawImage pestanyaSup;
	public RawImage pestanyaInf;

	#region My Variables
	public Slider sliderOp;
	/// <summary>
	/// With Base 4 the multiplier is 1, so the interval is simply 60 / BPM.
	/// </summary>
	private int Base = 4;
	private int Step;
	private int CurrentStep = 1;
	private float BPM;
	private int CurrentMeasure;
	/// <summary>
	/// 39 tempo values. The slider value and indice are indexes into this array, and index 10 is
	/// "60".
	/// </summary>
	private string[] bpms={"40","42","44","46","48","50","52","54","56","58","60","63","66","69","72","76","80","84","88","92","96","100","104","108","112","116","120","126","132","138","144","152","160","168","176","184","192","200","208"};
	private int indice=10;
	#endregion
	#region Private Variables
	private float interval;
	private float nextTime;
	#endregion
	
	// Use this for initialization
	void Start () {
		active = false;
		
		BPM = 60;
		dial.text = BPM.ToString ();
		
		// When the stored value is not -1, it restarts at bpms[indice], which is 60 at this point,
		// and switches on.
		if (GameState.Instance.CurrentBPM != -1) {
			int entr=int.Parse(bpms[indice]);

			GameState.Instance.CurrentBPM =entr;

			BPM=entr;
			dial.text = BPM.ToString ();
			
			toogleOn();
		}
	
		
		
		this.activoTxt.text = UtilitiesViewers.getLocalizedMessage("activoTxt");
		this.inactivoTxt.text = UtilitiesViewers.getLocalizedMessage("inactivoTxt");
		this.metronomoTxt.text = UtilitiesViewers.getLocalizedMessage("metronomoTxt");
		pestanyaSup.color = IndexesScript.getPestanyaColor ();
		pestanyaInf.color = IndexesScript.getPestanyaColor2 ();
	
	}

	/// <summary>
	/// Does nothing while inactive. At 120 BPM the interval is 0.5 s. Every value in bpms falls
	/// into exactly one of the tempo name ranges below.
	/// </summary>
	public void StartMetronome() {
		
		if(!active){
			return;
		}
		
		// The string forms of StopCoroutine and StartCoroutine are paired, so a restart never
		// leaves a second DoTick running.
		StopCoroutine("DoTick");
		CurrentStep = 1;
		float multiplier = Base / 4f;
		float tmpInterval = 60 / BPM;
		interval = tmpInterval / multiplier;
	
		StartCoroutine("DoTick");
		Debug.Log("multiplier "+multiplier+", Base: "+Base+", tmpInterval: "+tmpInterval+", BPM: "+BPM+", interval: "+interval);

		GameState.Instance.CurrentBPM = (int)BPM;
		
		if (BPM >= 40 && BPM <= 43) {
			name.text = "Grave";
		}
		if (BPM >= 44 && BPM <= 47) {
			name.text = "Largo";
		}
		if (BPM >= 48 && BPM <= 51) {
			name.text = "Larghetto";
		}
		if (BPM >= 52 && BPM <= 54) {
			name.text = "Adagio";
		}
		if (BPM >= 55 && BPM <= 65 ) {
			name.text = "Andante";
		}
		if (BPM >= 66 && BPM <= 69) {
			name.text = "Andantino";
		}
		if (BPM >= 70 && BPM <= 95) {
			name.text = "Moderato";
		}
		if (BPM >= 96 && BPM <= 112) {
			name.text = "Allegretto";
		}
		if (BPM >= 113 && BPM <= 120) {
			name.text = "Allegro";
		}
		if (BPM >= 121 && BPM <= 140) {
			name.text = "Vivace";
		}
		if (BPM >= 141 && BPM <= 175) {
			name.text = "Presto";
		}
		if (BPM >= 176 && BPM <= 210) {
			name.text = "Prestissimo";
		}
		
	}
	
	#region Coroutines
	/// <summary>
	/// Each beat plays the sound, shows the light, hides it again after 0.2 s and turns the needle
	/// to +24 or -24 degrees over half the interval. The sides alternate each beat through aux.
	/// </summary>
	IEnumerator DoTick() { 
		
		//animation
		int aux = -1;
		while (true) {
			sound.Play();
			
			luzActive2.transform.localScale = new Vector2(1, 1);
			StartCoroutine(onCompleteEffect());
			//Rotate
			iTween.RotateTo(aguja, iTween.Hash("x", 0f, "y", 0f, "z", 24f * aux,"time",interval*0.5f));



			yield return new WaitForSeconds(interval); 
			CurrentStep++;

			if (CurrentStep > Step) {
				CurrentStep = 1;
				CurrentMeasure++;
			}

			if(aux==1){
				aux=-1;
			}else{
				aux=1;
			}
		}
	}
	
	IEnumerator onCompleteEffect() { 
		yield return new WaitForSeconds(0.2f); 
		luzActive2.transform.localScale = new Vector2(0, 0);
	}
	void onCompleteEffectScaleUpDown() { 
		
		iTween.ScaleTo(luzActive2.gameObject, iTween.Hash("x",0,"y",0,"time",0.1f));
	}
	
	#endregion


	#region buttons
	/// <summary>
	/// Turning off hides the light and stores -1. Turning on sets active before StartMetronome,
	/// which would otherwise return immediately.
	/// </summary>
	public void toogleOn () {
		if (active) {
			active=!active;
			onBtn.SetActive (false);
			offBtn.SetActive (true);
			StopCoroutine("DoTick");
			GameState.Instance.CurrentBPM=-1;
			iTween.ScaleTo(luzActive2.gameObject, iTween.Hash("x",0,"y",0,"time",0.1f));
		}  else {
			active=!active;
			onBtn.SetActive (true);
			offBtn.SetActive (false);
			StartMetronome();
		}
	}

	/// <summary>
	/// Pressing the slider pauses ticking, dragging updates only the dial, and releasing commits
	/// indice and restarts.
	/// </summary>
	public void onDown () {
		StopCoroutine("DoTick");
	}
	public void onValueChange () {
		BPM = int.Parse(bpms[(int) sliderOp.value]);
		dial.text = BPM.ToString ();
	}
	public void onUp () {
		StopCoroutine("DoTick");
		BPM = int.Parse(bpms[(int) sliderOp.value]);
		indice=(int) sliderOp.value;
		dial.text = BPM.ToString ();
		StartMetronome ();
	}
	/// <summary>
	/// Stops at the end of the table and keeps the slider in step with indice.
	/// </summary>
	public void upDial () {
		if (indice >= bpms.Length - 1) {
			return;
		}
		indice++;
		BPM = int.Parse(bpms[indice]);
		sliderOp.value=indice;
		dial.text = BPM.ToString ();
		StartMetronome ();
	}
	public void downDial () {
		if (indice <= 0) {
			return;
		}
		indice--;
		BPM = int.Parse(bpms[indice]);

		sliderOp.value = indice;
		dial.text = BPM.ToString ();
		StartMetronome ();
	}
	public void quit () {
		
		// Hides the screen instantly by scaling it to zero. It does not stop DoTick.
		iTween.ScaleTo(metronomoScreen,iTween.Hash("x",0f,"y",0f,"time",0f));
	}
	#endregion
}
