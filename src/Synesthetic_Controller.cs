using UnityEngine;



[System.Serializable]
public class Synesthetic_Controller : MonoBehaviour
{
    public static Synesthetic_Controller instance; 

    // static references
    public Camera _Camera;
    
    // gameplay 
    public float bass_pulse_threshold = 0.35f;
    public int bass_pulse_frequency = 2; // high could pass nicly
    public float mid_pulse_threshold  = 0.25f;
    public int mid_pulse_frequency  = 3;
    public float high_pulse_threshold = 0.125f;
    public int high_pulse_frequency = 4;
        
    public int rays_frequency_range = 3;
    
    public int orb_frequency_range = 4;    
    
    public float peak_threshold = 0.25f;
    
    public AudioListener _AudioListener; // drag&drop the Hypnotic Sphere GameObject in here
	public AudioSource _AudioSource; // drag&drop to select AudioClip for audio source also in sphere GameObject
	/// <summary>
	/// Channel index 1 reads the right channel.
	/// </summary>
	private int channel = 1;	// Evaluate left or right audio track (0 for L; 1 for R);
	/// <summary>
	/// GetSpectrumData needs a power of two between 64 and 8192; 128 qualifies.
	/// </summary>
	private int numSamples = 128;
	
	// new snapshot shit
	private float[] snapshot_0;	// Data Array for n'th Output Sample
	private float[] snapshot_1;
	private float[] snapshot_2;
	private float[] snapshot_3;
	private float[] avg_snapshot;
	
	private int snapshot_ID;	// n'th output sample
	
	
	
	private float[] spectrum_block;	// 64 range of fine Unity FFTwindow output for each wall
	private float loudness;	// Volume of the frequency band
   

    public void Awake() 
    { 
    if(!instance) instance = (Synesthetic_Controller)FindObjectOfType(typeof(Synesthetic_Controller)); 
    Debug.Log("init"+name);    
    
    InitializeSpectrumData();

    }
    
    
    
    public void OnApplicationQuit() 
    {
        Debug.Log("APP QUIT");
        instance = null;
    }
    
    
    
    
    public void OnApplicationPause() 
    {
        Debug.Log("APP PAUSED");
    }
    
    
    public void Start()
    {
    }
    
    public void PlayTrack()
    {
        _Camera = Camera.main;
        Debug.Log("LENGTH "+_AudioSource.clip.length);
        _AudioSource.loop = false;
        _AudioSource.Play();
    }
    
    public Color NewColor()
    {
        return default(Color);

    }
    //---------------------------
    private Color _black = new Color(0.125f, 0, 0.25f);
    private Color _pink = new Color(1.0f, 0, 0.75f);
    private Color _red = new Color(1.0f, 0, 0);
    private Color _orange = new Color(1.0f, 0.5f, 0);
    private Color _yellow = new Color(1.0f, 0.8f, 0);
    private Color _green = new Color(0, 1.0f, 0);
    private Color _blue = new Color(0, 0.125f, 1.0f);
    private Color _purple = new Color(0.5f, 0, 1.0f);
     
    
    
    public void Update()
    {
        SpectrumData( );
        
        if(spectrum_block.Length > 0)
        {
            // Brightness follows bass loudness but never exceeds half intensity, equally on all
            // three channels, giving grey.
            Hypnotic.trance.ShiftBrightness( new Color(Mathf.Clamp(loudness, 0, 0.5f), Mathf.Clamp(loudness, 0, 0.5f), Mathf.Clamp(loudness, 0, 0.5f))) ;  
            Hypnotic_Wall.trance.ShiftBrightness( new Color(Mathf.Clamp(loudness, 0, 0.5f), Mathf.Clamp(loudness, 0, 0.5f), Mathf.Clamp(loudness, 0, 0.5f))) ;  
    
        if(spectrum_block[bass_pulse_frequency] >= bass_pulse_threshold) // powerful bass pulse
            { 
                Hypnotic.trance.PulseArena(); // kicking off major flash effect
                // Key off of mids to change up the floor texture 
                if(GameEngine.countdown_active == 0 )
                    {
                // A mid band value of 0.1 gives floor(3.2) = 3; anything at or above 0.1875
                // selects the top index 6.
                int floor_ID= (int)Mathf.Clamp(Mathf.Floor(spectrum_block[mid_pulse_frequency]*32), 0, 6);    
                    Hypnotic.trance.LoadFloor(floor_ID);
                    }
            }
            
        if(GameEngine.player_ship_alive == 0) // player dead 
            {
            // While the player is dead, only a bass value at twice the pulse threshold triggers a
            // 3-degree zoom, which resets to 60 on the next quieter frame.
            if(spectrum_block[bass_pulse_frequency] >= bass_pulse_threshold*2) // powerful bass pulse
                {
                Camera.main.fieldOfView = 57;
                }
            else  { Camera.main.fieldOfView = 60; }
            }
        } // spectrum_block.length        
    }
    
    public void InitializeSpectrumData()
    {
        spectrum_block = new float[numSamples];
    }
    
    public void SpectrumData() 
    {
        if(_AudioSource)
        {
            // Reads the mixed output of every source through the listener, not only _AudioSource,
            // which just gates the call.
            AudioListener.GetSpectrumData ( spectrum_block, channel, FFTWindow.Blackman ) ;
            
            loudness = 0;
		
        // Sums the 8 lowest bins as loudness, then caps the total at 1.
        for (int i = 0; i < 8 /*bassinput*/; i++) {
            loudness += spectrum_block[i];
        }   
				loudness = Mathf.Clamp(loudness, 0.0f, 1.0f);
		
        }
    }
    
    public void Main()
    {
        // Resizes spectrum_block to 64 bins when called; bass, mid and high indices stay in range
        // for either size.
        spectrum_block = new float[64];
    }
}
