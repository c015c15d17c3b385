// Stand-in for the BlurEffect camera image effect, part of the renderer: a plain behaviour that
// is switched on and off.
using UnityEngine;

public class BlurEffect : MonoBehaviour
{
}
