/*
 * Empty MonoBehaviour with no fields or methods; attaching it does nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GamepadDetector : MonoBehaviour
{
    
}
