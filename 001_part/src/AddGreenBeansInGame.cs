/*
 * Singleton whose AddGreanBeans passes the Inspector value greenBeansToAdd to
 * PointsAndStarsCotroller.AddPoints. In Awake any later copy destroys its whole game object, so
 * Instance stays the first one awake.
 */
using UnityEngine;

public class AddGreenBeansInGame : MonoBehaviour
{
    public static AddGreenBeansInGame Instance { get { return instance; } }
    static AddGreenBeansInGame instance = null;

    public int greenBeansToAdd;

    private void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        else
        {
            instance = this;
        }
    }

    public void AddGreanBeans()
    {
        PointsAndStarsCotroller.Instance.AddPoints(greenBeansToAdd);
    }
}
