using UnityEngine;

/// <summary>
/// Footprint effect of a stealthy character; it stays under its Owner.
/// </summary>
public class StealthFootprints : MonoBehaviour
{
    public GameObject Owner;

    void Update()
    {
        if (Owner != null)
            transform.position = Owner.transform.position;
    }
}
