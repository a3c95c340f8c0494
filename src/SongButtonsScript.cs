/*
 * Reports which song button was pressed. On a mouse press it tests each collider in order and
 * raises OnSelected with that collider's position plus one, which matches the book's section
 * numbers, where 0 is the index.
 */
using UnityEngine;

public class SongButtonsScript : MonoBehaviour
{
    public Camera targetCamera;
    public BoxCollider[] colliders;

    private RaycastHit mouseRaycastHit;
    
    public static event System.Action<int> OnSelected;

    void Start()
    {
        mouseRaycastHit = new RaycastHit();
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Ray mouseRay = targetCamera.ScreenPointToRay(Input.mousePosition);
            for (int i = 0; i < colliders.Length; i++)
            {
                BoxCollider thisCollider = colliders[i];
                // The loop stops at the first collider hit, so where buttons overlap, the lower
                // index wins.
                if (thisCollider.Raycast(mouseRay, out mouseRaycastHit, Mathf.Infinity))
                {
                    if (OnSelected != null)
                    {
                        OnSelected(i + 1); // this offset begins after 0 is index
                    }
                    break;
                }
            }
        }
    }
}
