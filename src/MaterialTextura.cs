/*
 * Holds an inspector-assigned array of materials for other components to read.
 */
using UnityEngine;

[System.Serializable]
public class MaterialTextura : MonoBehaviour {

    public Material[] materialTextura;
}
