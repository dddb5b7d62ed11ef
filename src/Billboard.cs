using UnityEngine;

/// <summary>
/// Faces the camera each frame and scales with depth so it keeps a steady on-screen size.
/// </summary>
public class Billboard : MonoBehaviour
{
    private Camera cam;
    public float size = 1;

    void Start()
    {
        cam = Camera.main;
    }

    void LateUpdate()
    {
        if (cam == null)
        {
            cam = Camera.main;
        }
        transform.LookAt(cam.transform, cam.transform.up);
        transform.localScale = Vector3.one * CalculateGizmoScale(transform.position) * size;
        Vector3 rightAngles = transform.localRotation.eulerAngles;
        // Euler round trip rewrites the rotation that LookAt produced.
        transform.localRotation = Quaternion.Euler(rightAngles);
    }

    private float CalculateGizmoScale(Vector3 pos)
    {
        // Uses depth along the view axis rather than straight-line distance, so the size stays the
        // same across the screen.
        float distFromCam = Vector3.Dot(pos - cam.transform.position, cam.transform.forward);
        float pixelWidth = cam.pixelWidth;
        float pixelHeight = cam.pixelHeight;
        float h = Mathf.Sqrt(pixelWidth * pixelWidth + pixelHeight * pixelHeight) * Mathf.Tan(cam.fieldOfView * Mathf.Deg2Rad);
        // Lower bound keeps the scale positive when the object is at or behind the camera plane.
        return Mathf.Max(0.0001f, distFromCam / h * 100);// however large you want this thing to be. my thing is n pixels large. if the camera is orthographic, you can just return the orthographicSize and not do all the hard work above
    }
}
