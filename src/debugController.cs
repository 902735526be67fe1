/*
 * An empty MonoBehaviour: it declares no fields, methods or message handlers.
 */
using UnityEngine;

[System.Serializable]
public class debugController : MonoBehaviour
{
}
