using UnityEngine;
using System.Collections;

/// <summary>
/// Prop that stays frozen until hit by something with a Rigidbody, then becomes physical and is
/// removed 10 seconds later.
/// </summary>
public class interactive_obj : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
    }



    void OnCollisionEnter(Collision other)
    {
        // Static colliders without a Rigidbody never release the prop.
        if (other.gameObject.GetComponent<Rigidbody>() != null)
        {
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
            // Each new rigidbody hit starts another timer; the first to finish destroys the
            // object.
            StartCoroutine(autodestroy(10.0f));
        }
    }

    IEnumerator autodestroy(float secs)
    {
        yield return new WaitForSeconds(secs);
        Destroy_item();
    }

    void Destroy_item()
    {
        Destroy(this.gameObject);
    }


}
