/*
 * On the frame the primary button goes down, casts a ray from targetCamera through the pointer
 * against this object's sphere collider alone. On a hit it raises a static event that every
 * instance shares.
 */
using UnityEngine;

public class CreditsCloseButton : MonoBehaviour
{

    public static event System.Action OnTouched;

    private SphereCollider thisCollider;
    private RaycastHit mouseRaycastHit;

    public Camera targetCamera;

    // Use this for initialization
    void Start()
    {
        mouseRaycastHit = new RaycastHit();
        thisCollider = GetComponent<SphereCollider>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Ray mouseRay = targetCamera.ScreenPointToRay(Input.mousePosition);
            // Collider.Raycast tests only this collider, so other objects in front do not block
            // the hit.
            if (thisCollider.Raycast(mouseRay, out mouseRaycastHit, Mathf.Infinity))
            {
                if (OnTouched != null)
                {
                    OnTouched();
                }
            }
        }
    }
}
