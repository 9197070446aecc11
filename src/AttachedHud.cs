using UnityEngine;

/**
 * Adds a HUD on top of a gameobject so the player knows where this enemy is.
 * 
 * Attach this to each enemy, put the health bar textures into the public variables, and you are done.
 */
public class AttachedHud : MonoBehaviour
{
    /// <summary>
    /// Cached in Update so OnGUI, which can run several times a frame, reuses one projection; while
    /// paused it keeps the last value, so the bar stays where it was.
    /// </summary>
    private Vector3 ScreenPosition;
    public Texture healthframe;
    /**
     * The empty health bar where the actual textures should be green that is covered by the fill.
     */

    public Texture healthfill;
    /**
     * The health bar texture that gets filled depending on the gameobject's health.
     */

    public float healthValue;
    /**
     * The gameobject's current health will we shown in this bar.
     */

    public float widgetWidth = 0.02f;
    /**
     * The width of the hud object that will be placed at the player's screen.
     */

    public float widgetHeight = 0.02f;
    /**
     * The height of the hud object that will be placed at the player's screen.
     */

    public float widgetOffsetX = -20.0f;

    public float widgetOffsetY = -40.0f;


    // Use this for initialization
    void Start()
    {
        // Resets the offsets on start, so values set in the Inspector are always overwritten with
        // these pixel offsets.
        widgetOffsetX = -20.0f;
        widgetOffsetY = -40.0f;
    }

    // Update is called once per frame
    void Update()
    {
        if (GameStateManager.GetInstance().IsGamePaused())
        {
            return;
        }

        // WorldToScreenPoint measures y from the bottom of the screen; OnGUI flips it with
        // Screen.height minus y.
        ScreenPosition = Camera.main.WorldToScreenPoint(gameObject.transform.position);
    }

    /// <summary>
    /// Sizes are fractions of the screen: with widgetWidth 0.02 on a 1000 px wide screen the frame
    /// is 20 px wide. The fill width uses healthValue the same way, so healthValue 0.02 fills that
    /// frame exactly.
    /// </summary>
    void OnGUI()
    {
        // Creates a GUI element using the health bar frame on the GUI camera
        GUI.DrawTexture(new Rect(ScreenPosition.x + widgetOffsetX,
                                 Screen.height - ScreenPosition.y + widgetOffsetY,
                                 widgetWidth * Screen.width / 1, widgetHeight * Screen.height / 1),
                                 healthframe);

        // Creates the health bar fill using the custom texture we have chosen
        GUI.DrawTexture(new Rect(ScreenPosition.x + widgetOffsetX,
                                 Screen.height - ScreenPosition.y + widgetOffsetY,
                                 healthValue * Screen.width / 1, widgetHeight * Screen.height / 1),
                                 healthfill);

        // Clamping happens after drawing, so an out-of-range width shows for one pass before being
        // limited to 0 to 0.08.
        widgetWidth = Mathf.Clamp(widgetWidth, 0.0f, 0.08f);
    }
}
