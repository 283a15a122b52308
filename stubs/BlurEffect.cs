// Stand-in for the blur image effect: a behaviour that only is enabled or not (nothing is drawn).
using UnityEngine;

public class BlurEffect : MonoBehaviour
{
}
