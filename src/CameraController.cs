/*
 * Chooses and aims the camera shown after game over. Start registers with CameraManager, disables
 * every camera but the first and hides the collision cube. Once GameManager reports game over,
 * SelectCamera picks a camera from CameraManager's mode (matrix, fireworks, gas station, wide
 * angle) or from the zone letter held by the CollisionCube script, and WaitToChange blocks further
 * switches for a set time. Update turns currentCamera toward the cube, except on the three
 * fixed-aim cameras, and SnapCamera aims it at once after a switch. In matrix mode a dedicated
 * camera orbits a target that CameraManager supplies.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CameraController : MonoBehaviour
{
    /// <summary>
    /// The values index cameraList directly, so the list must hold at least 13 cameras in this
    /// order.
    /// </summary>
    public enum CameraId
    {
        CamDefault,
        CamA,
        CamB,
        CamC,
        CamD,
        CamAWide,
        CamBWide,
        CamCWide,
        CamDWide,
        CamFireworks,
        CamReallyWide,
        CamGas,
        CamMatrix
    }

    /// <summary>
    /// Adding 4 moves CamA..CamD (1..4) to CamAWide..CamDWide (5..8); for example, CamC 3 + 4 = 7 =
    /// CamCWide.
    /// </summary>
    private const int wideOffset = 4;
    public List<Camera> cameraList;
    public GameObject collisionCube;
    private CollisionCube collisionCubeScript;
    public GameManager gameManager;
    public Camera currentCamera;
    /// <summary>
    /// Orbit angle in degrees, taken from the previous camera's yaw when matrix mode switches in.
    /// </summary>
    private float matrixAngle = 0;
    private Transform cachedCubeTrans;
    /// <summary>
    /// Cleared while a WaitToChange cool-down runs; SelectCamera switches only when this is true or
    /// force is passed.
    /// </summary>
    private bool ableToChange = true;

    /// <summary>
    /// Resets time scale and physics step to 1 and 0.02 so values changed while this controller was
    /// alive do not carry past it.
    /// </summary>
    void OnDestroy()
    {
        Time.timeScale = 1;
        Time.fixedDeltaTime = 0.02f;
    }

    // Use this for initialization
    void Start()
    {
        // new way!
		CameraManager.Instance.Controller = this;
        
        currentCamera = cameraList[0];
        for (int i = 1; i < cameraList.Count; i++)
        {
            cameraList[i].enabled = false;
        }

        cachedCubeTrans = collisionCube.transform;
        collisionCube.renderer.enabled = false;
        collisionCubeScript = collisionCube.GetComponent<CollisionCube>();

        
        CameraManager.Instance.Reset();
    }

    /// <summary>
    /// Priority order: matrix mode first (it returns whatever the cool-down state), then fireworks,
    /// gas station, zones A to D, and otherwise the default camera.
    /// </summary>
    void SelectCamera(bool force)
    {
        if (!gameManager.GameOver)
            return;
		
		int offset = 0;
        float extraTime = 0;
		
        if (CameraManager.Instance.IsMatrixMode())
        {
            Camera preCam = currentCamera;
            // The angle is copied only when SetActiveCamera returns true.
            if (CameraManager.Instance.SetActiveCamera((int)CameraId.CamMatrix))
            {
                matrixAngle = preCam.transform.eulerAngles.y;
            }   
            return;
        }

        if (CameraManager.Instance.IsWideAngle())
        {
            // Wide mode adds 0.66 s to the zone hold; for example, zone B gives CamBWide (2 + 4 =
            // 6) held for 1.5 + 0.66 = 2.16 s.
            extraTime = 0.66f;
            offset = wideOffset;
        }

        if (ableToChange || force)
        {
            if (CameraManager.Instance.IsFireworks())
            {
                StartCoroutine(WaitToChange(2));
                CameraManager.Instance.SetActiveCamera((int)CameraId.CamFireworks);
            }
            else if (CameraManager.Instance.IsGasStation())
            {
                StartCoroutine(WaitToChange(2.5f));
                CameraManager.Instance.SetActiveCamera((int)CameraId.CamGas);
            }
            else if (collisionCubeScript.currentlyIn == "A")
            {
                StartCoroutine(WaitToChange(1.5f + extraTime));
                CameraManager.Instance.SetActiveCamera((int)CameraId.CamA + offset);
                SnapCamera();
            }
            else if (collisionCubeScript.currentlyIn == "B")
            {
                StartCoroutine(WaitToChange(1.5f + extraTime));
                CameraManager.Instance.SetActiveCamera((int)CameraId.CamB + offset);
                SnapCamera();
            }
            else if (collisionCubeScript.currentlyIn == "C")
            {
                StartCoroutine(WaitToChange(1.5f + extraTime));
                CameraManager.Instance.SetActiveCamera((int)CameraId.CamC + offset);
                SnapCamera();
            }
            else if (collisionCubeScript.currentlyIn == "D")
            {
                StartCoroutine(WaitToChange(1.5f + extraTime));
                CameraManager.Instance.SetActiveCamera((int) CameraId.CamD + offset);
                SnapCamera();
            }
            else // center or something!
            {
                // The default camera holds for 0.75 s, and wide mode changes neither this camera
                // nor its time.
                StartCoroutine(WaitToChange(0.75f));
                CameraManager.Instance.SetActiveCamera((int)CameraId.CamDefault);
                SnapCamera();
            }
        }
    }

    /// <summary>
    /// Coroutines can overlap when force is used, and each one sets ableToChange back to true when
    /// it ends, so an earlier one may end a later cool-down early.
    /// </summary>
    IEnumerator WaitToChange(float time)
    {
        ableToChange = false;
        yield return new WaitForSeconds(time);
        ableToChange = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (!gameManager.GameOver)
            return;

        // give us some leeway if MATRIX MODE because the vehicles re-arrange themselves
        if (CameraManager.Instance.IsMatrixMode() && CameraManager.Instance.MatrixModeUpdate())
        {
            // When MatrixModeUpdate returns true, any cool-down is dropped at once.
            ableToChange = true;
        }
        
		
		// In matrix mode SelectCamera runs every frame, whatever the cool-down state.
		if (ableToChange || CameraManager.Instance.IsMatrixMode())
        {
            SelectCamera(false);
        }


        if (CameraManager.Instance.IsMatrixMode())
        {
            GameObject target = CameraManager.Instance.MatrixModeObject();
            // The angle grows by matrixCamAngleSpeed degrees per second.
            matrixAngle += Time.deltaTime * CameraManager.matrixCamAngleSpeed;

            // Converts degrees to radians. For example, at 90 degrees sin is 1 and cos is 0, so
            // the offset is (radius, height, 0).
            Vector3 orbitOffset = new Vector3(Mathf.Sin(matrixAngle * Mathf.Deg2Rad) * CameraManager.matrixCamRadius, CameraManager.matrixCamHeight, Mathf.Cos(matrixAngle * Mathf.Deg2Rad) * CameraManager.matrixCamRadius);

            Camera cam = cameraList[(int) CameraId.CamMatrix];

            cam.transform.position = target.transform.position + orbitOffset;
            cam.transform.LookAt(target.transform.position);
        }

        // CamFireworks, CamReallyWide and CamGas keep their own aim.
        // Every other camera turns toward the cube at up to 15 degrees per second.
        if (currentCamera != cameraList[(int)CameraId.CamFireworks] && currentCamera != cameraList[(int)CameraId.CamReallyWide] && currentCamera != cameraList[(int)CameraId.CamGas])
        {
            cachedCubeTrans = collisionCube.transform;
            // Skips the turn when the cube and the camera share a position, because LookRotation
            // cannot use a zero vector.
            if (cachedCubeTrans.position != currentCamera.transform.position)
            {
                Quaternion lookAtCube = Quaternion.LookRotation(cachedCubeTrans.position - currentCamera.transform.position);
                currentCamera.transform.rotation = Quaternion.RotateTowards(currentCamera.transform.rotation, lookAtCube, 15 * Time.deltaTime);
            }
        }


        if (CameraManager.Instance.IsWideAngle())
        {
            // Only cameraList[0] widens: each frame its field of view moves a deltaTime fraction
            // of the remaining gap toward 85, about 1/60 of the gap at 60 fps.
            cameraList[0].fov = Mathf.Lerp(cameraList[0].fov, 85f, Time.deltaTime);
        }
    }

    /// <summary>
    /// Sets the same look-at rotation Update eases toward, but at once. It uses cachedCubeTrans,
    /// which Start sets to the cube's transform.
    /// </summary>
    void SnapCamera()
    {
        if (currentCamera != cameraList[(int)CameraId.CamFireworks] && currentCamera != cameraList[(int)CameraId.CamReallyWide] && currentCamera != cameraList[(int)CameraId.CamGas])
        {
            Quaternion lookAtCube = Quaternion.LookRotation(cachedCubeTrans.position - currentCamera.transform.position);
            currentCamera.transform.rotation = lookAtCube;
        }
    }
}
