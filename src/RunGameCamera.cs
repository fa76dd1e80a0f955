/*
 * Controls the run-game camera through a public state. It first follows the cat, zoomed in. After
 * startCameraMoveTime seconds a coroutine switches to CAMERA_RETURN and enables TimeToMove, which
 * moves this transform and drives the zoom back out. In RUN_GAME the camera rises and widens as
 * the cat climbs. This class never enters RUN_GAME by itself; the public state field must be set
 * to it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RunGameCamera : MonoBehaviour {
    public CAMERA_STATE state;

    [SerializeField]
    private float defaultYPosition;
    [SerializeField]
    private float moveStartYPosition;
    [SerializeField]
    private float limitY = 1.0f;
    [SerializeField]
    [Space(15)]
    private float defaultCamerasize = 4.0f;
    [SerializeField]
    private float zoomCameraOffsetY;
    [SerializeField]
    private float startCameraMoveTime = 2.0f;
    [SerializeField]
    private float groundY = -4.3f;

    private Camera _camera;
    private Neko neko;
    
    private Transform cachiTransform;
    private TimeToMove timeToMove;
    public enum CAMERA_STATE
    {
        ZOOM_NEKO,
        CAMERA_RETURN,
        RUN_GAME,
    }
    // Use this for initialization
    void Start () {
        _camera = this.GetComponent<Camera>();
        // Requires a scene object named TamanojouVer4 with a Neko component.
        neko = GameObject.Find("TamanojouVer4").GetComponent<Neko>();
        cachiTransform = this.GetComponent<Transform>();
        timeToMove = GetComponent<TimeToMove>();

        StartCoroutine("CameraReturn");

    }
	
	// Update is called once per frame
	void Update () {
        switch (state)
        {
            case CAMERA_STATE.ZOOM_NEKO:
                this.transform.position = new Vector3(neko.transform.position.x,neko.transform.position.y + zoomCameraOffsetY, this.transform.position.z);
                break;
            case CAMERA_STATE.CAMERA_RETURN:
                // LarpValue returns a size interpolated from 2.5 to defaultCamerasize over
                // TimeToMove's duration, counted from when it was enabled; once that time has
                // passed, it keeps returning defaultCamerasize.
                _camera.orthographicSize =  timeToMove.LarpValue(_camera.orthographicSize , 2.5f, defaultCamerasize);
                break;
            case CAMERA_STATE.RUN_GAME:
                RunCameraUpdate();
                break;
        }
    }

    private void RunCameraUpdate()
    {
        // Example: with moveStartYPosition 0, defaultYPosition 0 and the cat at y 2.5, the camera
        // y is clamped from 2.5 to limitY 1, while the size becomes 4 + 2.5/5 = 4.5 and is not
        // clamped. When the cat is exactly at moveStartYPosition, nothing changes.
        if (moveStartYPosition < neko.transform.position.y)
        {
            cachiTransform.transform.position = new Vector3(0.0f, defaultYPosition + (neko.transform.position.y - moveStartYPosition), -10);
            
            float distance = (neko.transform.position.y - moveStartYPosition);

            this._camera.orthographicSize = defaultCamerasize + (distance / 5.0f);

            if (cachiTransform.transform.position.y >  limitY)
            {
                cachiTransform.transform.position = new Vector3(0.0f, limitY, -10);
            }
        }
        else  if(moveStartYPosition > neko.transform.position.y)
        {
            cachiTransform.transform.position = new Vector3(0.0f, defaultYPosition, -10);
            this._camera.orthographicSize = defaultCamerasize;
        }
    }

    IEnumerator CameraReturn()
    {
        yield return new WaitForSeconds(startCameraMoveTime);
        this.state = CAMERA_STATE.CAMERA_RETURN;
        timeToMove.enabled = true;
    }

}
