/*
 * Turns this object's 2D collider back on when a BrickEvent with isOnCollider arrives. Turns it
 * off when the object touches a collider tagged WallTag. The listener is added in Start and
 * removed in OnDestroy.
 */
using UnityEngine;

public class CheckWall : MonoBehaviour
{
    public string WallTag;

    // Start is called before the first frame update
    void Start()
    {
        EventManager.Instance.AddListener<BrickEvent>(OnCollider);
    }

    private void OnCollider(BrickEvent eventparam)
    {
        if (eventparam.isOnCollider)
        {
            GetComponent<Collider2D>().enabled = true;
        }
           
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag(WallTag))
        {
            GetComponent<Collider2D>().enabled = false;
        }
    }

    private void OnDestroy()
    {
        EventManager.Instance.RemoveListener<BrickEvent>(OnCollider);
    }
}
