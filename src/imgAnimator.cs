/*
 * Plays a list of sprites on an Image as a frame animation driven by chained coroutines. Play
 * restarts at frame 0, and each frame schedules the next one after timePerImg. One step after the
 * last frame the image is blanked, optionally destroyed, and optionally replayed after a random
 * delay. StopPlaying breaks the chain by cancelling every coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class imgAnimator : MonoBehaviour
{   
    [Header("In Seconds")]
    public float timePerImg = 0.01f;
    public float maxTimeForReplayToStart = 0.5f;
    public float minTimeForReplayToStart = 2f;

    [SerializeField]private Image imgHandling;
    public List<Sprite> imgs; //The Anim Row
    [Header("None Settings")]
    public int frameToPlay;
    public Sprite nothing; //Image gets invisible to view after it stops or plays for the last time
    private Image thisImg;
    [Header("Start Settings")]
    public bool playOnStart = false;
    public bool replay = false;
    public bool deleteAfterFirstPlay = false;

    // Start is called before the first frame update
    void Start()
    {
        // Falls back to an Image on the same object when none is assigned.
        if(imgHandling == null)
        {
            imgHandling = GetComponent<Image>();
        }
        if (playOnStart)
        {
            Play();
        }
    }

    public void Play()
    {
        frameToPlay = 0;
        nextFrame();
    }

    // Update is called once per frame
    void Update()
    {
       
    }

    private void nextFrame()
    {
        // imgs must hold at least one sprite, since frame 0 is read unconditionally.
        Sprite sprtToIMG = imgs[frameToPlay];
        Debug.Log(frameToPlay);
        imgHandling.sprite = sprtToIMG;
        frameToPlay++;
        // Example: with 3 sprites, frames 0, 1 and 2 show and the counter reaches 3, so the last
        // sprite stays for one timePerImg before the image is blanked.
        if (frameToPlay >= imgs.Count)
        {
            StartCoroutine(waitForlastFrame());
        }
        else
        {
            StartCoroutine(waitForNextFrame());
        }
    }

    public void StopPlaying()
    {
        // Clearing replay stops later plays from looping on their own after they end.
        replay = false;
        StopAllCoroutines();
        imgHandling.sprite = nothing;
    }

    private void lastFramePlayed()
    {
        imgHandling.sprite = nothing;
        if (deleteAfterFirstPlay)
        {
            Destroy(gameObject);
        }
        if (replay)
        {
            StartCoroutine(waitForReplay(Random.Range(minTimeForReplayToStart, maxTimeForReplayToStart))); //Replay again
        }
    }

    IEnumerator waitForNextFrame()
    {
        Debug.Log("played1");
        yield return new WaitForSeconds(timePerImg);
        Debug.Log("played2");
        nextFrame();
    }
    IEnumerator waitForlastFrame()
    {
        yield return new WaitForSeconds(timePerImg);
        lastFramePlayed();
    }
    IEnumerator waitForReplay(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        Play(); //Including reset counter
    }
}
