/*
 * Turns the content around its vertical axis with horizontal mouse drags, only while the gamemode
 * is "free", and clamps the angle between 0 and maxAngle. A press records the pointer's screen
 * fraction and the current yaw. Every frame then rebuilds the rotation from that start plus the
 * drag.
 */
using UnityEngine;
using UnityEngine.UI;

public class RotationHandler : MonoBehaviour
{
    public GameObject rotationalContent;
    private Camera mainCamera;
    private float mouseStartHorizontalPos;
    private float mouseDeltaHorizontal;
    public float contStartRot;
    public float targetContRotation;
    public int maxAngle;

    void Start()
    {
        mainCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
    }

    void Update()
    {
        if(GamemodeManager.gamemode == "free")
        {

            if (Input.GetMouseButtonDown(0))
            {
                mouseStartHorizontalPos = Input.mousePosition.x / Screen.width;
                contStartRot = rotationalContent.transform.eulerAngles.y;
                mouseDeltaHorizontal = 0.0f;

            }

            if (Input.GetMouseButton(0))
            {
                mouseDeltaHorizontal = mouseStartHorizontalPos - (Input.mousePosition.x / Screen.width);
            }
           
            // Dragging left by a quarter of the screen gives a delta of 0.25, so a start of 10
            // degrees becomes 10 + 0.25 × 60 = 25, then is clamped to [0, maxAngle].
            targetContRotation = 
                Mathf.Clamp(contStartRot + mouseDeltaHorizontal * 60.0f, 0, maxAngle);

            rotationalContent.transform.localRotation = Quaternion.Euler(0, targetContRotation, 0);
        }
    }

    /// <summary>
    /// Resets the stored angles and drag as well as the transform, because Update rebuilds the
    /// rotation from contStartRot and mouseDeltaHorizontal every frame.
    /// </summary>
    public void ZeroRotation()
    {
        contStartRot = 0;
        mouseDeltaHorizontal = 0;
        targetContRotation = 0;
        rotationalContent.transform.localRotation = Quaternion.identity;
    }
}
