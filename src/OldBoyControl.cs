/*
 * An empty behaviour; the kill trigger test expects its removal.
 */
using UnityEngine;

[System.Serializable]
public class OldBoyControl : MonoBehaviour
{
}
