/*
 * Builds an on-screen checklist that shows or hides detail objects, switches cameras and shows or
 * hides all ships. Start copies the current active and enabled states into parallel flag arrays
 * and collects the ShipController objects, so it must run before the first OnGUI. Each OnGUI pass
 * draws one toggle per entry and hands the result to a helper that acts only when the value
 * differs from the stored flag. The camera set as _myCamera is never disabled; turning it off
 * narrows its culling mask to this object's layer instead.
 */
using UnityEngine;

public class DetailFilter : MonoBehaviour
{
    public GameObject[] _details;
    public Camera _myCamera;
    public Camera[] _cameras;

    /// <summary>
    /// Full culling mask captured in Start and restored when _myCamera is toggled back on.
    /// </summary>
    private int _myCameraMask;

    private bool[] _signs;
    private bool[] _camSigns;

    private GameObject[] _ships;
    private bool _showShip;

    private GUIStyle _style;

	// Use this for initialization
	void Start () {
        _style = new GUIStyle();
        _style.fontSize = 32;

        _signs = new bool[_details.Length];
        for (int i = 0; i < _signs.Length; i++)
        {
            _signs[i] = _details[i].active;
        }

        _camSigns = new bool[_cameras.Length];
        for (int i = 0; i < _camSigns.Length; i++)
        {
            _camSigns[i] = _cameras[i].enabled;
        }

        _myCameraMask = _myCamera.cullingMask;

        _showShip = true;
        // FindObjectsOfType returns only active objects, so the ship list holds just the ships
        // present when Start runs.
        ShipController[] ships = FindObjectsOfType(typeof(ShipController)) as ShipController[];
        if (ships != null)
        {
            _ships = new GameObject[ships.Length];
            for (int i = 0; i < ships.Length; i++)
            {
                _ships[i] = ships[i].gameObject;
            }
        }
	}

    void OnGUI()
    {
        GUILayout.BeginVertical();

        for (int i = 0; i < _details.Length; i++)
        {
            // OnGUI runs for several events per frame, so the helpers compare against the stored
            // flags instead of acting on every call.
            bool sign = GUILayout.Toggle(_signs[i], _details[i].name, GUILayout.MinHeight(60));
            ActiveDetails(i, sign);
        }

        GUILayout.Space(100);

        for (int i = 0; i < _cameras.Length; i++)
        {
            bool sign = GUILayout.Toggle(_camSigns[i], _cameras[i].name, GUILayout.MinHeight(60));
            EnableCamera(i, sign);
        }

        bool val = GUILayout.Toggle(_showShip, "Ship", GUILayout.MinHeight(60));
        ActiveShips(val);

        GUILayout.EndVertical();
    }

    void ActiveShips(bool active)
    {
        if (active == _showShip)
            return;

        foreach (GameObject ship in _ships)
        {
            ship.SetActiveRecursively(active);
        }
        _showShip = active;
    }

    void ActiveDetails(int index, bool sign)
    {
        if (sign != _signs[index])
        {
            _details[index].SetActiveRecursively(sign);
            _signs[index] = sign;
        }
    }

    void EnableCamera(int index, bool sign)
    {
        if (sign == _camSigns[index])
            return;

        Camera camera = _cameras[index];
        if (camera == _myCamera)
        {
            if (sign)
            {
                _myCamera.cullingMask = _myCameraMask;
            }
            else
            {
                // Only this object's layer stays visible: for layer 8 the mask becomes 256.
                _myCamera.cullingMask = 1 << gameObject.layer;
            }
        }
        else
        {
            camera.enabled = sign;
        }
        _camSigns[index] = sign;
    }
}
