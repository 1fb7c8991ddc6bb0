/*
 * When the ball leaves this trigger, the parent platform starts falling half a second later and is
 * destroyed two seconds after that.
 */
using UnityEngine;

public class CheckPoint : MonoBehaviour
{
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerExit(Collider col)
    {
        if (col .gameObject.tag == "Bola")
        {
            Invoke("Cair", 0.5f);
        }    
    }

    void Cair()
    {
        GetComponentInParent <Rigidbody>().useGravity = true;
        GetComponentInParent<Rigidbody>().isKinematic = false;
        Destroy(transform.parent.gameObject, 2);
    }
}
