/*
 * Raises the static OnTouched event when a left mouse press casts a ray from targetCamera onto
 * this object's box collider.
 */
using UnityEngine;

public class BackButtonScript : MonoBehaviour
{
    public Camera targetCamera;

    private BoxCollider thisCollider;
    private RaycastHit mouseRaycastHit;

    public static event System.Action OnTouched;

    void Awake()
    {
        thisCollider = (BoxCollider)this.GetComponent(typeof(BoxCollider));
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Ray mouseRay = targetCamera.ScreenPointToRay(Input.mousePosition);
            // Only this collider is tested, so objects in front of the button do not block the
            // press.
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
