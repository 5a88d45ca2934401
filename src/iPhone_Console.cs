/*
 * Shows a message on the GUIText of the "__iPhone_Console" object and blanks it three seconds
 * later. DisplayMsg sets the text, deadline and flag, and Update checks the flag each frame,
 * clearing the text once Time.time reaches the deadline.
 */
using UnityEngine;

[System.Serializable]
public class iPhone_Console : MonoBehaviour
{
    public static iPhone_Console output;
    // debug canvas to def reflections / capture verbose context from inside te iPhone 
    private GUIText _iphone_console;

    private int console_message = 0;
    private string console_text = "";
    private float timeout;

    public void Awake() { 
    if (!output) output = (iPhone_Console)FindObjectOfType(typeof(iPhone_Console)); 
    print("init"+name);    
    
    GameObject consoleRef = GameObject.Find("__iPhone_Console");
    _iphone_console = (GUIText)consoleRef.GetComponent(typeof(GUIText));     
    }
    
    public void OnApplicationQuit()
    {
        output = null;
    }
    
    public void Update () 
    {

        if(console_message == 1) 
        {        
            if(Time.time >= timeout)
                {
                console_message = 0; 
                ClearMsg();
                }
        }
    }
    
    public void DisplayMsg(object txt) {
        // The cast accepts only a string or null; any other object type throws
        // InvalidCastException.
        _iphone_console.text = (string)txt;
        // Each new message restarts the three-second window, replacing any earlier deadline.
        timeout = Time.time + 3;
        console_message = 1;
    }
    
    public void ClearMsg() {
        _iphone_console.text = "";
    }

}
