/*
 * Holds nothing; it is one of the parts the old boy loses.
 */
using UnityEngine;

[System.Serializable]
public class ScoreGemGui : MonoBehaviour
{
}
