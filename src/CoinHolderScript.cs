/*
 * Stacks instantiated coin prefabs upward from a start offset, adds to a static running total
 * shared by all holders, and raises a sound event once per addCoins call. reset destroys the stack
 * and zeroes the total.
 */
using UnityEngine;
using System.Collections;

public class CoinHolderScript : MonoBehaviour {

    public GameObject prefab;
    public Vector3 offset;
    private Vector3 currentOffset;
    private ArrayList coins;
    public static int currentTotal;

    public static event System.Action<string> OnAudioEvent;

    void Awake()
    {
        reset();
    }

    public void addCoins(int numberOfCoins)
    {
        for (int i=0; i<numberOfCoins; i++)
        {
            var coin = (GameObject) Instantiate(prefab, currentOffset, Quaternion.identity);
            coin.transform.localScale = new Vector3(5,5,5);
            // Raises the next spawn point by this coin's scaled height. With a height of 0.2,
            // three coins sit at offset.y, +0.2 and +0.4, and the next coin goes at +0.6.
            currentOffset.y += coin.renderer.bounds.size.y;
            coins.Add(coin);
        }
        // A zero count still raises the sound event.
        currentTotal += numberOfCoins;
        if (OnAudioEvent != null)
        {
            OnAudioEvent(AudioEffectNames.COINS_ADD);
        }
    }

    public void reset()
    {
        
        if (coins!=null)
        {
            foreach (GameObject coin in coins)
            {
                Destroy(coin);
            }
        }
        currentTotal = 0;
        coins = new ArrayList();
        currentOffset = new Vector3(offset.x, offset.y, offset.z);
    }

}
