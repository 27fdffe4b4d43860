/*
 * Destroys its own GameObject a fixed delay after Awake.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SelfDestruct : MonoBehaviour
{
    [SerializeField]
    private float delay = 0;

    void Awake()
    {
        this.StartCoroutine(this.SelfDestructCoroutine());
    }

    private IEnumerator SelfDestructCoroutine()
    {
        yield return new WaitForSeconds(this.delay);

        // Stops this component's coroutines before destroying the object.
        this.StopAllCoroutines();
        this.Destroy();
    }

    public void Destroy()
    {
        Destroy(gameObject);
    }
}
