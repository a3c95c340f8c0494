/*
 * Raises the static OnTouched event when a left mouse press casts a ray from targetCamera onto
 * this object's box collider.
 */
using UnityEngine;

public class IndexButtonScript : MonoBehaviour
{
    public Camera targetCamera;
    
    private BoxCollider thisCollider;
    private RaycastHit mouseRaycastHit;

    /// <summary>
    /// The event is static, so a listener hears presses on any instance of this button.
    /// </summary>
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
