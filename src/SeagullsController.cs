using UnityEngine;

public class SeagullsController : MonoBehaviour
{
    private void Start()
    {
        Animator[] animators = transform.GetComponentsInChildren<Animator>();
        foreach (var animator in animators)
        {
            // Layer -1 plays the first state found with this name, and the random normalized start
            // keeps the gulls out of step.
            animator.Play("FlySeaGull", -1, Random.Range(0.0f, 0.5f));
        }
    }
}
