/*
 * Inspector settings that ElectricFish and ElectricFishSmall in its children copy when they start.
 */
using UnityEngine;

public class ElectricFishParameter : MonoBehaviour
{
    public float maxStayTime;
    public bool instantKill;
}
