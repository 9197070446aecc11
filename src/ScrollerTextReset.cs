/*
 * Stores the text's position when enabled and puts it back once its renderer is no longer seen by
 * any camera, so the scroller starts over.
 */
using UnityEngine;

public class ScrollerTextReset : MonoBehaviour
{
    #region PRIVATE VARIABLES
    private Vector3 defaultPosition;
    #endregion
    #region PRIVATE METHODS
    void OnEnable()
    {
        defaultPosition = gameObject.transform.position;
    }
    void OnBecameInvisible()
    {
        gameObject.transform.position = defaultPosition;
    }
    #endregion
}
