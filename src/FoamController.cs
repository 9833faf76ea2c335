using UnityEngine;

// The foam around a diving ship; it is shown and hidden through its object.
public class FoamController : MonoBehaviour
{
}
