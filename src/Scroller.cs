/*
 * Shows a server message as horizontally scrolling text. OnEnable fits the bar to the main
 * camera's view width and finds the child text mesh. Start downloads the message, and the object
 * destroys itself on a download error, an empty reply or a version tag no newer than
 * mainMenuNew.Version. Update then slides the text left every frame.
 */
using UnityEngine;
using System.Collections;

public class Scroller : MonoBehaviour
{
    #region PRIVATE VARIABLES
    private string url = "http://203.0.113.10/GSCommonBoardDev/kcdn_archer_messenger.php";
    private float leftEnd;
    private float rightEnd;
    private float bottomEnd;
    private float topEnd;
    private TextMesh text;
    #endregion

    #region PUBLIC VARIABLES
    public string serverMessage;
    public float scrollSpeed;
    public bool isVersion = false;
    #endregion

    #region PRIVATE METHODS
    void OnEnable()
    {
        leftEnd = Camera.main.ViewportToWorldPoint(Vector3.zero).x;
        rightEnd = Camera.main.ViewportToWorldPoint(Vector3.one).x;
        bottomEnd = Camera.main.ViewportToWorldPoint(Vector3.zero).y;
        topEnd = Camera.main.ViewportToWorldPoint(Vector3.one).y;
        // Puts the bar at a third of the view height below y zero, whatever the camera's position.
        gameObject.transform.position = new Vector3(gameObject.transform.position.x, (bottomEnd - topEnd) / 3.0f, gameObject.transform.position.z);
        gameObject.transform.localScale = new Vector3(rightEnd - leftEnd, gameObject.transform.localScale.y, gameObject.transform.localScale.z);
        text = gameObject.transform.Find("ScrollerText").gameObject.GetComponent<TextMesh>();
        // The text's x scale is the reciprocal of the bar's, which cancels the stretch applied to
        // the parent.
        text.gameObject.transform.localScale = new Vector3(1 / (rightEnd - leftEnd), text.gameObject.transform.localScale.y, text.gameObject.transform.localScale.z);
    }
    IEnumerator Start()
    {
        WWW www = new WWW(url);
        // Wait until the download is done
        yield return www;

        // Any download error removes the whole scroller.
        if (www.error != null)
        {
            Destroy(gameObject);
        }
        else
        {
            if (www.isDone)
            {
                if (www.text == string.Empty)
                {
                    Destroy(gameObject);
                }
                else
                {
                    serverMessage = www.text;

                    if (serverMessage.Contains("ver"))
                    {
                        // A reply like "Hello ver12" becomes the message "Hello " with version 12;
                        // if the text after the last "ver" is not an integer, the full reply is
                        // shown unchanged.
                        int verIndex = serverMessage.LastIndexOf("ver");
                        int serverVersion;

                        if (int.TryParse(serverMessage.Substring(verIndex + 3), out serverVersion))
                        {
                            isVersion = true;

                            serverMessage = serverMessage.Substring(0, verIndex);

                            Debug.Log(serverMessage);

                            if (serverVersion <= mainMenuNew.Version)
                            {
                                Destroy(gameObject);
                            }
                        }
                    }
                    text.text = serverMessage;
                }
            }
        }
    }
    void Update()
    {
        //Setting the text to the text variable
        text.text = serverMessage;
        // Moves along the text's own left direction at scrollSpeed world units per second.
        text.transform.position += -text.transform.right * scrollSpeed * Time.deltaTime;
    }
    #endregion
}
