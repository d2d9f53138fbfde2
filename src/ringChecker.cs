using UnityEngine;

public class ringChecker : MonoBehaviour
{
    /// <summary>
    /// Matches by exact object name, not tag.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.gameObject.name == "itemsPicker")
            Destroy(this.gameObject);
    }
}
