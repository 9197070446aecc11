/*
 * Shows a floating coin reward. On start it adds the number in text to a static counter and to the
 * saved TotalCoins. It then fades a texture and label in, slides them up, waits, fades them out
 * and destroys its game object. Update advances the animation and OnGUI draws it.
 */
using UnityEngine;
[ExecuteInEditMode]
public class EconomyVisual : MonoBehaviour 
{
    public Texture TestTexture;
    public Rect TextureRect;
    public Rect TextRect;
    public GUIStyle style;

    public string text = "123";
    float timer = 0.5f;
    float CoinHeight;
    public static int collectedCoins;

    float ImagTransparency;
    enum ImageStates{ Visible, Move , Invisible, None};
    ImageStates states;
   

  
    /// <summary>
    /// Treats x and y as the centre and all four values as screen fractions; on 1920x1080,
    /// (0.5,0.5,0.1,0.1) gives a 192x108 rect at (864,486).
    /// </summary>
    public Rect ConvertRectToScreenSpace(Rect rect)
    {
        float x = rect.x * Screen.width;
        float y = rect.y * Screen.height;
        float w = rect.width * Screen.width;
        float h = rect.height * Screen.height;
        return new Rect(x - w / 2.0f, y - h / 2.0f, w, h);
    }


	#region START

	void Start () 
    {
        int result = 0;
        // Non-numeric text leaves result at 0, so nothing is added.
        int.TryParse(text.ToString(), out result);
        collectedCoins += result;
        PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + result);
        CoinHeight = 0.08f;
	}
#endregion
    void VisualStateHandler () 
    {
        // states starts at Visible, the enum's default value.
        switch(states)
        {
                    
            case ImageStates.Visible:
                // Moving halfway each frame from 0 gives 0.5, 0.75, 0.875, then 0.9375, so the
                // move starts on the fourth frame.
                ImagTransparency = Mathf.Lerp(ImagTransparency, 1f, 0.5f);
                if (ImagTransparency > 0.9f)
                {
                    states = ImageStates.Move;
                }
                break;

            case ImageStates.Move:
                // Each frame covers 7% of the remaining distance to 0.1, and the state changes
                // once y falls below 0.3; smaller y is higher on screen.
                TextureRect.y = Mathf.Lerp(TextureRect.y, 0.1f, 0.07f);
                if (TextureRect.y < 0.3f)
                {
                    states = ImageStates.Invisible;

                }
                break;

           
            case ImageStates.Invisible:
                // The timer first counts down its 0.5 seconds. The fade then removes 20% of the
                // remaining opacity per frame.
                if (timer < 0.01f)
                {
                    ImagTransparency = Mathf.Lerp(ImagTransparency, 0f, 0.2f);
                    if (ImagTransparency < 0.1f)
                    {
                        states = ImageStates.None;
                    }

                }
                else
                {
                    timer -= Time.deltaTime;
                }

                break;
            
        }
            // The label follows the texture, 1% of the screen height lower.
            TextRect.y = TextureRect.y + 0.01f;
    }

	#region UPDATE
	void Update () 
    {
        // Font size tracks screen width, so 1920 pixels gives 48.
        style.fontSize = (int)(0.025f * Screen.width);
        if (GameStateManager.GetInstance().IsGamePaused() || Time.timeScale != 1f)
            return;

        VisualStateHandler();

        // Height oscillates between 0 and CoinHeight, faster while the texture sits lower on
        // screen.
        TextureRect.height = Mathf.PingPong(TextureRect.y * 2.0f * Time.time, CoinHeight);

    }
	#endregion

	#region ONGUI
	void OnGUI()
	{
		if (GameStateManager.GetInstance ().IsGamePaused () || Time.timeScale != 1f)
			return;
        if (states != ImageStates.None)
        {
            GUI.color = new Color(1f, 1f, 1f, ImagTransparency);
            GUI.DrawTexture(ConvertRectToScreenSpace(TextureRect), TestTexture);
            // A black copy offset by 0.2% of the screen is drawn first, which gives the white text
            // a shadow.
            Rect shadowRect = TextRect;
            shadowRect.x += 0.002f;
            shadowRect.y += 0.002f;
            style.normal.textColor = new Color(0f, 0f, 0f, 1f);
            GUI.Label(ConvertRectToScreenSpace(shadowRect), text, style);
            style.normal.textColor = new Color(1f, 1f, 1f, 1f);
            GUI.Label(ConvertRectToScreenSpace(TextRect), text, style);
            // Resetting GUI.color keeps other OnGUI drawing from being faded.
            GUI.color = new Color(1f, 1f, 1f, 1f);
        }
        else
        {
            // Reaching None removes the whole object, which ends the effect.
            Destroy(gameObject);
        }
	}

    #endregion
}
