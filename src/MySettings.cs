/*
 * Keeps the control scheme UI in sync with a stored preference: 0 means on-screen buttons and any
 * other value means tilt steering. ToggleSettings stores the choice, and ChangeSettings applies it
 * to the Player-tagged car's controller.
 */
using UnityEngine;
using UnityEngine.UI;
public class MySettings : MonoBehaviour
{
    public GameObject Player;
    public Sprite[] Buttons_Sprite;
    public Sprite[] Tilt_SPrite;
    public Image Buttons;
    public Image Tilt;
    
    void Start()
    {
        // Needs an object tagged Player with an RCCCarControllerV2 when ChangeSettings runs.
        Player = GameObject.FindGameObjectWithTag("Player");
        if (Preferences.Instance.Controls == 0) {
            Buttons.sprite = Buttons_Sprite[1];
            Tilt.sprite = Tilt_SPrite[0];
        }
        else {
            Buttons.sprite = Buttons_Sprite[0];
            Tilt.sprite = Tilt_SPrite[1];
        }
    }
    
    public void ToggleSettings(int val) {
        // Only 0 and 1 change the sprites, but any value is stored. ChangeSettings treats every
        // nonzero value as tilt.
        if (val == 0)
        {
            Buttons.sprite = Buttons_Sprite[1];
            Tilt.sprite = Tilt_SPrite[0];
        }
        else if (val == 1)
        {
            Buttons.sprite = Buttons_Sprite[0];
            Tilt.sprite = Tilt_SPrite[1];
        }
        // Stored before ChangeSettings, which reads the preference rather than val.
        Preferences.Instance.Controls = val;
        ChangeSettings();
    }
    public void ChangeSettings() {
        if (Preferences.Instance.Controls == 0)
        {
            Player.GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = false;
        }
        else {
            Player.GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = true;
        }
        
    }
    
}
