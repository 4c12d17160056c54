// Stand-in for the minimap plug-in: nothing is drawn, the map only keeps its target.
using UnityEngine;

public class bl_MiniMap : MonoBehaviour
{
    public GameObject m_Target;
}

public class bl_MiniMapItem : MonoBehaviour
{
    /// <summary>Hides the item's icon: the component turns off.</summary>
    public void HideItem() { enabled = false; }
}
