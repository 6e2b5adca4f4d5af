/*
 * Places coin prefabs in the scene in three ways: a tier-weighted random prefab at each preset
 * position, a burst of 1 to 9 coins around a point, and a single prefab picked by tier. All three
 * index the same coinObj array, so its order matters; from tier 0 to 3 the weights shift toward
 * higher indices. The preset positions are also drawn in the editor.
 */
using UnityEngine;

public class CoinsSpawner : MonoBehaviour
{
    /// <summary>
    /// SpawnFixedCoins can reach index 3 and SpawnLostCoins uses 0 and 1; prefabs given to
    /// SpawnLostCoins need a CoinLogic component.
    /// </summary>
    public GameObject[] coinObj;
    public Vector3[] fixedPositions;

    /// <summary>
    /// Editor-only drawing: a yellow sphere of radius 1 per preset position, skipped when the
    /// component is disabled or the array is unassigned.
    /// </summary>
    void OnDrawGizmos()
    {
        if(!this.enabled) return;
        Gizmos.color = Color.yellow;
        if(fixedPositions != null)
        {
            foreach(Vector3 spawnPosition in fixedPositions)
            {
                Gizmos.DrawSphere(spawnPosition, 1);
            }
        }
    }

    /// <summary>
    /// Each position gets its own independent roll against cumulative percentage bands set by tier.
    /// </summary>
    public void SpawnFixedCoins(int tier)
    {
        int rand = 0;
        GameObject objToGen;

        int tier0Prob = 0, tier1Prob = 0, tier2Prob = 0;

        // Bands are out of 100, and whatever the three weights leave uncovered goes to coinObj[3]:
        // none for tier 0, 1 for tier 1, 10 for tier 2, 30 for tier 3. Any other tier, negatives
        // included, always yields coinObj[0].
        switch(tier)
        {
            case 0:
                tier0Prob = 50;
                tier1Prob = 30;
                tier2Prob = 20;
            break;
            case 1:
                tier0Prob = 40;
                tier1Prob = 35;
                tier2Prob = 24;
            break;
            case 2:
                tier0Prob = 30;
                tier1Prob = 30;
                tier2Prob = 30;
            break;
            case 3:
                tier0Prob = 10;
                tier1Prob = 25;
                tier2Prob = 35;
            break;
            default:
                tier0Prob = 100;
                tier1Prob = 0;
                tier2Prob = 0;
            break;
        }

        // fixedPositions must be assigned here, as it is iterated without a null check.
        foreach(Vector3 spawnPosition in fixedPositions)
        {
            // Integer Random.Range excludes the upper bound, so rand runs 0 to 99, one unit per
            // percent.
            rand = Random.Range(0,100);
            // Example with tier 3: the bands end at 10, 35 and 70, so rand 40 fails the first two
            // checks and picks coinObj[2], while rand 85 fails all three and picks coinObj[3].
            if(rand < tier0Prob)
                objToGen = coinObj[0];
            else if(rand < tier0Prob+tier1Prob)
                objToGen = coinObj[1];
            else if(rand < tier0Prob+tier1Prob+tier2Prob)
                objToGen = coinObj[2];
            else
                objToGen = coinObj[3];

            Instantiate(objToGen, spawnPosition, Quaternion.identity);
        }
    }

