/*
 * Raises the static OnTouched event when a left mouse press casts a ray from targetCamera onto
 * this object's sphere collider.
 */
using UnityEngine;

public class BookInHandScript : MonoBehaviour
{
    public Camera targetCamera;
    
    private SphereCollider thisCollider;
    private RaycastHit mouseRaycastHit;

    public static event System.Action OnTouched;

    void Start()
    {
        // The collider is looked up in Start, which still runs before the first Update that uses
        // it.
        thisCollider = (SphereCollider)this.GetComponent(typeof(SphereCollider));
        mouseRaycastHit = new RaycastHit();
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Ray mouseRay = targetCamera.ScreenPointToRay(Input.mousePosition);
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
