using UnityEngine;

namespace PriviZo.ThreeDChart
{
    /// <summary>
    /// One chart of ChartConfig.ChartList.
    /// </summary>
    public class ItemChart : MonoBehaviour
    {
    }
}
