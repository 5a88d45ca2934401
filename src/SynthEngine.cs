/*
 * Each physics step, copies track_1's output samples for channel SEchannel into SEspectrum_data
 * and logs the sample at index SEfrequency when it is non-zero. The buffer is created only in
 * Main, with SEsamples entries, so Main must run before FixedUpdate.
 */
using UnityEngine;

[System.Serializable]
public class SynthEngine : MonoBehaviour
{
    public static SynthEngine instance;
    
    public AudioSource track_1;

    public int SEchannel;  // 0 = Left, 1 = Right
    public int SEsamples = 256;
    public int SEfrequency;
    
    private int wall_ID;
    private float[] SEspectrum_data; // structure the data

    public void Awake() 
    { 
    if(!instance) instance = (SynthEngine)FindObjectOfType(typeof(SynthEngine)); 
    print("init"+name); 
    
    }
    
    public void OnApplicationQuit()
    {
        instance = null;
    }

    public void FixedUpdate()
    {

    
        track_1.GetOutputData(SEspectrum_data, SEchannel);
        
        // SEfrequency must stay below SEsamples (default 256) to index the buffer.
        if(SEspectrum_data[SEfrequency] != 0)
        Debug.Log("spectrum_data "+SEspectrum_data[SEfrequency]);
        
    }
    
    public void Main () {
    SEspectrum_data = new float [SEsamples];    
    }
}
