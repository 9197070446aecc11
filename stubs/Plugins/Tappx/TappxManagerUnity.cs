// Stand-in for Tappx's Unity manager component: the type the game adds to an object. It serves no ads here.
using UnityEngine;

public class TappxManagerUnity : MonoBehaviour
{
}
