/*
 * Offers a debug camera menu in which five GUI buttons each snap the main camera to a fixed
 * position, rotation and field of view, then hide the menu again. The chosen values are mirrored
 * into the public currentCam fields, so other code can read which view is active. Start hides the
 * object at once, so the buttons only appear after something else reactivates both the component
 * and its GameObject.
 */
using UnityEngine;
public class MenuTemp : MonoBehaviour
{
    public Vector3 currentCamPosition;
    public Quaternion currentCamRotation;
    public float currentCamFOV;
    public Pirate1Controller pirate1;
    public Pirate2Controller pirate2;

    public Vector3 cam1Position = new Vector3( 0f , 20.7f, -18.2f );
    public Quaternion cam1Rotation = Quaternion.Euler( 48.6f, 0 , 0 );

    public Vector3 cam2Position = new Vector3( 0f , 17f, -18.2f );
    public Quaternion cam2Rotation = Quaternion.Euler( 43.14f, 0 , 0 );

    public Vector3 cam3Position = new Vector3( 0f , 12.3f, -19.1f );
    public Quaternion cam3Rotation = Quaternion.Euler( 34.09f, 0 , 0 );

    public Vector3 cam4Position = new Vector3( 0f , 4.9f, -15.11f );
    public Quaternion cam4Rotation = Quaternion.Euler( 19.6f, 0 , 0 );

    public Vector3 cam5Position = new Vector3( 0f , 3.52f, -17.65f );
    public Quaternion cam5Rotation = Quaternion.Euler( 11f, 0 , 0 );

    /// <summary>
    /// Records preset 4 with a 35 degree field of view as the current view without moving the
    /// camera, then deactivates itself so OnGUI draws nothing until it is reactivated.
    /// </summary>
    private void Start()
    {
        gameObject.active = false;
        enabled = false;

        currentCamPosition = cam4Position;
        currentCamRotation = cam4Rotation;
        currentCamFOV = 35f;

    }

    /// <summary>
    /// Buttons are 100 by 30 pixels, stacked 30 pixels apart at x 10, from y 100 for cam1 to y 220
    /// for cam5. Each branch moves the camera, mirrors the values into the fields, then hides the
    /// menu, so a single click closes it.
    /// </summary>
    void OnGUI()
    {
        if (GUI.Button( new Rect( 10 , 100 , 100 , 30 ) , "cam1" ))
        {
            Camera.main.transform.position = cam1Position;
            Camera.main.transform.rotation = cam1Rotation;
            currentCamPosition = cam1Position;
            currentCamRotation = cam1Rotation;
            Camera.main.fov = 35f;
            currentCamFOV = 35f;
            gameObject.active = false;
            enabled = false;
        }
        if (GUI.Button( new Rect( 10 , 130 , 100 , 30 ) , "cam2" ))
        {
            Camera.main.transform.position = cam2Position;
            Camera.main.transform.rotation = cam2Rotation;
            currentCamPosition = cam2Position;
            currentCamRotation = cam2Rotation;
            Camera.main.fov = 35f;
            currentCamFOV = 35f;
            gameObject.active = false;
            enabled = false;
        }
        if (GUI.Button( new Rect( 10 , 160 , 100 , 30 ) , "cam3" ))
        {
            Camera.main.transform.position = cam3Position;
            Camera.main.transform.rotation = cam3Rotation;
            currentCamPosition = cam3Position;
            currentCamRotation = cam3Rotation;
            Camera.main.fov = 35f;
            currentCamFOV = 35f;
           gameObject.active = false;
            enabled = false;
        }
        if (GUI.Button( new Rect( 10 , 190 , 100 , 30 ) , "cam4" ))
        {
            Camera.main.transform.position = cam4Position;
            Camera.main.transform.rotation = cam4Rotation;
            currentCamPosition = cam4Position;
            currentCamRotation = cam4Rotation;
            Camera.main.fov = 35f;
            currentCamFOV = 35f;
            gameObject.active = false;
            enabled = false;
        }
        // Preset 5 is the only one that narrows the field of view, to 25 instead of 35.
        if (GUI.Button( new Rect( 10 , 220 , 100 , 30 ) , "cam5" ))
        {
            Camera.main.transform.position = cam5Position;
            Camera.main.transform.rotation = cam5Rotation;
            currentCamPosition = cam5Position;
            currentCamRotation = cam5Rotation;
            Camera.main.fov = 25f;
            currentCamFOV = 25f;
            gameObject.active = false;
            enabled = false;
        }
    }
}
