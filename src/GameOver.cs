/*
 * Fades a full-screen background texture and a centred game-over texture in together, then loads
 * the "introAnim" level. Start clones the GUITexture taken from the HUD component on the same
 * object twice, starting both clones fully transparent. Update then raises one shared alpha each
 * frame and applies it, clamped to 0–1, to both clones.
 */
using UnityEngine;

public class GameOver : MonoBehaviour {
	GUITexture _gTexture;
	public Texture m_BackTexture;
	public Texture m_GameOverTexture;
	private GUITexture _backGUI;
	private GUITexture _gameOverGUI;
	private float _alpha;

	// Use this for initialization
	void Start () 
	{
	_gTexture = gameObject.GetComponent<HUD>()._guiTexture;
	_alpha = 0.0f;

	_backGUI = (GUITexture)Instantiate(_gTexture, new Vector3(0.0f, 0.0f, 5.0f), _gTexture.transform.rotation);
	_backGUI.transform.localScale = Vector3.zero;
	_backGUI.texture = m_BackTexture;
	Color backColor = _backGUI.color; backColor.a = Mathf.Clamp(_alpha, 0.0f, 1.0f);  _backGUI.color = backColor;
	_backGUI.pixelInset = new Rect(0,0,Screen.width,Screen.height);	

	// Placed at z 15, in front of the background clone at z 5, so the game-over image draws over
	// it.
	_gameOverGUI = (GUITexture)Instantiate(_gTexture, new Vector3(0.0f, 0.0f, 15.0f), _gTexture.transform.rotation);
	_gameOverGUI.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
	_gameOverGUI.texture = m_GameOverTexture;
	Color _goColor = _gameOverGUI.color; _goColor.a = Mathf.Clamp(_alpha, 0.0f, 1.0f);  _gameOverGUI.color = _goColor;
	// Centres the image with integer maths, e.g. a 800x600 screen and a 256x128 texture give the
	// inset (272, 236, 256, 128).
	_gameOverGUI.pixelInset = new Rect(Screen.width/2 - m_GameOverTexture.width/2, Screen.height/2 - m_GameOverTexture.height/2, m_GameOverTexture.width,m_GameOverTexture.height);
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Alpha rises 0.1 per second of scaled time, so both textures are fully opaque after 10
		// seconds.
		_alpha += Time.deltaTime/10.0f;

		// The 1.1 threshold holds the opaque screen for about one more second before the level
		// loads.
		if(_alpha > 1.1f)
		{
			customApplication.LoadLevel("introAnim");
		}

		Color backColor = _backGUI.color; backColor.a = Mathf.Clamp(_alpha, 0.0f, 1.0f);  _backGUI.color = backColor;

		Color _goColor = _gameOverGUI.color; _goColor.a = Mathf.Clamp(_alpha, 0.0f, 1.0f);  _gameOverGUI.color = _goColor;
	}
}
