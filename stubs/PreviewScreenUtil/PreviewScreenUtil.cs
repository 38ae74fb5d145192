// Stand-in for PreviewScreenUtil (global namespace), a screen helper of an outside package: the
// rectangle in screen pixels that an object's sprite or mesh covers as Camera.main sees it.
using UnityEngine;

public static class PreviewScreenUtil
{
    public static Rect getObjectBounds(GameObject gameObject)
    {
        Bounds local = new Bounds();
        SpriteRenderer spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
        MeshFilter meshFilter = gameObject.GetComponent<MeshFilter>();
        if (spriteRenderer != null && spriteRenderer.sprite != null) local = spriteRenderer.sprite.bounds;
        else if (meshFilter != null && meshFilter.mesh != null) local = meshFilter.mesh.bounds;

        Camera camera = Camera.main;
        Rect rect = new Rect();
        for (int corner = 0; corner < 8; corner++)
        {
            Vector3 point = local.center + Vector3.Scale(local.extents, new Vector3(corner % 2 * 2 - 1, corner / 2 % 2 * 2 - 1, corner / 4 * 2 - 1));
            Vector3 screen = camera.WorldToScreenPoint(gameObject.transform.TransformPoint(point));
            if (corner == 0) rect = new Rect(screen.x, screen.y, 0f, 0f);
            rect.xMin = Mathf.Min(rect.xMin, screen.x);
            rect.yMin = Mathf.Min(rect.yMin, screen.y);
            rect.xMax = Mathf.Max(rect.xMax, screen.x);
            rect.yMax = Mathf.Max(rect.yMax, screen.y);
        }
        return rect;
    }
}
