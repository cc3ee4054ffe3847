using UnityEngine;

namespace PriviZo.ThreeDChart
{
    /// <summary>
    /// The component that chart code puts on a control object; ChartConfig.HideControl removes it.
    /// </summary>
    public class ChartControlBase : MonoBehaviour
    {
    }
}
