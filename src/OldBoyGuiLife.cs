/*
 * An empty MonoBehaviour that the kill trigger test expects to be removed.
 */
using UnityEngine;

[System.Serializable]
public class OldBoyGuiLife : MonoBehaviour
{
}
