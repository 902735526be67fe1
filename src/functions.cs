/*
 * An empty MonoBehaviour with no fields or methods, so Bind wires nothing here.
 */
using UnityEngine;

[System.Serializable]
public class functions : MonoBehaviour
{
}