    /// <summary>
    /// Each count from 1 to 9 has a hard-coded mix and layout; any other count spawns nothing.
    /// </summary>
    public void SpawnLostCoins(int coinsNum, Vector3 spawnPos)
    {
        // Only x and z are kept, so every burst starts at height 1.2 whatever y is passed.
        spawnPos = new Vector3(spawnPos.x, 1.2f, spawnPos.z);

        switch(coinsNum)
        {
            case 1:
            {
                GameObject mGO = Instantiate(coinObj[0], spawnPos, Quaternion.identity);
                // Each coin receives a horizontal vector through CoinLogic.JustSpawned; a prefab
                // without CoinLogic makes GetComponent return null and this call throw.
                mGO.GetComponent<CoinLogic>().JustSpawned(new Vector3(0.5f, 0, 0));
            }
            break;
            case 2:
            {
                GameObject mGO = Instantiate(coinObj[0], spawnPos, Quaternion.identity);
                mGO.GetComponent<CoinLogic>().JustSpawned(new Vector3(0.5f, 0, 0));

                mGO = Instantiate(coinObj[0], spawnPos, Quaternion.identity);
                mGO.GetComponent<CoinLogic>().JustSpawned(new Vector3(-0.5f, 0, 0));
            }
            break;
            case 3:
            {
                GameObject mGO = Instantiate(coinObj[0], spawnPos, Quaternion.identity);
                mGO.GetComponent<CoinLogic>().JustSpawned(new Vector3(0.5f, 0, 0));

                mGO = Instantiate(coinObj[0], spawnPos, Quaternion.identity);
                // 0.354 on both axes gives a length of about 0.5 (0.354 × √2 ≈ 0.5006), matching
                // the 0.5 along x, so all vectors in a burst are the same size.
                mGO.GetComponent<CoinLogic>().JustSpawned(new Vector3(-0.354f, 0, -0.354f));

                mGO = Instantiate(coinObj[0], spawnPos, Quaternion.identity);
                mGO.GetComponent<CoinLogic>().JustSpawned(new Vector3(-0.354f, 0, 0.354f));
            }
            break;
            case 4:
            {
                // Counts 4, 6 and 8 use the four diagonals; counts 3, 5, 7 and 9 use +x plus the
                // two diagonals on the -x side.
                GameObject mGO = Instantiate(coinObj[0], spawnPos, Quaternion.identity);
                mGO.GetComponent<CoinLogic>().JustSpawned(new Vector3(0.354f, 0, 0.354f));

                mGO = Instantiate(coinObj[0], spawnPos, Quaternion.identity);
                mGO.GetComponent<CoinLogic>().JustSpawned(new Vector3(0.354f, 0, -0.354f));

                mGO = Instantiate(coinObj[0], spawnPos, Quaternion.identity);
                mGO.GetComponent<CoinLogic>().JustSpawned(new Vector3(-0.354f, 0, -0.354f));

                mGO = Instantiate(coinObj[0], spawnPos, Quaternion.identity);
                mGO.GetComponent<CoinLogic>().JustSpawned(new Vector3(-0.354f, 0, 0.354f));
            }
            break;
            case 5:
            {
                // From 5 up, coinObj[1] replaces some coinObj[0]: one for 5 and 6, two for 7 and
                // 8, three for 9.
                GameObject mGO = Instantiate(coinObj[1], spawnPos, Quaternion.identity);
                mGO.GetComponent<CoinLogic>().JustSpawned(new Vector3(0.5f, 0, 0));

                mGO = Instantiate(coinObj[0], spawnPos, Quaternion.identity);
                mGO.GetComponent<CoinLogic>().JustSpawned(new Vector3(-0.354f, 0, -0.354f));

                mGO = Instantiate(coinObj[0], spawnPos, Quaternion.identity);
                mGO.GetComponent<CoinLogic>().JustSpawned(new Vector3(-0.354f, 0, 0.354f));
            }
            break;
            case 6:
            {
                GameObject mGO = Instantiate(coinObj[1], spawnPos, Quaternion.identity);
                mGO.GetComponent<CoinLogic>().JustSpawned(new Vector3(0.354f, 0, 0.354f));

                mGO = Instantiate(coinObj[0], spawnPos, Quaternion.identity);
                mGO.GetComponent<CoinLogic>().JustSpawned(new Vector3(0.354f, 0, -0.354f));

                mGO = Instantiate(coinObj[0], spawnPos, Quaternion.identity);
                mGO.GetComponent<CoinLogic>().JustSpawned(new Vector3(-0.354f, 0, -0.354f));

                mGO = Instantiate(coinObj[0], spawnPos, Quaternion.identity);
                mGO.GetComponent<CoinLogic>().JustSpawned(new Vector3(-0.354f, 0, 0.354f));
            }
            break;
            case 7:
            {
                GameObject mGO = Instantiate(coinObj[1], spawnPos, Quaternion.identity);
                mGO.GetComponent<CoinLogic>().JustSpawned(new Vector3(0.5f, 0, 0));

                mGO = Instantiate(coinObj[1], spawnPos, Quaternion.identity);
                mGO.GetComponent<CoinLogic>().JustSpawned(new Vector3(-0.354f, 0, -0.354f));

                mGO = Instantiate(coinObj[0], spawnPos, Quaternion.identity);
                mGO.GetComponent<CoinLogic>().JustSpawned(new Vector3(-0.354f, 0, 0.354f));
            }
            break;
            case 8:
            {
                GameObject mGO = Instantiate(coinObj[1], spawnPos, Quaternion.identity);
                mGO.GetComponent<CoinLogic>().JustSpawned(new Vector3(0.354f, 0, 0.354f));

                mGO = Instantiate(coinObj[1], spawnPos, Quaternion.identity);
                mGO.GetComponent<CoinLogic>().JustSpawned(new Vector3(0.354f, 0, -0.354f));

                mGO = Instantiate(coinObj[0], spawnPos, Quaternion.identity);
                mGO.GetComponent<CoinLogic>().JustSpawned(new Vector3(-0.354f, 0, -0.354f));

                mGO = Instantiate(coinObj[0], spawnPos, Quaternion.identity);
                mGO.GetComponent<CoinLogic>().JustSpawned(new Vector3(-0.354f, 0, 0.354f));
            }
            break;
            case 9:
            {
                GameObject mGO = Instantiate(coinObj[1], spawnPos, Quaternion.identity);
                mGO.GetComponent<CoinLogic>().JustSpawned(new Vector3(0.5f, 0, 0));

                mGO = Instantiate(coinObj[1], spawnPos, Quaternion.identity);
                mGO.GetComponent<CoinLogic>().JustSpawned(new Vector3(-0.354f, 0, -0.354f));

                mGO = Instantiate(coinObj[1], spawnPos, Quaternion.identity);
                mGO.GetComponent<CoinLogic>().JustSpawned(new Vector3(-0.354f, 0, 0.354f));
            }
            break;
        }
    }

    public void SpawnLapCoin(Vector3 spawnPos, int tier)
    {
        // For example, 7 with four prefabs becomes 3 and -2 becomes 0, so an out-of-range tier
        // still picks a prefab when coinObj is not empty.
        tier = Mathf.Clamp(tier, 0, coinObj.Length - 1);
        // Raised half a unit above spawnPos, and unlike SpawnLostCoins no JustSpawned call
        // follows.
        Instantiate(coinObj[tier], spawnPos + (Vector3.up * 0.5f), Quaternion.identity);
    }
}
