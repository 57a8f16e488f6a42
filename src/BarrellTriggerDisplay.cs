/*
 * Shows the barrel objects again when a collider whose name contains PLAYER, in any case, enters
 * this trigger.
 */
using UnityEngine;

public class BarrellTriggerDisplay : MonoBehaviour
{

    public GameObject barrellObjs;

    void OnTriggerEnter2D(Collider2D colliderObj)
    {
        if(colliderObj.name.ToUpper().Contains("PLAYER") && barrellObjs != null && !barrellObjs.activeInHierarchy)
        {
            barrellObjs.SetActive(true);
        }
    }

}
