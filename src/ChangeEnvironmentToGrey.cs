/*
 * Keeps one scene-surviving instance that swaps material textures between normal and grey
 * versions. Awake keeps the first copy, destroys later ones and subscribes to sceneLoaded, so
 * every newly loaded scene is reset to normal textures. ChangeSceneLook chooses the court room
 * material when the active scene's name contains CourtRoom or Tutorial. Otherwise it chooses each
 * palace ground material.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ChangeEnvironmentToGrey : MonoBehaviour 
{
    private static ChangeEnvironmentToGrey instance;

    public Material courtRoomMaterial;
    public Texture courtRoomNormalTexture;
    public Texture courtRoomGreyTexture;

    public Material[] palaceGroundMaterial;
    public Texture[] palaceGroundNormalTexture;
    public Texture[] palaceGroundGreyTexture;

    public static ChangeEnvironmentToGrey Instance
    {
        get
        {
            return instance;
        }
    }

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            //stay permanent
            DontDestroyOnLoad(this.gameObject);

            SceneManager.sceneLoaded += OnLevelWasLoaded;
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    void OnLevelWasLoaded(Scene scene,LoadSceneMode mode)
    {
        ChangeSceneLook(false);
    }

    public void ChangeSceneLook(bool isGrey)
    {
        if (SceneManager.GetActiveScene().name.Contains("CourtRoom")||SceneManager.GetActiveScene().name.Contains("Tutorial"))
        {
            if(isGrey)
            {
                // This assigns onto the material asset itself, so every renderer sharing it
                // changes together.
                courtRoomMaterial.mainTexture = courtRoomGreyTexture;
            }
            else
            {
                courtRoomMaterial.mainTexture = courtRoomNormalTexture;
            }
        }
        else
        {
            // The three palace arrays are read in parallel by index, so both texture arrays need
            // at least as many entries as the materials array.
            for (int i=0;i< palaceGroundMaterial.Length;i++)
            {
                if (isGrey)
                {
                    palaceGroundMaterial[i].mainTexture = palaceGroundGreyTexture[i];
                }
                else
                {
                    palaceGroundMaterial[i].mainTexture = palaceGroundNormalTexture[i];
                }
            }
        }
    }
}
