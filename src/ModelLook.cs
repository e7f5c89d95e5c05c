using UnityEngine;

/// <summary>
/// Zooms the view container. The main and challenge screens use the first zoom, the shop tabs the
/// second. Each zoom is applied at once, so it holds while this component is disabled.
/// </summary>
public class ModelLook : MonoBehaviour
{
    public float firstZoom;
    public float secondZoom;

    public void SetFirstZoom()
    {
        transform.localScale = new Vector3(firstZoom, firstZoom, firstZoom);
    }

    public void SetSecondZoom()
    {
        transform.localScale = new Vector3(secondZoom, secondZoom, secondZoom);
    }
}
