/*
 * A clickable toggle that flips a shared on/off flag when a mouse press hits its box collider. It
 * then shows the texture for the new state and raises OnTouched. BookScript reads the static flag
 * to choose the audio channel.
 */
using UnityEngine;

public class AudioButtonScript : MonoBehaviour
{
    public Camera targetCamera;
    public Texture2D[] textures;
    
    /// <summary>
    /// Static, so the state is shared by all instances and persists across scene reloads in the
    /// same session.
    /// </summary>
    public static bool toggled = true;

    private BoxCollider thisCollider;
    private RaycastHit mouseRaycastHit;

    public static event System.Action OnTouched;

    void Awake()
    {
        thisCollider = (BoxCollider)this.GetComponent(typeof(BoxCollider));
        changeTexture();
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Ray mouseRay = targetCamera.ScreenPointToRay(Input.mousePosition);
            if (thisCollider.Raycast(mouseRay, out mouseRaycastHit, Mathf.Infinity))
            {
                toggled = !toggled;
                changeTexture();
                if (OnTouched != null)
                {
                    OnTouched();
                }
            }
        }
    }

    void changeTexture() 
    {
        // Index 0 is shown when on and 1 when off, so textures needs at least two entries;
        // changing sharedMaterial affects every object that uses it.
        renderer.sharedMaterial.SetTexture("_MainTex", textures[toggled ? 0 : 1]);
    }
}
