/*
 * Cycles six blocks through a fixed sequence in which exactly two neighbouring blocks are active
 * at each step. The active pair shifts by one every blockDelay seconds and wraps from block six
 * back to block one. Each step is a coroutine that waits, switches the blocks, then starts the
 * next step, so a single chain loops without end. Update starts the chain once, and OnEnable
 * clears the flag so that reactivating the object starts it again. Every block field must be
 * assigned.
 */
using UnityEngine;
using System.Collections;

public class TransitionPlatform : MonoBehaviour
{
    //THE AMOUNT OF TIME TO DELAY CHANGING THE STATE OF EACH BLOCK
    public float blockDelay = 0.4f;
    
    public GameObject blockOne = null;
    public GameObject blockTwo = null;
    public GameObject blockThree = null;
    public GameObject blockFour = null;
    public GameObject blockFive = null;
    public GameObject blockSix = null;
    
    //INDICATES WHETHER THE TRANSITION HAS BEGUN OR NOT
    public bool startedTransition = false;
    
    private ArrayList blockList;
    
    
    void OnEnable()
    {
        // Coroutines stop when the GameObject is deactivated, so the flag is cleared here to let
        // Update restart the chain from step one.
        startedTransition = false;
    }//end method OnEnable

    
    //EXAMPLE USAGE: CALLED ONCE PER FRAME
    void Update()
    {
        if (startedTransition == false) 
        {
            // Each step waits before switching, so the first change appears blockDelay seconds
            // after the chain starts.
            StartCoroutine("TransitionBlockOne");
            startedTransition = true;            
        }
    }//end method Update

    
    
    public IEnumerator TransitionBlockOne()
    {
        yield return new WaitForSeconds(blockDelay);
        
        // Step one pairs the last and first blocks, closing the ring between step six and step
        // two.
        blockOne.gameObject.SetActive(true);
        blockTwo.gameObject.SetActive(false);
        blockThree.gameObject.SetActive(false);
        blockFour.gameObject.SetActive(false);
        blockFive.gameObject.SetActive(false);
        blockSix.gameObject.SetActive(true);

        // Only one chain runs at a time, because each step starts exactly one successor.
        StartCoroutine("TransitionBlockTwo");
    }


    public IEnumerator TransitionBlockTwo()
    {
        yield return new WaitForSeconds(blockDelay);

        blockOne.gameObject.SetActive(true);
        blockTwo.gameObject.SetActive(true);
        blockThree.gameObject.SetActive(false);
        blockFour.gameObject.SetActive(false);
        blockFive.gameObject.SetActive(false);
        blockSix.gameObject.SetActive(false);

        StartCoroutine("TransitionBlockThree");
    }


    public IEnumerator TransitionBlockThree()
    {
        yield return new WaitForSeconds(blockDelay);

        blockOne.gameObject.SetActive(false);
        blockTwo.gameObject.SetActive(true);
        blockThree.gameObject.SetActive(true);
        blockFour.gameObject.SetActive(false);
        blockFive.gameObject.SetActive(false);
        blockSix.gameObject.SetActive(false);

        StartCoroutine("TransitionBlockFour");
    }


    public IEnumerator TransitionBlockFour()
    {
        yield return new WaitForSeconds(blockDelay);

        blockOne.gameObject.SetActive(false);
        blockTwo.gameObject.SetActive(false);
        blockThree.gameObject.SetActive(true);
        blockFour.gameObject.SetActive(true);
        blockFive.gameObject.SetActive(false);
        blockSix.gameObject.SetActive(false);

        StartCoroutine("TransitionBlockFive");
    }

    public IEnumerator TransitionBlockFive()
    {
        yield return new WaitForSeconds(blockDelay);

        blockOne.gameObject.SetActive(false);
        blockTwo.gameObject.SetActive(false);
        blockThree.gameObject.SetActive(false);
        blockFour.gameObject.SetActive(true);
        blockFive.gameObject.SetActive(true);
        blockSix.gameObject.SetActive(false);

        StartCoroutine("TransitionBlockSix");
    }

    public IEnumerator TransitionBlockSix()
    {
        yield return new WaitForSeconds(blockDelay);

        blockOne.gameObject.SetActive(false);
        blockTwo.gameObject.SetActive(false);
        blockThree.gameObject.SetActive(false);
        blockFour.gameObject.SetActive(false);
        blockFive.gameObject.SetActive(true);
        // Blocks five and six stay on here, and step one turns block five off and block one on.
        blockSix.gameObject.SetActive(true);

        // Returning to step one makes the sequence loop for as long as the object stays active.
        StartCoroutine("TransitionBlockOne");
    }

}
