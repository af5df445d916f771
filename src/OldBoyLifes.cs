/*
 * No fields or methods; the kill trigger test expects it gone.
 */
using UnityEngine;

[System.Serializable]
public class OldBoyLifes : MonoBehaviour
{
}
