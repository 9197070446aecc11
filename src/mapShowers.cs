/*
 * Each time it is enabled, shows the first full map on the detail renderer, activates level2 and
 * hides lockObject.
 */
using UnityEngine;

public class mapShowers : MonoBehaviour
{
    public Renderer detailMap;
    public Texture[] miniMaps;
    public Texture[] fullmaps;
    public GameObject level2;
    public GameObject lockObject;

    void OnEnable()
    {
        detailMap.material.mainTexture = fullmaps[0];
        level2.SetActive(true);
        lockObject.SetActive(false);
    }

    void Update()
    {

    }

}
