/*
 * In Awake, keeps one child obstacle active and deactivates the rest. The index comes from one of
 * three sources. In test mode it is a fixed test index. On the first try, or when there is no
 * GameControler, it is a fresh random pick stored in PlayerPrefs under the scene name plus the
 * object name. On later tries it is that stored pick, so retries see the same obstacle.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RandomObstacles : MonoBehaviour
{
    private GameObject[] obstacles;
    private int whichObstacle;

    public bool test = false;
    public int whichRandomTest;

    void Awake()
    {
        if (test)
        {
            whichObstacle = whichRandomTest;
            Debug.LogError(gameObject.name + " ,TEST. Aktywna przeszkoda: " + whichObstacle);

            for (int i = 0; i < transform.childCount; i++)
            {
                if (i != whichObstacle)
                    transform.GetChild(i).gameObject.SetActive(false);
            }
        }
        else if(!GameControler.Instance || GameControler.Instance.firstTry)
        {
            // Integer Range excludes the max, so three children give 0, 1 or 2.
            whichObstacle = UnityEngine.Random.Range(0, transform.childCount);

            PlayerPrefs.SetInt(SceneManager.GetActiveScene().name + gameObject.name, whichObstacle);
            
            for (int i = 0; i < transform.childCount; i++)
            {
                if (i != whichObstacle)
                    transform.GetChild(i).gameObject.SetActive(false);
            }
        }
        else
        {
            // A missing key reads as 0, which selects the first child.
            whichObstacle = PlayerPrefs.GetInt(SceneManager.GetActiveScene().name + gameObject.name);

            for (int i = 0; i < transform.childCount; i++)
            {
                if (i != whichObstacle)
                    transform.GetChild(i).gameObject.SetActive(false);
            }
        }
        
        // A negative index leaves every child switched off in the loops above, so the first child
        // is switched back on.
        if(whichObstacle < 0)
        {
            Debug.LogError("cos jebales kolego bo wylosowalo ponizej 0");
            transform.GetChild(0).gameObject.SetActive(true);
        }
        
    }
}
