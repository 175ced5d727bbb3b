// Stand-in for the MiniMap plug-in, which is not rebuilt here: each class keeps what it is given.
using UnityEngine;

public class bl_MiniMap : MonoBehaviour
{
    public GameObject Target;
    public void SetTarget(GameObject target) => Target = target;
}

public class bl_MMCompass : MonoBehaviour
{
    public Transform Target;
}

public class bl_MiniMapItem : MonoBehaviour
{
    public bool hidden;
    public void HideItem() => hidden = true;
}
