/*
 * Shows the freeze overlay. startFreeze turns on freezePanel and seeds snowflakes, and each spawn
 * schedules the next one after a randomized delay. The chain therefore keeps going for as long as
 * freeze.time stays above minTimeLeftForSpawning. endFreeze hides the panel and destroys every
 * snowflake recorded.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class freezeAnimator : MonoBehaviour
{
    [SerializeField] private freeze fz;
    [SerializeField] private GameObject snowFlakePreFab;
    public float maxSFsize = 0.8f;
    public float minSFsize = 3f;
    public float timeBetweenSnowFlakeSpawning;
    public float minTimeLeftForSpawning;
    [SerializeField] private GameObject freezePanel;
    private List<GameObject> sFToDeleteAfter;
    void Start()
    {
        freezePanel.SetActive(false);
        sFToDeleteAfter = new List<GameObject>();
    }

    public void startFreeze()
    {
        freezePanel.SetActive(true);
        var SpawnedSnowFlake = 0;
        spawnSnowFlake();
        spawnSnowFlake();
        spawnSnowFlake();
        while (SpawnedSnowFlake < 13)
        {
            SpawnedSnowFlake++;
            
            // The integer Random.Range(1,2) can only return 1, so each of the 13 passes starts a
            // delayed spawn, adding to the three spawned directly above.
            if (Random.Range(1,2) == 1)
            {
                StartCoroutine(waitForNextSpawn());
            }else
            {
                spawnSnowFlake();
            }
            
        }
    }

    public void endFreeze(){
        freezePanel.SetActive(false);
        foreach (var item in sFToDeleteAfter)
        {
            Destroy(item);
        }
    }

    public void spawnSnowFlake()
    {
        // Once fz.time drops to the threshold no new wait is started, so every spawn chain stops
        // by itself.
        if (fz.time > minTimeLeftForSpawning)
        {
            GameObject snowFlake = Instantiate(snowFlakePreFab);
            // The position is in screen pixels, from zero up to the screen width and height.
            snowFlake.transform.position = new Vector3(Random.Range(0,Screen.width),Random.Range(0,Screen.height),0);
            snowFlake.transform.parent = freezePanel.transform;
            float sFsize = Random.Range(minSFsize, maxSFsize);
            snowFlake.transform.localScale = new Vector3(sFsize,sFsize,1);
            // Recorded so that endFreeze can destroy it.
            sFToDeleteAfter.Add(snowFlake);
            StartCoroutine(waitForNextSpawn());
        }
    }

    private IEnumerator waitForNextSpawn()
    {
        // The delay is between 0.5 and 1.5 times timeBetweenSnowFlakeSpawning.
        yield return new WaitForSeconds(timeBetweenSnowFlakeSpawning*(Random.Range(0.5f,1.5f)));
        spawnSnowFlake();
    }
}
