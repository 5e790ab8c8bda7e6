/*
 * Points an on-screen arrow toward this object whenever it leaves the main camera's view. Each
 * frame, a ray cast from the world origin toward the object finds where it crosses layer 8, and
 * that point anchors, rotates and labels the arrow.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArrowIndicator : MonoBehaviour {
    RaycastHit2D hit;
    Vector2 viewportPosition;
    Vector2 arrowAnchor;
    Image arrow;
    DistanceText distanceText;
    RectTransform arrowTransform;
    int layerMask;
    float angle;
    private void Start()
    {
        // Mask selecting layer 8 only.
        layerMask = 1 << 8;
        viewportPosition = Camera.main.WorldToViewportPoint(transform.position);
        arrow = GameObject.Find("ArrowIndicator").GetComponent<Image>();
        arrowTransform = arrow.GetComponent<RectTransform>();
        distanceText = arrow.GetComponent<DistanceText>();
    }

    // Update is called once per frame
    void Update()
    {
        if (gameObject.name == "BulletRed(Clone)")
        {
            arrow.color = new Color(1f, 0.7f, 0.7f);
        }
        else
        {
            arrow.color = new Color(0.6f, 0.8f, 1f);
        }
        viewportPosition = Camera.main.WorldToViewportPoint(transform.position);
        // Viewport coordinates run from 0 to 1 on screen, so any value outside that range means
        // the object is off screen.
        if ((viewportPosition.x > 1) || (viewportPosition.x < 0) || (viewportPosition.y > 1) || (viewportPosition.y < 0))
        {
            arrow.enabled = true;
            hit = Physics2D.Raycast(new Vector2(0, 0), transform.position, 100f, layerMask);
            // The shown distance is ten times the world distance from the ray's hit point to the
            // object.
            distanceText.SetDistanceText(Vector2.Distance(hit.point, transform.position)*10);
            // Vector2.Angle is unsigned (0 to 180), so the side is restored by negating it when
            // the hit lies right of the origin.
            angle = Vector2.Angle(transform.position,Vector2.up);
            if (hit.point.x >0)
            {
                angle = -angle;

            }

            arrowAnchor = Camera.main.WorldToViewportPoint(hit.point);
            arrowTransform.anchorMin = new Vector2(arrowAnchor.x, arrowAnchor.y);
            arrowTransform.anchorMax = new Vector2(arrowAnchor.x, arrowAnchor.y);
            arrowTransform.eulerAngles = new Vector3(0, 0, angle);
        }
        else
        {
            arrow.enabled = false;
        }
    }
    private void OnDestroy()
    {
        arrow.enabled = false;
    }
}
