/*
 * Returns its object to MemoryPool in one of two ways. With UseTimer set, it returns after Timer
 * seconds counted down in Update. Otherwise it returns once its particle system, children
 * included, is no longer alive.
 */
using UnityEngine;
using System.Collections;

public class DestroyObjectForMemoryPool : MonoBehaviour
{
    public bool UseTimer = false;
    public float Timer = 0f;

    private float timer = 0f;
    
    void Update()
    {
        if (UseTimer)
        {
            timer -= Time.deltaTime;

            if (timer <= 0f && gameObject.activeInHierarchy)
            {
                MemoryPool.instance.DestroyObject(gameObject);
            }
        }
    }

    void OnEnable()
    {
        if (!UseTimer)
        {
            StartCoroutine("CheckIfAlive");
        }
        else
        {
            // Restarts the countdown each time the pooled object is enabled again.
            timer = Timer;
        }
    }

    IEnumerator CheckIfAlive()
    {
        if (!UseTimer)
        {
            while (true)
            {
                yield return new WaitForSeconds(0.1f);
                // Checked every 0.1 seconds; the loop ends if MemoryPool.instance is gone.
                if (!particleSystem.IsAlive(true))
                {
                    if (MemoryPool.instance)
                        MemoryPool.instance.DestroyObject(gameObject);
                    else
                        break; // quit loop when the MemoryPool is destroyed
                }
            }
        }
    }
}
