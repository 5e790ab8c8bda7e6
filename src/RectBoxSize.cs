/*
 * Keeps a BoxCollider2D the same size as its RectTransform and centred on it. Missing references
 * are filled from this object, or for the canvas from the nearest parent Image. The collider is
 * sized at start and again whenever the parent rect's width or height changes.
 */
using UnityEngine;

public class RectBoxSize : MonoBehaviour {

    public RectTransform objectRect;
    public RectTransform parentCanvas;

    public BoxCollider2D boxCollider;

    Rect canvasOld;

    // Use this for initialization
    void Start () {

        if (parentCanvas == null)
        {
            parentCanvas = GetComponentInParent<UnityEngine.UI.Image>().GetComponent<RectTransform>();
        }

        canvasOld = parentCanvas.rect;


        if (boxCollider == null)
        {
            boxCollider = this.GetComponent<BoxCollider2D>();
        }

        if (objectRect == null)
        {
            objectRect = this.GetComponent<RectTransform>();
        }

        boxCollider.size = objectRect.rect.size;
        boxCollider.offset = new Vector2(0, 0);
    }
	
	// Update is called once per frame
	void Update () {

        // Only width and height are compared, so a move without a resize does not refit the
        // collider.
        if (canvasOld.width != parentCanvas.rect.width || canvasOld.height != parentCanvas.rect.height)
        {
            boxCollider.size = objectRect.rect.size;
            boxCollider.offset = new Vector2(0, 0);
            canvasOld = parentCanvas.rect;
        }
	}
}
