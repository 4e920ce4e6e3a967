using UnityEngine;
public class MouseDrag : MonoBehaviour
{
    private void Awake()
    {
        spring = gameObject.GetComponent<SpringJoint2D>();
        // The anchor starts at the object itself, so an enabled spring pulls nowhere.
        spring.connectedAnchor = gameObject.transform.position;
        gameObject.AddComponent<LineRenderer>();
    }

    private void OnMouseDown()
    {
        if (GlobalVariables.canDrag)
        {//attaches spring on mousedown
            spring.enabled = true;
            spring.connectedAnchor = gameObject.transform.position; // anchors the spring at the object's current position
        }
    }

    private void OnMouseDrag()
    {
        // Needs the spring enabled, so a press made while dragging was off moves nothing.
        if (spring.enabled && GlobalVariables.canDrag)
        {//stores current mouse position and pulls object towards it
            // Storing it as a Vector2 drops z, so the anchor sits in the 2D plane.
            Vector2 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            spring.connectedAnchor = mousePos;
        }
    }

    private void OnMouseUp()
    {
        if (GlobalVariables.canDrag)
        {//stops attachement
            // The spring stays enabled if dragging was turned off mid-drag.
            spring.enabled = false;
        }
    }

    public SpringJoint2D spring;
}
