/*
 * Runs the freeze ability during a run. Start sets the ability's length from the stored freeze
 * card count and hides the button when there are none. useFreeze starts the countdown, tells
 * freezeAnimator to start, stops the generator, and pins the character's Rigidbody2D. The
 * coroutine counts the public time down each frame, and freezeAnimator reads that value to decide
 * whether to keep spawning. When time reaches zero the effects are reversed, and the button
 * returns after cooldownSec.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;

public class freeze : MonoBehaviour
{
    [SerializeField] private GameObject button;
    [SerializeField] private freezeAnimator freezeAnimator;
    [SerializeField] private generator generator;
    [SerializeField] private loadMapChar loader;
    [SerializeField] private charControler cC;
    [SerializeField] private Text timeText;

    [Header("Settings")]
    public float cooldownSec = 2f;

    [Header("Time DO NOT CHANGE")]
    public float time;
    
    private float abilityLasts;
    private List<float> times;
    
    private int freezeCards;

    

    // Start is called before the first frame update
    void Start()
    {
        // Maps the card count to a duration: 1 card gives 1s, 3 cards give times[2] = 1.5s, 5
        // cards give 2s, and more than 5 are handled by the branch below as 3s.
        times = new List<float>() {1f, 1.25f, 1.5f, 1.75f, 2f, 3f};
        freezeCards = PlayerPrefs.GetInt("freeze", 0);
        if (freezeCards > 5) {
            abilityLasts = 3f;
        }else if (freezeCards > 0)
        {
            abilityLasts = times[freezeCards - 1];
        }else{
            abilityLasts = 0f;
        }
        timeText.gameObject.SetActive(false);
        if (freezeCards == 0)
            button.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // Rounds to two decimals and multiplies by 100, so for example 1.5 seconds shows as 150.
        timeText.text = (System.Math.Round(time,2)*100).ToString();
    }

    public void useFreeze()
    {
        StartCoroutine(timer());
        this.freezeAnimator.startFreeze();
        this.generator.stop();
        // charChar is chosen in loadMapChar.Start. Gravity and velocity are cleared so that the
        // character hangs in place.
        loader.charChar.GetComponent<Rigidbody2D>().gravityScale = 0;
        loader.charChar.GetComponent<Rigidbody2D>().velocity=new Vector2(0,0);
        loader.charChar.GetComponent<Rigidbody2D>().angularVelocity=0;
        cC.jumpable = false;
        button.SetActive(false);
        timeText.gameObject.SetActive(true);
    }

    private IEnumerator timer()
    {
        time = abilityLasts;
        float timePassed = 0;
        // With abilityLasts of 0 the loop never runs and time stays 0, so the unfreeze branch
        // below runs at once.
        while (timePassed < abilityLasts && time > 0)
        {
            yield return null;
            timePassed += Time.deltaTime;
            time = abilityLasts - timePassed;
        }
        if (time <= 0)
        {
            this.freezeAnimator.endFreeze();
            this.generator.play();
            // Gravity is restored to a fixed 10 rather than to the value it had before.
            loader.charChar.GetComponent<Rigidbody2D>().gravityScale = 10;
            cC.jumpable = true;
            timeText.gameObject.SetActive(false);
            // The button was hidden in useFreeze and only reappears once this cooldown ends.
            StartCoroutine(cooldown());
        }
        
    }

    private IEnumerator cooldown()
    {
        yield return new WaitForSeconds(cooldownSec);
        button.SetActive(true);
    }
}
