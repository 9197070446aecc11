/*
 * A title screen. It fades touchObj out on Start, fades it back in on the first Update, and loads
 * "MainMenu" when the left mouse button is released.
 */
using UnityEngine;
using Privador;

public class touchTostart : MonoBehaviour
{

    private bool canLoad;
    public GameObject touchObj;

    private void Start ()
    {
        iTween.FadeTo(this.touchObj, 0.0f, 0.1f);
	}


    private void Update ()
    {
        if (canLoad == false)
        {
            canLoad = true;
            this.showTouch();
        }
       
        if (Input.GetKeyUp(KeyCode.Mouse0))
        {
            customApplication.LoadLevel("MainMenu");
        }
    }

    public void showTouch()
    {
        canLoad = true;
        iTween.FadeTo(this.touchObj, 1, 0.8f);
    }
}
