/*
 * Runs the start-up permission screen and then loads the Splash scene. Start registers the
 * permission callback, reads the first-launch flag and checks storage, coarse location and
 * phone-state permissions. If all three are granted it moves on at once. On a first launch with
 * any permission missing, a note screen waits for okBtn to start the requests. Later launches show
 * the loading object and schedule AskAppropriateOne. Each request stores a step number in
 * permissionDlgCounter, and OnPermissionReceivedResult uses that number to chain to the next
 * request.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class EmptyScene : MonoBehaviour
{



    /// <summary>
    /// PlayerPrefs key for the first-launch flag. A stored 0 means no launch has been recorded.
    /// </summary>
    private string key = "F1r$tL@unch";
    private int IsFirstTime;
    private string alertTitle = " ";
    private string alertMessage;
    private string alertRequired;

    /// <summary>
    /// AskAppropriateOne checks these in the order storage, location, phone state and asks for the
    /// first one that is false.
    /// </summary>
    private bool isMedia, isLocation, isPhoneState;

    [SerializeField]
    GameObject noteScreen;
    [SerializeField]
    GameObject loadingGo;

    bool IsInitialized;
    private int permissionDlgCounter;

    void Start()
    {
        PermissionGranter.PermissionRequestCallback = OnPermissionReceivedResult;
        IsFirstTime = PlayerPrefs.GetInt(key, 0);
        bool isCallChecked = false;

        bool isfileIO = PermissionGranter.IsPermissionGranted(PermissionGranter.AndroidPermissionEnums.android_permission_READ_EXTERNAL_STORAGE.ToString());
        bool isLocationCheck = PermissionGranter.IsPermissionGranted(PermissionGranter.AndroidPermissionEnums.android_permission_ACCESS_COARSE_LOCATION.ToString());
        bool isPhoneStateCheck = PermissionGranter.IsPermissionGranted(PermissionGranter.AndroidPermissionEnums.android_permission_READ_PHONE_STATE.ToString());


        if (IsFirstTime == 0)
        {
            // The flag is written before any dialog, so the next launch takes the non-first-launch
            // path even if this one is left unfinished.
            PlayerPrefs.SetInt(key, 1);
            if (isfileIO && isLocationCheck && isPhoneStateCheck)
            {
                GoToNextScene();
                return;
            }
            else
            {
                noteScreen.SetActive(true);
                loadingGo.SetActive(false);
                alertRequired = "false";
                // This stops the block below from scheduling AskAppropriateOne, because on a first
                // launch okBtn starts the requests instead.
                isCallChecked = true;
            }
        }
        else
        {
            noteScreen.SetActive(false);
            loadingGo.SetActive(true);
            alertRequired = "true";
        }
        // On a first launch with everything granted, the earlier return means this line is never
        // reached.
        if (isfileIO && isLocationCheck && isPhoneStateCheck)
        {
            GoToNextScene();
        }
        else if (!isCallChecked)
        {
            Invoke("AskAppropriateOne", 0.5f);
        }



        Button[] _buttons = this.transform.GetComponentsInChildren<Button>(true);
        for (int count = 0; count < _buttons.Length; count++)
        {
            // A fresh local for each pass, so each listener closure captures its own button.
            Button button = _buttons[count];
            button.onClick.AddListener(() => OnClick(button));
        }

    }
    void AskAppropriateOne()
    {
        // Setting this opens the gate in OnPermissionReceivedResult, which ignores results that
        // arrive before a request sequence has begun.
        IsInitialized = true;
        if (!isMedia)
        {
            AskMediaPermission();
        }
        else if (!isLocation)
        {
            AskLocationPermission();
        }

        else if (!isPhoneState)
        {
            AskReadPhoneState();
        }
        else
        {
            GoToNextScene();
        }
    }
    void GoToNextScene()
    {
        Debug.LogError("Go to next Screen");
        SceneManager.LoadScene("Splash");
    }
    void AskMediaPermission()
    {
        permissionDlgCounter = 1;
        alertMessage = "Please enable STORAGE permission to allow the game to cache and read contents during the gameplay.";
        PermissionGranter.GrantPermission(PermissionGranter.AndroidPermissionEnums.android_permission_READ_EXTERNAL_STORAGE.ToString(), alertTitle, alertMessage, alertRequired);
    }
    void AskLocationPermission()
    {
        permissionDlgCounter = 2;
        alertMessage = "Coarse location permission is needed to serve you location specific ads & offers.";
        PermissionGranter.GrantPermission(PermissionGranter.AndroidPermissionEnums.android_permission_ACCESS_COARSE_LOCATION.ToString(), alertTitle, alertMessage, alertRequired);
    }
    void AskReadPhoneState()
    {
        permissionDlgCounter = 3;
        alertMessage = "We need PHONE permission to serve you relevant notifications on various updates and offers.";
        PermissionGranter.GrantPermission(PermissionGranter.AndroidPermissionEnums.android_permission_READ_PHONE_STATE.ToString(), alertTitle, alertMessage, alertRequired);
    }

    void AskPermission(PermissionGranter.AndroidPermissionEnums permission)
    {
    }

    void OnPermissionReceivedResult(bool isResult)
    {
        Debug.Log("On Permission Recieved");
        if (!IsInitialized)
        {
            return;
        }
        // Step 1 leads to the location request and step 2 to the phone-state request. Step 3 or an
        // unset 0 loads the next scene. isResult is not read, so a denied permission moves the
        // chain along the same way.
        switch (permissionDlgCounter)
        {
            case 1:
                Invoke("AskLocationPermission", 1);
                break;
            case 2:
                Invoke("AskReadPhoneState", 1);
                break;
            default:
                Invoke("GoToNextScene", 1);
                break;
        }
    }

    void OnClick(Button b)
    {
        // Buttons are matched by GameObject name. Unmatched names do nothing.
        switch (b.name)
        {
            case "okBtn":
                noteScreen.SetActive(false);
                loadingGo.SetActive(true);
                IsInitialized = true;
                // okBtn restarts the sequence from the storage request, whatever has already been
                // granted.
                Invoke("AskMediaPermission", 0.5f);
                break;
            case "CallPhone":
                PermissionGranter.GrantPermission(PermissionGranter.AndroidPermissionEnums.android_permission_CALL_PHONE.ToString(), alertTitle, alertMessage, alertRequired);
                break;
            case "SYSTEM_ALERT_WINDOW":
                PermissionGranter.GrantPermission(PermissionGranter.AndroidPermissionEnums.android_permission_SYSTEM_ALERT_WINDOW.ToString(), alertTitle, alertMessage, alertRequired);
                break;
            case "COARSE_LOCATION":
                PermissionGranter.GrantPermission(PermissionGranter.AndroidPermissionEnums.android_permission_ACCESS_COARSE_LOCATION.ToString(), alertTitle, alertMessage, alertRequired);
                break;
            case "FINE_LOCATION":
                PermissionGranter.GrantPermission(PermissionGranter.AndroidPermissionEnums.android_permission_ACCESS_FINE_LOCATION.ToString(), alertTitle, alertMessage, alertRequired);
                break;
            case "WRITE_EXTERNAL_STORAGE":
                PermissionGranter.GrantPermission(PermissionGranter.AndroidPermissionEnums.android_permission_WRITE_EXTERNAL_STORAGE.ToString(), alertTitle, alertMessage, alertRequired);
                break;
            case "ACCESS_NETWORK_STATE":
                PermissionGranter.GrantPermission(PermissionGranter.AndroidPermissionEnums.android_permission_ACCESS_NETWORK_STATE.ToString(), alertTitle, alertMessage, alertRequired);
                break;
            case "ACCESS_WIFI_STATE":
                PermissionGranter.GrantPermission(PermissionGranter.AndroidPermissionEnums.android_permission_ACCESS_WIFI_STATE.ToString(), alertTitle, alertMessage, alertRequired);
                break;
            case "READ_EXTERNAL_STORAGE":
                PermissionGranter.GrantPermission(PermissionGranter.AndroidPermissionEnums.android_permission_READ_EXTERNAL_STORAGE.ToString(), alertTitle, alertMessage, alertRequired);
                break;
            case "GoToIntro":
                GoToNextScene();
                break;
        }
    }
}
