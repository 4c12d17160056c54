/*
 * Vehicle selection screen. GetVehicleInfo shows only the current vehicle and fills its stat bars.
 * It locks play when Preferences.Level is below the vehicle's LevelRequired and hides Prev or Next
 * at the ends. Previous and Next move the index, and PlayLevel saves it to GameManager before
 * loading the gameplay scene asynchronously.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
[System.Serializable]
public class VehicleAttributes
{
    public GameObject VehicleObj;
    [Multiline]
    public string Info;
    /// <summary>
    /// Stats range from 0 to 100 and map to bar fill. A Speed of 75 gives 0.75.
    /// </summary>
    [Range(0,100)]
    public int Speed;
    [Range(0, 100)]
    public int Handling;
    [Range(0, 100)]
    public int Acceleration;
    [Range(0, 100)]
    public int Launch;
    [Range(0, 100)]
    public int Braking;
    public bool Locked;
    public int LevelRequired;
   
}
public class VehicleSelection : MonoBehaviour
{
    public VehicleAttributes[] Vehicles;
    public GameObject Player;
    public Image Speed_Bar,Handling_Bar,Acceleration_Bar,Launch_Bar,Barking_Bar;
    public Text InfoText;
    public Button PlayBtn;
    public GameObject NextBtn, PrevBtn;
    public GameObject Load_Screen;
    AsyncOperation async;
    public Image FillBar;
    /// <summary>
    /// Index into Vehicles. Prev and Next are hidden at the ends, which keeps it in range.
    /// </summary>
    int current;
        void Start()
    {
        FillBar.fillAmount = 0;
        GetVehicleInfo();
    }


    void Update()
    {
        if (async != null)
        {
            FillBar.fillAmount = async.progress;
            if (async.progress >= 0.9f)
            {
                FillBar.fillAmount = 1;
            }
        }
    }
    void GetVehicleInfo()
    {
        for (int i = 0; i < Vehicles.Length; i++)
        {
            if (i == current)
            {
                Vehicles[i].VehicleObj.SetActive(true);
            }
            else
            if (i !=current)
            {
                Vehicles[i].VehicleObj.SetActive(false);
            }
        }
        // Divides by 100f so the result is a float; integer division would give only 0 or 1.
        Speed_Bar.fillAmount = Vehicles[current].Speed / 100f;
        Handling_Bar.fillAmount = Vehicles[current].Handling / 100f;
        Acceleration_Bar.fillAmount = Vehicles[current].Acceleration / 100f;
        Launch_Bar.fillAmount = Vehicles[current].Launch / 100f;
        Barking_Bar.fillAmount = Vehicles[current].Braking / 100f;

        // A vehicle needing level 4 stays locked while Preferences.Level is 3. Its Info text shows
        // only while it is locked.
        if (Vehicles[current].LevelRequired > Preferences.Instance.Level)
        {
            Vehicles[current].Locked = true;
            InfoText.text = Vehicles[current].Info;
            PlayBtn.interactable = false;
        }
        else if (Vehicles[current].LevelRequired <= Preferences.Instance.Level)
        {
            Vehicles[current].Locked = false;
            InfoText.text = string.Empty;
            PlayBtn.interactable = true;

        }
        if (current == 0)
        {
            PrevBtn.SetActive(false);
            NextBtn.SetActive(true);
        }
        else if (current == Vehicles.Length - 1)
        {
            PrevBtn.SetActive(true);
            NextBtn.SetActive(false);
        }
        else
        {
            PrevBtn.SetActive(true);
            NextBtn.SetActive(true);
        }
    }
    public void BackBtn()
    {
        // CurrentLevel 9 is set by MainMenu's free mode, so back returns to the menu scene rather
        // than level selection.
        if (GameManager.Instance.CurrentLevel == 9)
        {
            Application.LoadLevel(2);
        }
        else
        {
            Application.LoadLevel(3);
        }   
       
    }

    public void PlayLevel()
    {
        // LevelManager uses this index into its Players array, so both lists must share one order.
        GameManager.Instance.CurrentVehicle = current;
        StartCoroutine(LevelStart());
    }
    IEnumerator LevelStart()
    {
        Player.SetActive(false);
        // Loads build index 5, with progress drawn by Update.
        async = Application.LoadLevelAsync(5);
        Load_Screen.SetActive(true);
        yield return async;
    }
    public void Previous()
    {
        current--;
        GetVehicleInfo();
    }
    public void Next()
    {
        current++;
        GetVehicleInfo();
    }
}
