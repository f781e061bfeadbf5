using UnityEngine;

namespace SWS
{
    /// <summary>
    /// Marks the HUD that DinausarScript and OpponentDinausars fetch it from.
    /// </summary>
    public class PositionManager : MonoBehaviour
    {
    }
}
