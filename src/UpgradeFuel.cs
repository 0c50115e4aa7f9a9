using UnityEngine;

public class UpgradeFuel : MonoBehaviour {
}
