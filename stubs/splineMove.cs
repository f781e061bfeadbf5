// Stand-in for the path-follower asset's splineMove component (SWS), which is not on these
// machines: a behaviour and nothing more, since src/ only enables and disables it. The host's
// `move` command stands in for its moving.
using UnityEngine;

namespace SWS
{
    public class splineMove : MonoBehaviour { }
}
