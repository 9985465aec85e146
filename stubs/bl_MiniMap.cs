// Stand-in for the bl_MiniMap asset: the map's target is recorded, no map is drawn.
using UnityEngine;

public class bl_MiniMap : MonoBehaviour
{
    public GameObject target;

    public void SetTarget(GameObject newTarget) => target = newTarget;
}
