/*
 * Gives each cloud a random look and placement once, at Start: a random sprite, random X and Y
 * flips, and one of three depth bands (-1, 1 or 2). The band sets the cloud's Z range, scale
 * range, sorting layer, position jitter and color palette. Sorting order comes from the chosen
 * depth, so farther clouds draw behind nearer ones.
 */
using UnityEngine;
using UnityEngine.UI;

public class Cloud : MonoBehaviour
{
    /// <summary>
    /// Must hold at least one sprite, because Random.Range(0, 0) returns 0 and indexing an empty
    /// array throws. The same holds for the color array of whichever band gets picked.
    /// </summary>
    public Sprite[] cloudsSprites;
    private SpriteRenderer thisSprite;

    private int whichSprite;
    private int whichCloud;
    private float whichSize;
    private int ifFlippedX;
    private int ifFlippedY;
    private int whichColor;
    private float whichZ;

    public Color[] cloud2Colors;
    public Color[] cloud1Colors;
    public Color[] cloudM1Colors;

    [Header("Layer")]
    public string cloud1layer = "MidLayer-2";
    public string cloud0layer = "MidLayer-1";
    public string cloudM1layer = "BeforeEnemy";

    [Header("Position")]
    public float cloudM1MinZPos = -6;
    public float cloudM1MaxZPos = -1;

    public float cloud1MinZPos = 1.5f;
    public float cloud1MaxZPos = 4.5f;

    public float cloud2MinZPos = 5;
    public float cloud2MaxZPos = 12;

    [Header("Scale")]
    public float cloudM1MinScale = 2.5f;
    public float cloudM1MaxScale = 3.5f;

    public float cloud1MinScale = 1.5f;
    public float cloud1MaxScale = 2.5f;

    public float cloud2MinScale = 4.5f;
    public float cloud2MaxScale = 5f;

    void Start()
    {
        thisSprite = GetComponent<SpriteRenderer>();

        whichSprite = Random.Range(0, cloudsSprites.Length);
        thisSprite.sprite = cloudsSprites[whichSprite];

        ifFlippedX = Random.Range(0, 2);
        ifFlippedY = Random.Range(0, 2);

        if(ifFlippedX == 1)
        {
            thisSprite.flipX = true;
        }

        if (ifFlippedY == 1)
        {
            thisSprite.flipY = true;
        }

        // The int overload excludes the maximum, so this yields -1, 0, 1 or 2. The loop rerolls 0,
        // which leaves -1, 1 and 2 with one chance in three each.
        whichCloud = Random.Range(-1, 3);

        while (whichCloud == 0)
        {
            whichCloud = Random.Range(-1, 3);
        }

        switch (whichCloud)
        {
            case 2:

                whichZ = Random.Range(cloud2MinZPos, cloud2MaxZPos);
                whichSize = Random.Range(cloud2MinScale, cloud2MaxScale);

                transform.localScale = new Vector3(whichSize, whichSize, 1);
                // X and Y are jittered around the spawn point. Z is rounded to a whole unit, while
                // sortingOrder below still uses the unrounded whichZ.
                transform.position = new Vector3(transform.position.x + Random.Range(-12f, 14f), transform.position.y + Random.Range(-1f, 4f), Mathf.RoundToInt(whichZ));
                thisSprite.sortingLayerName = cloud1layer;

                // A farther cloud gets a lower order. For example, whichZ 7.34 gives
                // RoundToInt(734) * -1 = -734, which draws behind a cloud at 5.2 with order -520.
                thisSprite.sortingOrder = Mathf.RoundToInt(whichZ * 100) * -1;

                whichColor = Random.Range(0, cloud2Colors.Length);
                thisSprite.color = cloud2Colors[whichColor];

                break;

            case 1:

                whichZ = Random.Range(cloud1MinZPos, cloud1MaxZPos);
                whichSize = Random.Range(cloud1MinScale, cloud1MaxScale);

                transform.localScale = new Vector3(whichSize, whichSize, 1);
                transform.position = new Vector3(transform.position.x + Random.Range(-14f, 14f), transform.position.y + Random.Range(-1f, 1f), Mathf.RoundToInt(whichZ));
                thisSprite.sortingLayerName = cloud0layer;
                thisSprite.sortingOrder = Mathf.RoundToInt(whichZ * 100) * -1;

                whichColor = Random.Range(0, cloud1Colors.Length);
                thisSprite.color = cloud1Colors[whichColor];

                break;

            case -1:


                whichZ = Random.Range(cloudM1MinZPos, cloudM1MaxZPos);
                whichSize = Random.Range(cloudM1MinScale, cloudM1MaxScale);

                transform.localScale = new Vector3(whichSize, whichSize, 1);
                // Unlike the other bands, Z keeps the unrounded whichZ. The two Y terms add up to
                // an offset between about -1.5 and 0.5.
                transform.position = new Vector3(transform.position.x + Random.Range(-14f, 14f), transform.position.y + Random.Range(0f,1.5f) + Random.Range(-1,-1.5f), whichZ);

                thisSprite.sortingLayerName = cloudM1layer;

                thisSprite.sortingOrder = Mathf.RoundToInt(whichZ * 100) * -1;
                whichColor = Random.Range(0, cloudM1Colors.Length);

                thisSprite.color = cloudM1Colors[whichColor];
                break;
        }
    }
}
